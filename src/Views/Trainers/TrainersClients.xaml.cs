/*
 * Lists the clients of the trainer named by App.UserName, fetched anew each time the page appears,
 * and a button resets the app's root page to the trainer tabs.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Trainers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainersClients : ContentPage
    {
        public TrainersClients()
        {                   
            App.CurrentPageName = GetType().Name;
            SetValue(NavigationPage.HasNavigationBarProperty, false);
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {           
            base.OnAppearing();
            // Runs on every appearance, so coming back to this page reloads the list.
            List<Tables.Clients> clients = await FireAssistant.GetTrainerClients(App.UserName);
            clientlist.ItemsSource = clients;          
        }


        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replaces the root page instead of pushing, so the current navigation stack is
            // discarded.
            Application.Current.MainPage = new NavigationPage(new TabbedTrainer());
        }
     }
}
