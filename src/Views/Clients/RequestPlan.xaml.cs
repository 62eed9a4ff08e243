/*
 * Lets a client send their trainer a plan request built from age, height, goal, equipment and
 * weight entries. Submitting looks up the logged-in client by App.UserName to get the trainer
 * name, then passes the raw entry text to FireAssistant.MakeRequest. Either outcome replaces the
 * app's main page rather than pushing onto the stack.
 */
using GymAndPAapp.ViewModels;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GymAndPAapp.Views.Clients;

namespace GymAndPAapp.Views.Clients
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestPlan : ContentPage
    {
        public RequestPlan()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
        }


        //requests a plan from a trainer
        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            //get client's details from username
            var client = await FireAssistant.CheckUsernameClient(App.UserName);

            if (await FireAssistant.MakeRequest(App.UserName, client.TrainerName, EnteredAge.Text, EnteredHeight.Text, EnteredGoal.Text, EnteredEquipment.Text, EnteredWeight.Text))
            {
                await Application.Current.MainPage.DisplayAlert("Success", "Plan reuqest successful", "Continue");
                // Success sends the client back to the client tabs.
                Application.Current.MainPage = new NavigationPage(new TabbedClient());
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error", "Plan reuqest failed, please try again", "Continue");
                // A new page is built on failure, so everything the client typed is cleared.
                Application.Current.MainPage = new NavigationPage(new RequestPlan());
            }
        }

        void Button_Clicked_1(System.Object sender, System.EventArgs e)
        {
            // Leaves without sending anything.
            Application.Current.MainPage = new NavigationPage(new TabbedClient());
        }
    }
}
