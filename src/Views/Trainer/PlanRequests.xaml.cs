/*
 * Shows the plan requests for the logged-in user as a list, fetched again each time the page
 * appears. Tapping a request opens a popup with that client's details. The button swaps the app's
 * root for the trainer tab page.
 */
using System;
using GymAndPAapp.Tables;
using System.Collections.Generic;
using GymAndPAapp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Trainer
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PlanRequests : ContentPage
	{
        IAuthenticationService auth;
        public PlanRequests()
		{
            auth = DependencyService.Get<IAuthenticationService>();
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();

        }
        /// <summary>
        /// Runs on every appearance, so the list is fetched again each time, not just once.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            List<Requests> r = await FireAssistant.GetRequests(App.UserName);
            planlist.ItemsSource = r;
        }

       
        void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            // Replacing MainPage drops the current navigation stack, so back cannot return here.
            Application.Current.MainPage = new NavigationPage(new TabbedTrainer());
        }
        async void planlist_ItemTapped_1(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            Requests r = e.Item as Requests;
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new ViewRequestPage(r.ClientName, r.Height, r.Age, r.Goals, r.Equipment, r.Weight));
        }
    }
}
