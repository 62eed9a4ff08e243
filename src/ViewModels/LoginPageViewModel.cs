/*
 * Signs a user in by email and password and routes them by role. Login checks for empty fields and
 * calls the authentication service. It then tries the returned user id as a client, then a trainer
 * and finally an admin, storing the username and password in App and pushing the matching tabbed
 * page. SignUpCommand and ResetPassCommand only navigate to their own pages.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.Views;
using GymAndPAapp.Views.Admin;
using GymAndPAapp.Views.Shared;
using System;
using Xamarin.Forms;

namespace GymAndPAapp.ViewModels
{
    public class LoginPageViewModel
    {
        private IAuthenticationService auth;



        public LoginPageViewModel()
        {
            auth = DependencyService.Get<IAuthenticationService>();
        }

        public string Email { get; set; }
        public string Password { get; set; }

        public Command LoginCommand
        {
            get
            {
                return new Command(Login);
            }
        }
        public Command SignUpCommand
        {
            get
            {
                return new Command(() => {
                    // The push is not awaited, so the command returns while navigation is still
                    // running.
                    Application.Current.MainPage.Navigation.PushAsync(new RegistrationPage());
                });
            }
        }

        public Command ResetPassCommand
        {
            get
            {
                return new Command(() => {
                    Application.Current.MainPage.Navigation.PushAsync(new ResetPasswordPage());
                });
            }
        }


        private async void Login()
        {
            if (string.IsNullOrEmpty(Email) || string.IsNullOrEmpty(Password))
            {
                await Application.Current.MainPage.DisplayAlert("Empty Values", "Please enter Username and Password", "OK");
            }
            else
            {
                string user;
                // An empty string from the service marks a failed sign-in; any other value is used
                // as the user id for the role lookups below.
                user = await auth.LoginWithEmail(Email, Password);

                if (user != string.Empty)
                {
                    Clients client = await FireAssistant.GetClient(user);
                    // Both lookups are awaited before any decision is made, and a client record
                    // takes precedence over a trainer record.
                    Trainers trainer = await FireAssistant.GetTrainer(user);

                    if (client != null)
                    {
                        App.UserName = client.UserName;
                        App.Password = Password;

                        // The daily exercise counters reset when today's weekday name differs from
                        // the stored one. WorkoutCompletedOn "Monday" with a Tuesday today sets
                        // both counters to 0, while a matching day keeps them.
                        if (App.Today.DayOfWeek.ToString() != App.WorkoutCompletedOn)
                        {
                            App.ExercisesToday = 0;
                            App.ExercisesDone = 0;
                        }

                        await Application.Current.MainPage.Navigation.PushAsync(new TabbedClient());

                    }
                    else if (trainer != null)
                    {
                        App.UserName = trainer.UserName;
                        App.Password = Password;

                        if (App.Today.DayOfWeek.ToString() != App.WorkoutCompletedOn)
                        {
                            App.ExercisesToday = 0;
                            App.ExercisesDone = 0;
                        }

                        await Application.Current.MainPage.Navigation.PushAsync(new TabbedTrainer());
                    }
                    else
                    {
                        // Admins are looked up only after the client and trainer checks find
                        // nothing, and the admin branch skips the exercise counter reset.
                        var admin = await FireAssistant.GetAdmin(user);

                        if (admin != null)
                        {
                            App.UserName = admin.UserName;
                            App.Password = Password;

                            await Application.Current.MainPage.Navigation.PushAsync(new TabbedAdmin());
                        }

                    }

                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Login Fail", "Please enter correct Username and Password", "OK");
                }


            }


        }

    }
}
