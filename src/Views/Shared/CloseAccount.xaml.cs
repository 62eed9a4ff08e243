/*
 * Lets the signed-in user confirm or cancel deleting their account. On confirm, it looks up the
 * user's id as both a client record and a trainer record. It deletes whichever exists, checking
 * the client first, then closes the authentication account and pushes the login page. Any failure
 * shows the same alert. Cancel returns to the client or trainer tabs, depending on whether a
 * client record exists.
 */
using GymAndPAapp.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Shared
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloseAccount : ContentPage
    {       
        /// <summary>
        /// Set in the constructor; both click handlers depend on it.
        /// </summary>
        IAuthenticationService auth;
        public CloseAccount()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();   
            auth = DependencyService.Get<IAuthenticationService>();
           
        }

        /// <summary>
        ///  This Method handles the situation in which a user wishes to delete their account 
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            // This id is the lookup key for both record types and is also passed to the delete
            // calls.
            string token = auth.GetUser();
            Tables.Clients account = await FireAssistant.GetClient(token);
            // Both lookups finish before either is checked; when a client record exists, this
            // trainer result is ignored.
            Tables.Trainers trainerAccount = await FireAssistant.GetTrainer(token);

            if(account != null)
            {
                if (await FireAssistant.DeleteClient(account.UserName, token)) 
                {
                    // The authentication account is closed only after the record delete reports
                    // success.
                    auth.CloseAccount();
                    await Application.Current.MainPage.Navigation.PushAsync(new LoginPage());                   
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("ERROR", "Error Deleating account please try again", "OK");
                }

            }
            else if (trainerAccount != null)
            {
                if (await FireAssistant.DeleteTrainer(trainerAccount.UserName, token))
                {
                    auth.CloseAccount();
                    await Application.Current.MainPage.Navigation.PushAsync(new LoginPage());
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("ERROR", "Error Deleating account please try again", "OK");
                }
            }
            else
            {
                // Reached when neither lookup returned a record.
                await Application.Current.MainPage.DisplayAlert("ERROR", "Error Deleating account please try again", "OK");
            }
        }

        /// <summary>
        ///  This Method handles the situation in which a user changes their mind about deleting their account 
        /// </summary>
        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            Tables.Clients account = await FireAssistant.GetClient(auth.GetUser());

            if(account != null)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TabbedClient());

            }
            else
            {
                // Every user without a client record lands here.
                await Application.Current.MainPage.Navigation.PushAsync(new TabbedTrainer());
            }
            
        }
    }
}
