/*
 * Admin page that lists clients: each time it appears it reloads every client into the list, and
 * tapping a client opens an options popup keyed by that client's user name. The button replaces
 * the app's root page with the admin tabbed page.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;

namespace GymAndPAapp.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageClients : ContentPage
    {
        public ManageClients()
        {
            SetValue(NavigationPage.HasNavigationBarProperty, false);
            InitializeComponent();
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            List<Tables.Clients> list = await FireAssistant.GetAllClients();
            clientlist.ItemsSource = list;

            // Removing the handler before adding it keeps one subscription across repeated
            // appearances, so one tap opens one popup.
            clientlist.ItemTapped -= Clientlist_ItemTapped;
            clientlist.ItemTapped += Clientlist_ItemTapped;
        }

        private async void Clientlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Tapped items that are not Clients are ignored.
            if (e.Item is Tables.Clients clients) await PopupNavigation.Instance.PushAsync(new Views.Admin.ClientOptions(clients.UserName), true);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // Assigning MainPage discards the current navigation stack instead of pushing onto it.
            Application.Current.MainPage = new NavigationPage(new Views.Admin.TabbedAdmin());
        }
    }
}
