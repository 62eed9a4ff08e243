/*
 * Popup with actions for one trainer, chosen by the username passed to its constructor. Its button
 * looks up that trainer, passes the trainer's PaypalAddress to the authentication service's admin
 * recovery call, confirms with an alert, and then closes every open popup.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainerOptions : PopupPage
    {
        public string Username;
        IAuthenticationService auth;
        public TrainerOptions(string username)
        {
            Username = username;
            auth = DependencyService.Get<IAuthenticationService>();
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            Tables.Trainers t = await FireAssistant.CheckUsernameTrainer(Username);
            // When no trainer matches the username, nothing happens: no message is shown and the
            // popup stays open.
            if (t != null)
            {
                await auth.AdminRecoveryAsync(t.PaypalAddress);
                await Application.Current.MainPage.DisplayAlert("", "Reset link sent", "OK");
                await PopupNavigation.Instance.PopAllAsync(true);
            }
        }
    }
}
