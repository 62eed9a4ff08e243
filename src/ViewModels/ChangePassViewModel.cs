/*
 * Lets a signed-in user set a new password and then return to their home tabs.
 * ChangePasswordCommand validates the two entries and asks the authentication service to update
 * the password. It then reuses CancelPass, which picks client, trainer or admin tabs by looking up
 * the current user id in the client and trainer records.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.Views;
using GymAndPAapp.Views.Admin;
using System;
using Xamarin.Forms;

namespace GymAndPAapp.ViewModels
{
    class ChangePassViewModel
    {
        private IAuthenticationService auth;
        public string Username = App.UserName;

        public ChangePassViewModel()
        {
            // Resolved per instance from DependencyService; both the user id lookup and the
            // password update go through this service.
            auth = DependencyService.Get<IAuthenticationService>();

        }

        public String NewPassword { get; set; }

        public string ConfirmNewPassword { get; set; }

        public Command ChangePasswordCommand
        {
            get
            {
                return new Command(ChangePassword);
            }
        }
        public Command Cancel
        {
            get
            {
                return new Command(CancelPass);
            }
        }

        private async void CancelPass()
        {
            // The current user id keys both lookups. A user found in neither set of records is
            // sent to the admin tabs.
            var token = auth.GetUser();
            Clients clientCheck = await FireAssistant.GetClient(token);
            Trainers trainerCheck = await FireAssistant.GetTrainer(token);

            if (clientCheck != null)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TabbedClient());
            }
            else if (trainerCheck != null)
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TabbedTrainer());
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushAsync(new TabbedAdmin());

            }

        }

        private async void ChangePassword()
        {
            if (string.IsNullOrEmpty(NewPassword) || string.IsNullOrEmpty(ConfirmNewPassword))
            {
                await Application.Current.MainPage.DisplayAlert("Empty Values", "Please ensure all fields completed", "OK");
            }
            else if (NewPassword != ConfirmNewPassword)
            {
                await Application.Current.MainPage.DisplayAlert("Dont match", "New passwords dont match", "OK");
            }
            else
            {
                // Reached only when both fields are non-empty and equal, for example "abc123"
                // entered twice. Afterwards the user is navigated back exactly as the Cancel
                // command would do.
                auth.updatePassword(NewPassword);
                CancelPass();
            }

        }

    }
}
