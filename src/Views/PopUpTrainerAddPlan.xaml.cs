/*
 * Lets a trainer build a weekly plan one day at a time inside a popup and then save it along with
 * its title, description and other details. When the page appears, it loads the exercise list into
 * picker2. Choosing an exercise stores its name in Plan, and the add button appends that exercise,
 * with its sets and reps, to the text for the current day. The next-day button files that text
 * under the day given by the shared counter App.PlanDay, then advances the counter and shows the
 * next day's panel. After Sunday it hides the exercise controls and shows the plan-detail fields,
 * whose button sends all seven day strings to FireAssistant.AddPlan.
 */
using System;
using System.Collections.Generic;

using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GymAndPAapp.ViewModels;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopUpTrainerAddPlan : PopupPage
    {
        //Class to Display Popup for Add plan
        public string Title { set; get; }
        public string Plan { set; get; }
        public string Description { set; get; }
        public string Fee { set; get; }
        public string Amount { set; get; }
        public string Calorie { set; get; }
        public string Sets { set; get; }
        public string Link { set; get; }
        public string Client { set; get; }
        /// <summary>
        /// Holds the exercise text being built for the current day; it is null until the first
        /// exercise is added and is set back to null after each day is filed.
        /// </summary>
        string temp;
        /// <summary>
        /// The day fields mon through sun each get either the collected text or "Rest," when the
        /// next-day button is pressed on that day.
        /// </summary>
        string mon;
        string tue;
        string wed;
        string thur;
        string fri;
        string sat;
        string sun;
        public PopUpTrainerAddPlan()
        {

            // The user name is read once here and later passed to AddPlan as the plan's owner.
            UserName = App.UserName;
            // App.PlanDay is shared across the app and selects the day being edited (0 is Monday,
            // 6 is Sunday), so it is reset here and every new popup starts on Monday.
            App.PlanDay = 0;
            base.OnAppearing();

            NavigationPage.SetHasNavigationBar(this, false);
            App.CurrentPageName = this.GetType().Name;
            InitializeComponent();

            // Monday is the only day panel not hidden here, so editing begins on it.
            Sunday.IsVisible = false;
            Saturday.IsVisible = false;
            Friday.IsVisible = false;
            Thursday.IsVisible = false;
            Wednesday.IsVisible = false;
            Tuesday.IsVisible = false;
            AddButton.IsVisible = true;
            NextDayButton.IsVisible = true;
            // The plan-detail inputs and their frames stay hidden until all seven days have been
            // stepped through.
            DCI.IsVisible = false;
            LET.IsVisible = false;
            CP.IsVisible = false;
            CS.IsVisible = false;
            Fees.IsVisible = false;
            DescriptionHide.IsVisible = false;
            PlanTitle.IsVisible = false;
            frame1.IsVisible = false;
            frame2.IsVisible = false;
            frame3.IsVisible = false;
            frame4.IsVisible = false;
            frame5.IsVisible = false;
            frame6.IsVisible = false;


        }
        public string UserName;
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            //Choose Excercise
            List<Tables.Exercises> exercises = await FireAssistant.GetExcercises();
            picker2.ItemsSource = exercises;



        }

        /// <summary>
        /// Builds one entry from the chosen exercise name, picker1 as the set count and picker as
        /// the rep count. For example, Squat with 3 and 10 adds "Squat 3 Sets of 10 Reps ,", and
        /// the next exercise is appended straight after that comma.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            //Add Exercise Button

            

               temp = temp + Plan + " " + picker1.SelectedItem?.ToString() + " Sets of " + picker.SelectedItem?.ToString() + " Reps ,";


        }

        private async void Button_Clicked_1(object sender, EventArgs e) //Switch Day/Add Plan for that day
        {
            // Every branch follows the same pattern: if nothing was added, temp is still null and
            // the day is stored as "Rest,". Otherwise the day keeps temp. Then the counter moves
            // forward, temp is cleared for the next day and the visible day panel is swapped.
            if (App.PlanDay == 0)
            {

                if (temp == null)
                {

                    mon = "Rest,";
                    App.PlanDay++;
                    temp = null;

                    Monday.IsVisible = false;
                    Tuesday.IsVisible = true;

                    
                }
                else
                {
                    mon = temp;

                    App.PlanDay++;
                    temp = null;

                    Monday.IsVisible = false;
                    Tuesday.IsVisible = true;

                   
                }
              

            }
            else if (App.PlanDay == 1)
            {

                if (temp == null)
                {
                    tue = "Rest,";
                    App.PlanDay++;
                    temp = null;

                    Tuesday.IsVisible = false;
                    Wednesday.IsVisible = true;

                    
                }

                else
                {
                    tue = temp;
                    App.PlanDay++;
                    temp = null;

                    Tuesday.IsVisible = false;
                    Wednesday.IsVisible = true;

                   
                }
            }
            else if (App.PlanDay == 2)
            {

                if (temp == null)
                {
                    wed = "Rest,";
                    App.PlanDay++;
                    temp = null;

                    Wednesday.IsVisible = false;
                    Thursday.IsVisible = true;

                   
                }

                else
                {

                    wed = temp;
                    App.PlanDay++;
                    temp = null;

                    Wednesday.IsVisible = false;
                    Thursday.IsVisible = true;

                    
                }


            }
            else if (App.PlanDay == 3)
            {

                if (temp == null)
                {
                    thur = "Rest,";
                    App.PlanDay++;
                    temp = null;

                    Thursday.IsVisible = false;
                    Friday.IsVisible = true;

                    
                }

                else
                {
                    thur = temp;
                    App.PlanDay++;
                    temp = null;

                    Thursday.IsVisible = false;
                    Friday.IsVisible = true;

                 
                }
            }
            else if (App.PlanDay == 4)
            {

                if (temp == null)
                {
                    fri = "Rest,";
                    App.PlanDay++;
                    temp = null;

                    Friday.IsVisible = false;
                    Saturday.IsVisible = true;

                 
                }

                else
                {
                    fri = temp;
                    App.PlanDay++;
                    temp = null;

                    Friday.IsVisible = false;
                    Saturday.IsVisible = true;

                  
                }
            }
            else if (App.PlanDay == 5)
            {

                if (temp == null)
                {
                    sat = "Rest,";
                    App.PlanDay++;
                    temp = null;

                    Saturday.IsVisible = false;
                    Sunday.IsVisible = true;

                 
                }

                else
                {
                    sat = temp;
                    App.PlanDay++;
                    temp = null;

                    Saturday.IsVisible = false;
                    Sunday.IsVisible = true;

                   
                }
            }
            else if (App.PlanDay == 6)
            {

                // Sunday also ends the day stepping. App.PlanDay becomes 7, which matches none of
                // the branches, so further clicks would change nothing.
                if (temp == null)
                {
                    sun = "Rest,";
                    App.PlanDay++;
                    temp = null;

                    Sunday.IsVisible = false;

                  
                    // Shows the detail fields that Button_Clicked_2 reads: calories (DCI), link
                    // (LET), client (CS), fee, description, title, and the frames around them.
                    DCI.IsVisible = true;
                    LET.IsVisible = true;
                    CP.IsVisible = true;
                    CS.IsVisible = true;
                    Fees.IsVisible = true;
                    DescriptionHide.IsVisible = true;

                    PlanTitle.IsVisible = true;
                    frame1.IsVisible = true;
                    frame2.IsVisible = true;
                    frame3.IsVisible = true;
                    frame4.IsVisible = true;
                    frame5.IsVisible = true;
                    frame6.IsVisible = true;

                    // Removes the pickers and both buttons so the days can't be edited after the
                    // week is filed.
                    picker.IsVisible = false;
                    picker1.IsVisible = false;
                    picker2.IsVisible = false;
                    AddButton.IsVisible = false;
                    NextDayButton.IsVisible = false;
                }

                else
                {
                    sun = temp;
                    App.PlanDay++;
                    temp = null;
                    Sunday.IsVisible = false;

               
                    DCI.IsVisible = true;
                    LET.IsVisible = true;
                    CP.IsVisible = true;
                    CS.IsVisible = true;
                    Fees.IsVisible = true;
                    DescriptionHide.IsVisible = true;

                    PlanTitle.IsVisible = true;
                    frame1.IsVisible = true;
                    frame2.IsVisible = true;
                    frame3.IsVisible = true;
                    frame4.IsVisible = true;
                    frame5.IsVisible = true;
                    frame6.IsVisible = true;

                    picker.IsVisible = false;
                    picker1.IsVisible = false;
                    picker2.IsVisible = false;
                    AddButton.IsVisible = false;
                    NextDayButton.IsVisible = false;
                }

            
            }

        }

        private async void Button_Clicked_2(object sender, EventArgs e)  //Add plan button...
        {
            // The plan details are copied from the entries into the properties just before they
            // are checked and sent.
            Title = PlanTitle.Text;
            Description = DescriptionHide.Text;
            Calorie = DCI.Text;
            Link = LET.Text;
            Fee = Fees.Text;
            Client = CS.Text;

            // Only Title and Description are checked. Calorie, Link, Fee and Client are passed on
            // as entered, even when empty.
            if (string.IsNullOrEmpty(Title) || string.IsNullOrEmpty(Description))
            {
                await App.Current.MainPage.DisplayAlert("Empty Values", "All fields required", "OK");
            }
            else if (await FireAssistant.AddPlan(UserName, Title, mon, tue, wed, thur, fri, sat, sun, Description, Calorie, Link, Fee, Client))
            {
                // The counter is reset on both outcomes, so the next plan starts on Monday.
                App.PlanDay = 0;

                await App.Current.MainPage.DisplayAlert("Success", "Plan added successfully", "Ok");
                // PopAllAsync(true) closes every open popup with animation before TrainerPlanPage
                // is pushed onto the main page's navigation stack.
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                await App.Current.MainPage.Navigation.PushAsync(new TrainerPlanPage());
            }
            else
            {
                // A failed save also closes the popup and goes to the plan list, so the entered
                // days are not kept.
                App.PlanDay = 0;
                await App.Current.MainPage.DisplayAlert("ERROR", "Plan was not added, Please try again", "Ok");
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync(true);
                await App.Current.MainPage.Navigation.PushAsync(new TrainerPlanPage());
            }


        }

        private void picker2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Casts the sender back to a Picker and its item to an Exercises row. Only the name is
            // kept, and Button_Clicked uses it to start the next entry.
            var selectedExercise = (sender as Xamarin.Forms.Picker).SelectedItem as Tables.Exercises;
            Plan = selectedExercise.name;
            
        }
    }
}
