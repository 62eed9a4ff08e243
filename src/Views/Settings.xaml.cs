/*
 * Settings page without a navigation bar whose buttons open change-password or close-account, or
 * clear the user's app-wide state, sign out and, on success, push the login page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GymAndPAapp.ViewModels;
using GymAndPAapp.Views;
using GymAndPAapp.Views.Shared;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentPage
    {
        IAuthenticationService auth;
        public Settings()
        {
            InitializeComponent();
            // Resolved through Xamarin.Forms' DependencyService, so a platform implementation must
            // be registered, or auth is null when signing out.
            auth = DependencyService.Get<IAuthenticationService>();
            SetValue(NavigationPage.HasNavigationBarProperty, false);
        }
        async void Button_Clicked_1(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new ChangePassword());
        }

        async void Button_Clicked_2(System.Object sender, System.EventArgs e)
        {
            App.UserName = "";
            App.Password = "";
            App.SelectedPlanTitle = "";
            App.CurrentPageName = "";
            App.TodaysExercises.Clear();

            // Login is pushed only when SignOut returns true, but the App fields above are cleared
            // either way.
            if (auth.SignOut())
            {
                await Navigation.PushAsync(new LoginPage());
            }
                
        }

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            await Navigation.PushAsync(new CloseAccount());
        }
    }
}
