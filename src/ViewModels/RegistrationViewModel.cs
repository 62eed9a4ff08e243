/*
 * Creates an account for a client or a trainer. RegisterCommand first compares the two passwords.
 * register then checks for empty fields, username uniqueness across the client and trainer
 * records, and password strength. After that it signs up, signs in to get the user id, writes the
 * role record, signs out and returns to the login page.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.Views;
using System;
using System.Linq;
using Xamarin.Forms;

namespace GymAndPAapp.ViewModels
{
    class RegistrationViewModel
    {

        private IAuthenticationService auth;
        public String UserName { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// True registers a trainer record; false registers a client record.
        /// </summary>
        public Boolean CheckedBox { get; set; }

        public RegistrationViewModel()
        {
            auth = DependencyService.Get<IAuthenticationService>();

        }

        public Command RegisterCommand
        {
            get
            {
                return new Command(() => {
                    // Two null passwords compare equal here, so empty input still reaches
                    // register, which reports it.
                    if (Password == ConfirmPassword)
                    {
                        register();
                    }
                    else
                    {
                        Application.Current.MainPage.DisplayAlert("", "Password do not match!", "OK");
                    }

                });


            }
        }

        private async void register()
        {
            Clients clientusername = await FireAssistant.CheckUsernameClient(UserName);
            Trainers trainerusername = await FireAssistant.CheckUsernameTrainer(UserName);

            if (string.IsNullOrEmpty(UserName) || string.IsNullOrEmpty(Password) || string.IsNullOrEmpty(ConfirmPassword) || string.IsNullOrEmpty(Email))
            {
                await Application.Current.MainPage.DisplayAlert("Empty Values", "All fields required", "OK");
            }

            else if (clientusername != null || trainerusername != null)
            {
                await Application.Current.MainPage.DisplayAlert("Username Take", "This username is currently taken please try another", "OK");
            }
            else if (Password.Length >= 8 && Password.Any(ch => char.IsNumber(ch)))
            {
                var authHandler = await auth.SignUpWithEmail(Email, Password);
                string user;
                // Signing in right after sign-up supplies the user id that is stored with the new
                // trainer or client record.
                user = await auth.LoginWithEmail(Email, Password);

                // Success is judged by the sign-up result, not the sign-in result; an empty string
                // means the account was not created.
                if (!string.IsNullOrEmpty(authHandler))
                {
                    if (CheckedBox == true)
                    {
                        bool added;
                        added = await FireAssistant.AddTrainer(UserName, user, Email);

                        if (added == true)
                        {
                            await Application.Current.MainPage.DisplayAlert("Success", "Account created", "ok");
                        }

                    }
                    else
                    {
                        bool added;
                        added = await FireAssistant.AddClient(UserName, user, Email);

                        if (added == true)
                        {
                            await Application.Current.MainPage.DisplayAlert("Success", "Account created", "ok");
                        }
                    }

                    bool userStat;
                    // Signing out ends the session opened above, so the new user has to log in
                    // again through LoginPage. That navigation happens only if SignOut reports
                    // true.
                    userStat = auth.SignOut();

                    if (userStat == true)
                    {
                        await Application.Current.MainPage.Navigation.PushAsync(new LoginPage());
                    }


                }
                else
                {
                    // On failure, a fresh RegistrationPage is pushed on top of the current one.
                    await Application.Current.MainPage.DisplayAlert("ERROR", "Account Not Created", "ok");
                    await Application.Current.MainPage.Navigation.PushAsync(new RegistrationPage());
                }


            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Password Invaild", "Password must meet requirments.\n" + " - Atleast 8 characters long.\n" + " - Must contain a number", "OK");
            }

        }

    }

}
