/*
 * Sends a password reset request for the entered email through the resolved authentication
 * service, confirms with an alert, then shows a new login page; the other button returns to login
 * without sending.
 */
using GymAndPAapp.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPage : ContentPage
    {
        IAuthenticationService auth;

        public ResetPasswordPage()
        {
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            auth = DependencyService.Get<IAuthenticationService>();
            InitializeComponent();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Not awaited, so the alert below appears whatever this call's outcome.
            auth.resetEmail(EntryEmail.Text);
            await Application.Current.MainPage.DisplayAlert("", "Password Reset link sent", "OK");
            // Replacing MainPage discards the whole current navigation stack.
            Application.Current.MainPage = new NavigationPage(new LoginPage());
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new LoginPage());
        }
    }
}
