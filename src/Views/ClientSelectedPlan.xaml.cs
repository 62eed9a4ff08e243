using GymAndPAapp.Tables;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientSelectedPlan : Rg.Plugins.Popup.Pages.PopupPage
    {
        public int cost;

        private IAuthenticationService auth;
        /// <summary>
        /// this view is the pop up that appears when the user presses a plan in their plan list,
        /// if the users profile has a plan title it means they currently have a plan bought
        /// and they are asked whether the previous plan should be overwritten before going on to pay for this plan,
        /// if they do not have a plan title on their profile it means they dont currently have a plan and this works the same
        /// as if they selected overwrite however it will just go on to pay for the plan.
        /// In terms of design it shows the general properities of a gym PA plan such as header, description, plan, followed by fees.
        /// </summary>
        public ClientSelectedPlan(string Title, string Monday, string Tuesday, string Description, string Fee)
        {

            cost = int.Parse(Fee);

            auth = DependencyService.Get<IAuthenticationService>();

            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();

            title.Text = Title;

            description.Text = Description;

            List<string> monprogram = new List<string>();
            if (Monday.Contains(","))
            {
                monprogram = Monday.Split(',').ToList();

                monlist.ItemsSource = monprogram;
            }
            List<string> tueprogram = new List<string>();
            if (Tuesday.Contains(","))
            {
                tueprogram = Tuesday.Split(',').ToList();
                tuelist.ItemsSource = tueprogram;
            }
            fee.Text = "€ " + Fee;
        }
        private async void Button_Clicked(object sender, EventArgs e)
        {
            Tables.Clients client = await FireAssistant.GetClient(auth.GetUser());

            if (client.PlanTitle != null)
            {

                if (await DisplayAlert("Question?", "You currently have a plan purchased are you sure youd like to continue previous plan will be overwritten?", "Yes", "No"))
                {
                    var trainer = await FireAssistant.CheckUsernameTrainer(client.TrainerName);

                    App.ExercisesToday = 0;
                    App.ExercisesDone = 0;
                    await PopupNavigation.Instance.PopAsync();
                    

                    Application.Current.MainPage = new NavigationPage(new Clients.ClientPayment(cost, title.Text, trainer.PaypalAddress));
                    
                }

                else
                {
                   
                    await PopupNavigation.Instance.PopAsync();
                    Application.Current.MainPage = new NavigationPage(new PlanList());
                    
                }

            }
            else
            {
                var trainer = await FireAssistant.CheckUsernameTrainer(client.TrainerName);

                App.ExercisesToday = 0;
                App.ExercisesDone = 0;
                await PopupNavigation.Instance.PopAsync();
                
                Application.Current.MainPage = new NavigationPage(new Clients.ClientPayment(cost, title.Text, trainer.PaypalAddress));
            }



        }
    }
}
