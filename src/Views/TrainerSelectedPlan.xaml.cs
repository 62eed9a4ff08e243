/*
 * A popup that shows one trainer's plan and lets the trainer edit or delete it. The constructor
 * fills the labels and the per-day lists from its string arguments and keeps the fee, client,
 * link, calorie and day strings in public fields. One button opens EditPlan with those kept
 * values. The other deletes the plan by user name and title, then either returns to
 * TrainerPlanPage or shows an alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using GymAndPAapp.ViewModels;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainerSelectedPlan : PopupPage
    {
        public string cost, clientinfo, linkinfo, calinfo;
        public string monday, tuesday, wednesday, thursday, friday, saturday, sunday;
        public TrainerSelectedPlan(string TrainerName, string PlanTitle, string Mon, string Tue, string Wed, string Thur, string Fri,
            string Sat, string Sun, string Description, string Calorie, string Fee, string Client, string Link)
        {
            this.SetValue(NavigationPage.HasNavigationBarProperty, false);
            App.CurrentPageName = this.GetType().Name;
            // InitializeComponent has to run before any label is set, because it creates the named
            // controls that the following lines write to.
            InitializeComponent();
            cost = Fee;
            clientinfo = Client;
            linkinfo = Link;
            calinfo = Calorie;
            monday = Mon;
            tuesday = Tue;
            wednesday = Wed;
            thursday = Thur;
            friday = Fri;
            saturday = Sat;
            sunday = Sun;
            client.Text = "Specific client plan: " + Client;
            tutorial.Text = "Link to tutorial: " + Link;
            title.Text = PlanTitle;
            description.Text = Description;
            List<string> monlist = new List<string>();
            // A day's list is filled only when its string contains a comma, so "Squats,Lunges"
            // gives two rows, while a single exercise with no comma leaves the list empty. A
            // trailing comma, as in "Squats,", adds an empty last row. Mon must not be null, since
            // Contains is called on it.
            if (Mon.Contains(","))
            {
                monlist = ((Mon.Split(',')).ToList());
                // this.monlist is the XAML list control, and the local variable of the same name
                // shadows it.
                this.monlist.ItemsSource = monlist;
            }
            // The remaining days follow the same comma rule as Monday.
            List<string> tuelist = new List<string>();
            if (Tue.Contains(","))
            {
                tuelist = ((Tue.Split(',')).ToList());
                this.tuelist.ItemsSource = tuelist;
            }
            List<string> wedlist = new List<string>();
            if (Wed.Contains(","))
            {
                wedlist = ((Wed.Split(',')).ToList());
                this.wedlist.ItemsSource = wedlist;
            }
            List<string> thurlist = new List<string>();
            if (Thur.Contains(","))
            {
                thurlist = ((Thur.Split(',')).ToList());
                this.thurlist.ItemsSource = thurlist;
            }
            List<string> frilist = new List<string>();
            if (Fri.Contains(","))
            {
                frilist = ((Fri.Split(',')).ToList());
                this.frilist.ItemsSource = frilist;
            }
            List<string> satlist = new List<string>();
            if (Sat.Contains(","))
            {
                satlist = ((Sat.Split(',')).ToList());
                this.satlist.ItemsSource = satlist;
            }
            List<string> sunlist = new List<string>();
            if (Sun.Contains(","))
            {
                sunlist = ((Sun.Split(',')).ToList());
                this.sunlist.ItemsSource = sunlist;
            }
            calorie.Text = "Daily Calorie intake: " + Calorie + " cal";
            fee.Text = "Plan Cost: €" + Fee;
            // The title is stored in an App static so that other pages can read which plan is
            // selected.
            App.SelectedPlanTitle = PlanTitle;
        }
        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            // The title and description are read back from the labels, which still hold the values
            // set by the constructor.
            await PopupNavigation.Instance.PushAsync(new EditPlan(title.Text, description.Text, cost, calinfo, clientinfo,
                linkinfo), true);
        }
        private async void Button_Clicked(object sender, EventArgs e)
        {
            // The plan to delete is identified by the logged-in user's name together with the
            // displayed title.
            bool deleted = await FireAssistant.DeletePlan(App.UserName, title.Text);
            if (deleted == true)
            {
                // All popups are closed before TrainerPlanPage is pushed, so that page is not left
                // behind this one.
                await PopupNavigation.Instance.PopAllAsync(true);
                await Application.Current.MainPage.Navigation.PushAsync(new TrainerPlanPage());
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("ERROR", "Plan not deleted please try again", "OK");
                // On failure the popups are closed only after the alert has been dismissed.
                await PopupNavigation.Instance.PopAllAsync(true);
            }
        }
    }
}
