/*
 * Shows the signed-in client's exercises for the current weekday and tracks progress through them,
 * keeping that progress in static App members so it outlives each page instance. The constructor
 * works out completion and the progress value from App.ExercisesDone and App.ExercisesToday.
 * OnAppearing loads the client and their plan through FireAssistant, and fills App.TodaysExercises
 * from the plan's entry for today only when that list is empty. Tapping an exercise removes it
 * from the shared list, counts it as done and pushes a fresh instance of this page, whose
 * constructor then recomputes progress. A separate tap opens the plan's link.
 */
using GymAndPAapp.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Clients
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DailyWorkout : ContentPage
    {
        /// <summary>
        /// Gives the current user, which both OnAppearing and the link tap handler use to look up
        /// the client record before loading the plan.
        /// </summary>
        private IAuthenticationService auth = DependencyService.Get<IAuthenticationService>();

        private bool _completedDay;
        /// <summary>
        /// Set only by the constructor; when true, OnAppearing leaves the exercise list and
        /// rest-day flags untouched.
        /// </summary>
        public bool completedDay
        {
            get { return _completedDay; }
            set
            {
                _completedDay = value;
                OnPropertyChanged("completedDay");
            }
        }

        private bool _restday;
        /// <summary>
        /// True on a workout day and false on a rest day; restday2 always gets the opposite value,
        /// so the two flags can drive mutually exclusive parts of the view.
        /// </summary>
        public bool restday
        {
            get { return _restday; }
            set
            {
                _restday = value;
                OnPropertyChanged("restday");
            }
        }

        private bool _restday2;
        public bool restday2
        {
            get { return _restday2; }
            set
            {
                _restday2 = value;
                OnPropertyChanged("restday2");
            }
        }

        private double _ProgressValue;
        /// <summary>
        /// Measured against Maximum, which the constructor fixes at 100, so this value reads as a
        /// percentage.
        /// </summary>
        public double ProgressValue
        {
            get { return _ProgressValue; }
            set
            {
                _ProgressValue = value;
                OnPropertyChanged("ProgressValue");
            }
        }

        private double _Maximum;
        public double Maximum
        {
            get { return _Maximum; }
            set
            {
                _Maximum = value;
                OnPropertyChanged("Maximum");
            }
        }

        public DailyWorkout()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            // The page is its own binding source, so each property setter's OnPropertyChanged call
            // is what updates the bound controls.
            BindingContext = this;
            Maximum = 100;

            // OnAppearing reads the weekday name of this value to decide which day of the plan to
            // load.
            App.Today = DateTime.Now;

            // An empty remaining count with at least one exercise done means the tap handler has
            // just cleared the last exercise of the day.
            if (App.ExercisesToday == 0 && App.ExercisesDone != 0)
            {
                completedDay = true;
                ProgressValue = 100;

                // Stores the weekday name, for example "Friday", as the day the workout was
                // finished.
                App.WorkoutCompletedOn = App.Today.DayOfWeek.ToString();
            }
            else
            {
                completedDay = false;
                if (App.ExercisesDone / App.ExercisesToday > 0)
                {
                    // Progress is the done count over the day's original exercise count, scaled to
                    // 100 and rounded.
                    ProgressValue = Math.Round((App.ExercisesDone / App.ExercisesToday) * 100);
                }
                else
                {
                    ProgressValue = 0;
                }
            }
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();

            // The client record supplies the trainer name and plan title that together pick out
            // the plan.
            var _client = await FireAssistant.GetClient(auth.GetUser());
            var _plan = await FireAssistant.GetPlanByTitle(_client.TrainerName, _client.PlanTitle);
            if (!completedDay)
            {
                // The plan is read only when the shared list is empty; otherwise the remaining
                // list is reused, so exercises already tapped off stay removed when the page is
                // recreated.
                if (App.TodaysExercises.Count == 0)
                {
                    // Each day is a comma-separated string ending in a comma: "Squat,Press,Row,"
                    // splits into four entries, the last one empty, and RemoveAt drops it, which
                    // leaves three exercises and sets ExercisesToday to 3.
                    if (App.Today.DayOfWeek.ToString() == "Monday" && _plan.Monday.Contains(','))
                    {
                        App.TodaysExercises = _plan.Monday.Split(',').ToList();
                        App.TodaysExercises.RemoveAt(App.TodaysExercises.Count - 1);
                        workout_list.ItemsSource = App.TodaysExercises;
                        App.ExercisesToday = App.TodaysExercises.Count;
                    }
                    if (App.Today.DayOfWeek.ToString() == "Tuesday" && _plan.Tuesday.Contains(','))
                    {
                        App.TodaysExercises = _plan.Tuesday.Split(',').ToList();
                        App.TodaysExercises.RemoveAt(App.TodaysExercises.Count - 1);
                        workout_list.ItemsSource = App.TodaysExercises;
                        App.ExercisesToday = App.TodaysExercises.Count;
                    }
                    if (App.Today.DayOfWeek.ToString() == "Wednesday" && _plan.Wednesday.Contains(','))
                    {
                        App.TodaysExercises = _plan.Wednesday.Split(',').ToList();
                        App.TodaysExercises.RemoveAt(App.TodaysExercises.Count - 1);
                        workout_list.ItemsSource = App.TodaysExercises;
                        App.ExercisesToday = App.TodaysExercises.Count;
                    }
                    if (App.Today.DayOfWeek.ToString() == "Thursday" && _plan.Thursday.Contains(','))
                    {
                        App.TodaysExercises = _plan.Thursday.Split(',').ToList();
                        App.TodaysExercises.RemoveAt(App.TodaysExercises.Count - 1);
                        workout_list.ItemsSource = App.TodaysExercises;
                        App.ExercisesToday = App.TodaysExercises.Count;
                    }
                    if (App.Today.DayOfWeek.ToString() == "Friday" && _plan.Friday.Contains(','))
                    {
                        App.TodaysExercises = _plan.Friday.Split(',').ToList();
                        App.TodaysExercises.RemoveAt(App.TodaysExercises.Count - 1);
                        workout_list.ItemsSource = App.TodaysExercises;
                        App.ExercisesToday = App.TodaysExercises.Count;
                    }
                    if (App.Today.DayOfWeek.ToString() == "Saturday" && _plan.Saturday.Contains(','))
                    {
                        App.TodaysExercises = _plan.Saturday.Split(',').ToList();
                        App.TodaysExercises.RemoveAt(App.TodaysExercises.Count - 1);
                        workout_list.ItemsSource = App.TodaysExercises;
                        App.ExercisesToday = App.TodaysExercises.Count;
                    }
                    if (App.Today.DayOfWeek.ToString() == "Sunday" && _plan.Sunday.Contains(','))
                    {
                        App.TodaysExercises = _plan.Sunday.Split(',').ToList();
                        App.TodaysExercises.RemoveAt(App.TodaysExercises.Count - 1);
                        workout_list.ItemsSource = App.TodaysExercises;
                        App.ExercisesToday = App.TodaysExercises.Count;
                    }
                    // A plan day whose first entry is "Rest" counts as a rest day, and the bar is
                    // shown as full.
                    if (App.TodaysExercises[0] == "Rest")
                    {
                        restday = false;
                        restday2 = true;
                        ProgressValue = 100;
                    }
                    else
                    {
                        restday = true;
                        restday2 = false;
                    }
                }
                else
                {
                    // Applies the same rest-day check to the list kept from an earlier visit, then
                    // rebinds that list to the view.
                    if (App.TodaysExercises[0] == "Rest")
                    {
                        restday = false;
                        restday2 = true;
                        ProgressValue = 100;
                    }
                    else
                    {
                        restday = true;
                        restday2 = false;
                    }
                    workout_list.ItemsSource = App.TodaysExercises;
                }
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage.Navigation.PushAsync(new TabbedClient());
        }

        private void workout_list_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // After the first match the item is replaced with "empty", so only the first
            // occurrence of the tapped exercise is removed and any duplicates stay.
            string item = e.Item.ToString();
            var list = App.TodaysExercises;
            var _list = new List<String>();
            for (int i = 0; i < list.Count(); i++)
            {
                if (list.ElementAt(i) == item)
                {
                    item = "empty";
                }
                else
                {
                    _list.Add(list.ElementAt(i));
                }
            }
            App.TodaysExercises = _list;
            // Emptying the list also zeroes ExercisesToday, which is the state the constructor
            // treats as a completed day.
            if (App.TodaysExercises.Count == 0)
            {
                App.ExercisesToday = 0;
                App.ExercisesDone += 1;
            }
            else
            {
                App.ExercisesDone += 1;
            }
            // A new page is pushed instead of refreshing this one, because progress is only
            // computed in the constructor.
            Application.Current.MainPage.Navigation.PushAsync(new DailyWorkout());
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var _client = await FireAssistant.GetClient(auth.GetUser());
            var _plan = await FireAssistant.GetPlanByTitle(_client.TrainerName, _client.PlanTitle);
            // Opens the plan's link through the platform launcher, outside the app.
            await Launcher.OpenAsync(new Uri(_plan.Link));
        }
    }
}
