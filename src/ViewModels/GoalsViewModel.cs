/*
 * Validates a goal typed by the user and saves it under the stored username through
 * FireAssistant.AddGoal. Whether input is empty, saving succeeds or saving fails, each path sets
 * App.ShowGoals to true, shows an alert, closes all popups and resets the main page to a fresh
 * TabbedClient.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace GymAndPAapp.ViewModels
{
    public class GoalsViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Read once when the view model is built, so a later change to App.UserName does not
        /// reach goals saved by this instance.
        /// </summary>
        public string Username = App.UserName;
        public GoalsViewModel()
        {

        }

        public string Goal { get; set; }

        /// <summary>
        /// Each read builds a new Command bound to check.
        /// </summary>
        public Command AddCommand
        {
            get
            {
                return new Command(check);
            }
        }

        async void check()
        {
            // Null and empty goals skip saving; whitespace-only text still passes.
            if(string.IsNullOrEmpty(Goal))
            {
                App.ShowGoals = true;
                await Application.Current.MainPage.DisplayAlert("Error", "Goal Value is empty, please try again", "Ok");
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                Application.Current.MainPage = new NavigationPage(new GymAndPAapp.Views.TabbedClient());
            }
            else
            {
                // The returned work is not awaited, so check finishes before the save completes.
                createGoal();
            }
        }

        async void createGoal()
        {
            // The boolean from AddGoal only chooses the alert text; navigation afterwards is
            // identical.
            if (await FireAssistant.AddGoal(Username, Goal))
            {
                App.ShowGoals = true;
                await Application.Current.MainPage.DisplayAlert("Goal Created", "", "Ok");
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                Application.Current.MainPage = new NavigationPage(new GymAndPAapp.Views.TabbedClient());
            }
            else
            {
                App.ShowGoals = true;
                await Application.Current.MainPage.DisplayAlert("Error", "Failed to add goal", "OK");
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                Application.Current.MainPage = new NavigationPage(new GymAndPAapp.Views.TabbedClient());
            }
        }
    }
}
