/*
 * Lists the signed-in client's plans from their trainer, opens a detail popup for a tapped plan,
 * and offers two buttons that each replace the app's root page. Each time the page appears it
 * looks up the client, reloads the plans and reattaches the tap handler.
 */
using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using GymAndPAapp.Views.Clients;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PlanList : ContentPage
    {
        IAuthenticationService auth;
        public PlanList()
        {
            auth = DependencyService.Get<IAuthenticationService>();
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // The client record is looked up from the current user on every appearance, so the
            // list reflects the latest stored plans.
            var client = await FireAssistant.GetClient(auth.GetUser());
            if (client != null)
            {
                // Plans are selected by both the trainer's name and the client's user name.
                var list = await FireAssistant.GetPlan(client.TrainerName, client.UserName);
                planlist.ItemsSource = list;

            }
            else
            {
                new Label()
                {
                    Text ="Error please try again.",
                };
            }
            // Unsubscribing first keeps a single handler, since OnAppearing runs on every return
            // to this page.
            planlist.ItemTapped -= Planlist_ItemTapped;
            planlist.ItemTapped += Planlist_ItemTapped;
        }
        private async void Planlist_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as Plans;
            await PopupNavigation.Instance.PushAsync(new ClientSelectedPlan(item.PlanTitle, item.Monday, item.Tuesday, item.Description,item.Fee));
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            // Assigning MainPage replaces the whole navigation stack, so there is no back
            // navigation to this page.
            Application.Current.MainPage = new NavigationPage( new TabbedClient());
        }
        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new RequestPlan());
        }
    }
}
