/*
 * Shows one client's plan request in a popup: the constructor stores the client's details,
 * OnAppearing copies them into labels, and the two buttons either delete the request or swap this
 * popup for the plan-adding popup.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using GymAndPAapp.Views.Trainer;

namespace GymAndPAapp.Views.Trainer {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ViewRequestPage : Rg.Plugins.Popup.Pages.PopupPage {
        public string Name;
        public string height;
        public string weight;
        public string Age;
        public string Goals;
        public string Equipment;
        /// <summary>
        /// Only stores the values; the labels are filled later in OnAppearing, after
        /// InitializeComponent has created them.
        /// </summary>
        public ViewRequestPage(string clientName, string clientheight, string age, string goals, string equipment, string clientweight) {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            Name = clientName;
            Age = age;
            Equipment = equipment;
            height = clientheight;
            weight = clientweight;
            Goals = goals;
        }
        /// <summary>
        /// Writes the labels each time the popup appears: the name is shown as it is, and the other
        /// values get a text prefix.
        /// </summary>
        protected override async void OnAppearing() {
            base.OnAppearing();
            ClientName.Text = Name;
            ClientAge.Text = "Client age: " + Age;
            ClientEquip.Text = "Equipment access: " + Equipment;
            ClientHeight.Text = "Client height: " + height;
            ClientWeight.Text = "Client weight: " + weight;
            ClientGoals.Text = "Client goals: " + Goals;

        }
        private async void Button_Clicked(object sender, EventArgs e) {
            // Deletes the request identified by the signed-in user's name and the client name read
            // back from the label.
            await FireAssistant.DeleteRequest(App.UserName, ClientName.Text);
            await PopupNavigation.Instance.PopAsync(true);
            // Replaces the whole main page with a new navigation stack rooted at PlanRequests
            // instead of going back.
            Application.Current.MainPage = new NavigationPage(
                    new PlanRequests()
                );
        }

        private async void Button_Clicked_1(object sender, EventArgs e) {
            await PopupNavigation.Instance.PopAsync(true);
            // The plan popup is pushed only after this popup is popped, and it receives none of
            // the client's details.
            await PopupNavigation.Instance.PushAsync(new PopUpTrainerAddPlan(), true);
        }
    }

}
