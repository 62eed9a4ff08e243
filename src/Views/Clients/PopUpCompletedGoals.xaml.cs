/*
 * Shows one goal's text in a popup with two buttons, one deleting the goal and one updating it
 * through FireAssistant for the current user. Either path sets App.ShowGoals, closes every open
 * popup, then swaps the main page for a new tabbed client view.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;

namespace GymAndPAapp.Views.Clients
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopUpCompletedGoals : PopupPage
    {
        public PopUpCompletedGoals(string goal)
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            description.Text = goal;
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            App.ShowGoals = true;


            // The goal is identified by the label text, so the label must still hold the
            // constructor's argument.
            await FireAssistant.DeleteGoal(App.UserName, description.Text);

          

            await PopupNavigation.Instance.PopAllAsync(true);
      
            // Replacing MainPage discards the previous navigation stack rather than returning to
            // an existing page.
            Application.Current.MainPage = new NavigationPage(new TabbedClient());

            
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            App.ShowGoals = true;
            await FireAssistant.UpdateGoal(App.UserName, description.Text);
            await PopupNavigation.Instance.PopAllAsync(true);
            Application.Current.MainPage = new NavigationPage(new TabbedClient());
        }
    }
}
