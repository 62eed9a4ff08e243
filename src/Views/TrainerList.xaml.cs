/*
 * Loads all trainers into a list each time the page appears, opens a popup for the trainer the
 * user taps (passing that trainer's user name), and lets a button swap the app's root page for a
 * tabbed client view.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainerList : ContentPage
    {
        public TrainerList()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            var alltrainers = await FireAssistant.GetAllTrainers();
            trainerlist.ItemsSource = alltrainers;
            // Removing the handler before adding it keeps one subscription across repeated
            // appearances, so a tap opens only one popup.
            trainerlist.ItemTapped -= Trainerlist_ItemTapped;
            trainerlist.ItemTapped += Trainerlist_ItemTapped;
        }

        private async void Trainerlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedtrainer = e.Item as Tables.Trainers;
            await PopupNavigation.Instance.PushAsync(new SelectedTrainer(selectedtrainer.UserName));
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage discards the current navigation stack, so this page can't be
            // reached by going back.
            Application.Current.MainPage = new NavigationPage(new TabbedClient());
        }
    }
}
