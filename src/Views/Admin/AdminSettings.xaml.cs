/*
 * Admin settings page offering two actions: opening the change-password page, and signing out.
 * Sign-out resets the shared session values kept on App before asking the authentication service
 * to end the session.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminSettings : ContentPage
    {
        GymAndPAapp.ViewModels.IAuthenticationService auth;
        public AdminSettings()
        {
            auth = DependencyService.Get<GymAndPAapp.ViewModels.IAuthenticationService>();
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ChangePassword());
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // These session values are cleared before SignOut runs, so they stay cleared even if
            // SignOut returns false.
            App.UserName = "";
            App.Password = "";
            App.SelectedPlanTitle = "";
            App.CurrentPageName = "";
            App.TodaysExercises.Clear();
            // LoginPage is pushed only when SignOut reports success; otherwise this page stays.
            if (auth.SignOut())
            {
                await Navigation.PushAsync(new LoginPage());
            }
        }
    }
}
