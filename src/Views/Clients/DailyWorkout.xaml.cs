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
        private IAuthenticationService auth = DependencyService.Get<IAuthenticationService>();

        private bool _completedDay;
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
            BindingContext = this;
            Maximum = 100;

            App.DayOfWeek = DateTime.Now;

            if (App._variable7 == 0 && App._variable6 != 0)
            {
                completedDay = true;
                ProgressValue = 100;

                App._variable8 = App.DayOfWeek.DayOfWeek.ToString();
            }
            else
            {
                completedDay = false;
                if (App._variable6 / App._variable7 > 0)
                {
                    ProgressValue = Math.Round((App._variable6 / App._variable7) * 100);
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

            var _client = await FireAssistant.GetClient(auth.GetUser());
            var _plan = await FireAssistant.GetPlan2(_client.TrainerName, _client.PlanTitle);
            if (!completedDay)
            {
                if (App._VarArray.Count == 0)
                {
                    if (App.DayOfWeek.DayOfWeek.ToString() == "Monday" && _plan.Monday.Contains(','))
                    {
                        App._VarArray = _plan.Monday.Split(',').ToList();
                        App._VarArray.RemoveAt(App._VarArray.Count - 1);
                        workout_list.ItemsSource = App._VarArray;
                        App._variable7 = App._VarArray.Count;
                    }
                    if (App.DayOfWeek.DayOfWeek.ToString() == "Tuesday" && _plan.Tuesday.Contains(','))
                    {
                        App._VarArray = _plan.Tuesday.Split(',').ToList();
                        App._VarArray.RemoveAt(App._VarArray.Count - 1);
                        workout_list.ItemsSource = App._VarArray;
                        App._variable7 = App._VarArray.Count;
                    }
                    if (App.DayOfWeek.DayOfWeek.ToString() == "Wednesday" && _plan.Wednesday.Contains(','))
                    {
                        App._VarArray = _plan.Wednesday.Split(',').ToList();
                        App._VarArray.RemoveAt(App._VarArray.Count - 1);
                        workout_list.ItemsSource = App._VarArray;
                        App._variable7 = App._VarArray.Count;
                    }
                    if (App.DayOfWeek.DayOfWeek.ToString() == "Thursday" && _plan.Thursday.Contains(','))
                    {
                        App._VarArray = _plan.Thursday.Split(',').ToList();
                        App._VarArray.RemoveAt(App._VarArray.Count - 1);
                        workout_list.ItemsSource = App._VarArray;
                        App._variable7 = App._VarArray.Count;
                    }
                    if (App.DayOfWeek.DayOfWeek.ToString() == "Friday" && _plan.Friday.Contains(','))
                    {
                        App._VarArray = _plan.Friday.Split(',').ToList();
                        App._VarArray.RemoveAt(App._VarArray.Count - 1);
                        workout_list.ItemsSource = App._VarArray;
                        App._variable7 = App._VarArray.Count;
                    }
                    if (App.DayOfWeek.DayOfWeek.ToString() == "Saturday" && _plan.Saturday.Contains(','))
                    {
                        App._VarArray = _plan.Saturday.Split(',').ToList();
                        App._VarArray.RemoveAt(App._VarArray.Count - 1);
                        workout_list.ItemsSource = App._VarArray;
                        App._variable7 = App._VarArray.Count;
                    }
                    if (App.DayOfWeek.DayOfWeek.ToString() == "Sunday" && _plan.Sunday.Contains(','))
                    {
                        App._VarArray = _plan.Sunday.Split(',').ToList();
                        App._VarArray.RemoveAt(App._VarArray.Count - 1);
                        workout_list.ItemsSource = App._VarArray;
                        App._variable7 = App._VarArray.Count;
                    }
                    if (App._VarArray[0] == "Rest")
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
                    if (App._VarArray[0] == "Rest")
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
                    workout_list.ItemsSource = App._VarArray;
                }
            }
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Application.Current.MainPage.Navigation.PushAsync(new TabbedClient());
        }

        private void workout_list_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            string item = e.Item.ToString();
            var list = App._VarArray;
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
            App._VarArray = _list;
            if (App._VarArray.Count == 0)
            {
                App._variable7 = 0;
                App._variable6 += 1;
            }
            else
            {
                App._variable6 += 1;
            }
            Application.Current.MainPage.Navigation.PushAsync(new DailyWorkout());
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var _client = await FireAssistant.GetClient(auth.GetUser());
            var _plan = await FireAssistant.GetPlan2(_client.TrainerName, _client.PlanTitle);
            await Launcher.OpenAsync(new Uri(_plan.Link));
        }
    }
}
