/*
 * Lists the current trainer's plans (looked up by App.UserName) and opens a popup with a plan's
 * details when one is tapped. One button replaces the app's root page with the trainer tabs, and
 * another opens a popup for adding a plan.
 */
using System;
using System.Collections.Generic;
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainerPlanPage : ContentPage
    {
        public TrainerPlanPage()
        {
            App.CurrentPageName = this.GetType().Name;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            
        }
        protected async override void OnAppearing()
        {

            base.OnAppearing();

            List<Plans> pl = new List<Plans>();
            // Reloads the plans each time the page appears, not just once at construction.
            pl = await FireAssistant.GetPlanTrainer(App.UserName);
            planlist.ItemsSource = pl;
        }
      
        private async void Planlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as Plans;
            

            // Passes the plan's fields by position, so their order must match
            // TrainerSelectedPlan's constructor.
            await PopupNavigation.Instance.PushAsync(new TrainerSelectedPlan(App.UserName,item.PlanTitle,item.Monday,item.Tuesday,item.Wednesday,
                item.Thursday,item.Friday,item.Saturday,item.Sunday,item.Description,item.Calorie,item.Fee,item.Client,item.Link));
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole navigation stack instead of pushing, so back cannot return here.
            Application.Current.MainPage = new NavigationPage(new TabbedTrainer());
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new PopUpTrainerAddPlan());
        }
    }
}
