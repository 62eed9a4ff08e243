using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectedTrainer : Rg.Plugins.Popup.Pages.PopupPage
    {
        public SelectedTrainer(string Trainer)
        {
            //Assign the Hide Navigation property so there is no back button
            this.SetValue(NavigationPage.HasNavigationBarProperty, false);
            InitializeComponent();
            //Show the name of the selected trainer
            trainer.Text = Trainer;
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            List<Plans> plans = await FireAssistant.GetPlan(trainer.Text, App.UserName);
            //Load Trainer plans from the backend
            this.planlist.ItemsSource = plans;
        }
        private async void Button_Clicked(object sender, EventArgs e)
        {
            //Send the clients selected trainer
            if (await FireAssistant.UpdateClientTrainer(App.UserName, this.trainer.Text) == true)
            {
                //Close Popup
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                //Return the user to the plan menu, which has been updated with the new trainer
                Application.Current.MainPage = new NavigationPage(new PlanList());
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("ERROR", "Failed to select Trainer, please try again", "OK");
                //Close Popup
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                //Return the user to the plan menu
                Application.Current.MainPage = new NavigationPage(new PlanList());
            }

        }
        private void planlist_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            //Clear the selection to take away the selected background color from the list
            var listView = sender as ListView;
            listView.SelectedItem = null;
        }
    }
}
