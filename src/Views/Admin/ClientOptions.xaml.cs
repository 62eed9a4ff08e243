/*
 * Popup of options for one client, identified by the username passed in. Its recovery action looks
 * the client up by that username and hands the stored email to the authentication service's admin
 * recovery.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientOptions : PopupPage
    {
        public string Username;
        IAuthenticationService auth;
        public ClientOptions(string username)
        {
            Username = username;
            auth = DependencyService.Get<IAuthenticationService>();
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            // A null result means no client matched, so no recovery is sent.
            Tables.Clients Client = await FireAssistant.CheckUsernameClient(Username);
            if (Client != null)
            {
                await auth.AdminRecoveryAsync(Client.Email);
            }
        }
    }
}
