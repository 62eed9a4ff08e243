/*
 * Checkout page built from a cost, title and PayPal address, showing the fee after a euro sign.
 * Button_Clicked sends the payout. On a Created status it reads the signed-in user id, fetches
 * that client, stores the payment and then sets the plan on the client before opening
 * TabbedClient. Any other status opens PlanList. Button_Clicked_1 opens PlanList without paying.
 */
using GymAndPAapp.ViewModels;
using System;
using System.Net;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Clients
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientPayment : ContentPage
    {
        public int cost;
        public string paypal;
        IAuthenticationService auth;

        /// <summary>
        /// Pays the plan's fee to the trainer's PayPal address; only a payout the payment service
        /// accepts records the payment and gives the plan to the client.
        /// </summary>
        public ClientPayment(int cost, string title, string paypalAddress)
        {
            this.cost = cost;
            paypal = paypalAddress;
            auth = DependencyService.Get<IAuthenticationService>();
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            // The parameter hides the XAML label named title, so only this.title reaches the
            // label.
            this.title.Text = title;
            fee.Text = "€ " + cost;
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            var response = await PayoutPaypal.CreatePayout(paypal, cost.ToString(), title.Text, App.UserName);
            if (response.StatusCode == HttpStatusCode.Created)
            {
                var token = auth.GetUser();
                Tables.Clients client = await FireAssistant.GetClient(token);
                // The amount is the cost as text, so 25 gives "25", and the date is today's short
                // form in the current culture.
                await FireAssistant.AddPayment(client.UserName, cost.ToString(), DateTime.Now.ToShortDateString(), client.TrainerName, title.Text);
                await FireAssistant.UpdateClientPlan(token, title.Text);
                await DisplayAlert("Payment complete", "Plan purchased", "OK");
                Application.Current.MainPage = new NavigationPage(new TabbedClient());
            }
            else
            {
                await DisplayAlert("Payment failed", "The payment was not completed, please try again", "OK");
                Application.Current.MainPage = new NavigationPage(new PlanList());
            }
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new PlanList());
        }
    }
}
