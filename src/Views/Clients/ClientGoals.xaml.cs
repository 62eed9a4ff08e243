/*
 * Shows the signed-in user's goals and a completion percentage, with the page as its own binding
 * source. When the page appears, it loads the goals for App.UserName and stores how many there
 * are. Each checkbox change adjusts the checked count and recomputes the progress value. Tapping a
 * goal or the button opens a popup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Clients
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientGoals : ContentPage
    {
        public ObservableCollection<Goals> selectedList;
        public string percentageString { get; set; }

        // Progress Bar Value double
        double _ProgressValue;
        public double ProgressValue
        {
            get { return _ProgressValue; }
            set
            {
                _ProgressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        // Progress Bar Max double
        double _Maximum;
        public double Maximum
        {
            get { return _Maximum; }
            set
            {
                _Maximum = value;
                OnPropertyChanged("Maximum");
            }
        }

        double _countList;
        public double countList
        {
            get { return _countList; }
            set
            {
                _countList = value;
                OnPropertyChanged("countList");
            }
        }

        double _checkedlist;
        public double checkedlist
        {
            get { return _checkedlist; }
            set
            {
                _checkedlist = value;
                OnPropertyChanged("checkedlist");
            }
        }

        public object CheckBoxTest { get; private set; }

        public ClientGoals()
        {
            App.ShowGoals = false;
            // Hide Nav Bar
            SetValue(NavigationPage.HasNavigationBarProperty, false);

            InitializeComponent();

            // Binding to the page itself lets the XAML bind to these properties, which raise
            // OnPropertyChanged when they change.
            BindingContext = this;
            Maximum = 100;
            // This is set once here, while ProgressValue is still 0, so it reads "0%".
            percentageString = ProgressValue + "%";
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Goals List
            List<Goals> goalsList = await FireAssistant.GetGoal(App.UserName);

            // Item Source Set Equal To Goals List
            goal_list.ItemsSource = goalsList;

            // Total Count
            countList = goalsList.Count;

            // Listview Item Tap Event Opens Pop Up
            goal_list.ItemTapped -= goal_list_ItemTapped;
            // Removing the handler before adding it keeps repeated appearances from attaching it
            // more than once.
            goal_list.ItemTapped += goal_list_ItemTapped;
        }

        void goal_list_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var goal = e.Item as Goals;
            PopupNavigation.Instance.PushAsync(new PopUpCompletedGoals(goal.Goal));

            OnPropertyChanged("goal_list_ItemTapped");
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PopupAddGoal());

            OnPropertyChanged("Button_Clicked");
        }

        private async void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (e.Value == true)
            {
                // The checked count goes up or down with each box, so it depends on every checked
                // and unchecked event arriving in pairs.
                checkedlist = checkedlist + 1;
            }
            else
            {
                checkedlist = checkedlist - 1;
            }

            // When both counts are zero, the division would be 0/0, which gives NaN for doubles,
            // so full progress is shown instead.
            if (checkedlist == 0 && countList == 0)
            {
                ProgressValue = 100;
            }
            else
            {
                // For example, 1 checked of 3 gives 33.333…, which the next line rounds to 33.33.
                ProgressValue = checkedlist / countList * 100;
                ProgressValue = Math.Round(ProgressValue, 2);
            }
        }
    }
}
