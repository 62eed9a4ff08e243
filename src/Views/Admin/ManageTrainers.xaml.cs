/*
 * Shows the admin's list of trainers. Each time the page appears, it reloads all trainers and
 * binds them to the list. Tapping a trainer opens an options popup keyed by that trainer's user
 * name. The button swaps the app's root page.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageTrainers : ContentPage
    {
        public ManageTrainers()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            List<Tables.Trainers> list = await FireAssistant.GetAllTrainers();
            trainerlist.ItemsSource = list;
            // OnAppearing runs on every showing, so detaching first keeps exactly one subscription
            // and one popup per tap.
            trainerlist.ItemTapped -= Trainerlist_ItemTapped;
            trainerlist.ItemTapped += Trainerlist_ItemTapped;
        }

        private async void Trainerlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Tables.Trainers clickedTrainer = e.Item as Tables.Trainers;
            await PopupNavigation.Instance.PushAsync(new TrainerOptions(clickedTrainer.UserName));
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replaces the whole navigation stack instead of popping back.
            Application.Current.MainPage = new NavigationPage(new TabbedAdmin());
        }
    }
}
