/*
 * Lets a trainer rebuild a weekly workout plan one day at a time in a popup and then save it. The
 * constructor hides the day panels after Monday and all summary fields, and fills those fields
 * with the plan's current title, description, fee, calories, client and link. Each Add click
 * appends the chosen exercise, sets and reps to a buffer. Each Next Day click stores that buffer,
 * or "Rest," when nothing was added, as the current day's entry, advances the shared App.PlanDay
 * counter and shows the next day; after Sunday it reveals the summary fields instead. The save
 * click sends all seven day entries and the edited details to FireAssistant.UpdatePlan and, on
 * success, returns to the trainer plan list.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditPlan
       : Rg.Plugins.Popup.Pages.PopupPage
    {
        public string Title { get; set; }
        public string Plan { get; set; }
        public string Description { get; set; }
        public string Fee { get; set; }
        public string Amount { get; set; }
        public string Calorie { get; set; }
        public string Sets { get; set; }
        public string Link { get; set; }
        public string Client { get; set; }
        /// <summary>
        /// Holds the entries added for the current day; null means nothing was added, which the
        /// Next Day handler records as "Rest,".
        /// </summary>
        private string temp;
        public string UserName;
        /// <summary>
        /// Taken from App.SelectedPlanTitle at construction and passed to UpdatePlan separately
        /// from the edited Title, so a renamed plan still carries its previous title.
        /// </summary>
        public string OldPlan;
        /// <summary>
        /// Keeps the Cost argument without the euro sign; the save sends this value, not Fee, which
        /// is read from the "€"-prefixed Fees label.
        /// </summary>
        public string cost;
        /// <summary>
        /// One entry per weekday, filled in order by Button_Clicked_1 and sent together on save.
        /// </summary>
        string mon;
        string tue;
        string wed;
        string thur;
        string fri;
        string sat;
        string sun;
        public EditPlan(string PlanTitle, string Description, string Cost, string Calories,string Client,string Link)
        {
            InitializeComponent();
            UserName = App.UserName;
            OldPlan = App.SelectedPlanTitle;
            // Resets the shared day counter so the sequence starts at Monday; it is reset again
            // after a successful save.
            App.PlanDay = 0;
            base.OnAppearing();
            this.SetValue(NavigationPage.HasNavigationBarProperty, false);
            App.CurrentPageName = this.GetType().Name;
            cost = Cost;
            // Tuesday to Sunday start hidden, and the summary fields and frames stay hidden until
            // all seven days have been set.
            Sunday.IsVisible = false;
            Saturday.IsVisible = false;
            Friday.IsVisible = false;
            Thursday.IsVisible = false;
            Wednesday.IsVisible = false;
            Tuesday.IsVisible = false;
            AddButton.IsVisible = true;
            NextDayButton.IsVisible = true;
            DCI.IsVisible = false;
            LET.IsVisible = false;
            UP.IsVisible = false;
            CS.IsVisible = false;
            Fees.IsVisible = false;
            DescriptionHide.IsVisible = false;
            PlanTitleXaml.IsVisible = false;
            frame1.IsVisible = false;
            frame2.IsVisible = false;
            frame3.IsVisible = false;
            frame4.IsVisible = false;
            frame5.IsVisible = false;
            PlanTitleXaml.Text = PlanTitle;
            DescriptionHide.Text = Description;
            // For example, a Cost of "30" is shown as "€30".
            Fees.Text = "€" + Cost;
            // When an argument is null the field keeps its existing text.
            if (Calories != null)
            {
                DCI.Text = Calories;
            }
            if (Client != null)
            {
                CS.Text = Client;
            }
            if (Link != null)
            {
                LET.Text = Link;
            }
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Loads the exercise list each time the page appears; choosing from picker2 sets Plan
            // for the Add handler.
            List<Exercises> ex_list = await FireAssistant.GetExcercises();
            picker2.ItemsSource = ex_list;
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            // Entries accumulate: with Plan "Squat", picker1 at 3 and picker at 10, one click adds
            // "Squat 3 Sets of 10 Reps ," to whatever is already buffered.
            temp = temp + Plan + " " + picker1.SelectedItem + " Sets of " + picker.SelectedItem + " Reps ,";
        }
        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            // App.PlanDay values 0 to 6 stand for Monday to Sunday; each branch stores the buffer
            // or "Rest,", steps the counter, clears the buffer so the next day starts empty, and
            // swaps the visible day panel.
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
                // On the last day the pickers and both buttons are hidden and the summary fields
                // appear, so no further day can be added; the counter ends at 7.
                if (temp == null)
                {
                    sun = "Rest,";
                    App.PlanDay++;
                    temp = null;
                    Sunday.IsVisible = false;
                    DCI.IsVisible = true;
                    LET.IsVisible = true;
                    UP.IsVisible = true;
                    CS.IsVisible = true;
                    Fees.IsVisible = true;
                    DescriptionHide.IsVisible = true;
                    PlanTitleXaml.IsVisible = true;
                    frame1.IsVisible = true;
                    frame2.IsVisible = true;
                    frame3.IsVisible = true;
                    frame4.IsVisible = true;
                    frame5.IsVisible = true;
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
                    UP.IsVisible = true;
                    CS.IsVisible = true;
                    Fees.IsVisible = true;
                    DescriptionHide.IsVisible = true;
                    PlanTitleXaml.IsVisible = true;
                    frame1.IsVisible = true;
                    frame2.IsVisible = true;
                    frame3.IsVisible = true;
                    frame4.IsVisible = true;
                    frame5.IsVisible = true;
                    picker.IsVisible = false;
                    picker1.IsVisible = false;
                    picker2.IsVisible = false;
                    AddButton.IsVisible = false;
                    NextDayButton.IsVisible = false;
                }
            }
        }

        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            // Reads the summary fields back, since the user may have edited the prefilled values.
            Title = PlanTitleXaml.Text;
            Description = DescriptionHide.Text;
            Calorie = DCI.Text;
            Link = LET.Text;
            Fee = Fees.Text;
            Client = CS.Text;
            // Only title and description are required; calories, link, client and fee may be
            // empty.
            if(String.IsNullOrEmpty(Title) || String.IsNullOrEmpty(Description))
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Empty Values", "All fields required", "OK");
            }
            else
            {
               // If UpdatePlan returns false nothing is shown and the popup stays open with its
               // entries unchanged.
               if(await FireAssistant.UpdatePlan(UserName, mon, tue, wed, thur, fri, sat, sun, Title, OldPlan, Description, Calorie, cost, Client, Link))
                {
                   // Clears the shared counter so the next plan edit starts at Monday.
                   App.PlanDay = 0;
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Plan updated", "Success", "Ok");
                    // Closes every open popup before pushing the plan list onto the main page's
                    // navigation stack.
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAllAsync();
                    await Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(new TrainerPlanPage());
                }
                
            }
           
        }

        private void picker2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This local temp shadows the day buffer field and only refers to the picker that
            // raised the event.
            var temp = sender as Picker;
            var ex_item = temp.SelectedItem as Exercises;
            // Plan holds the selected exercise's name until the next selection and is used by
            // every Add click in the meantime.
            Plan = ex_item.name;
        }
    }
}
