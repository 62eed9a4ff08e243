/*
 * Code-behind for a page whose one button passes the EntryEmail field's text to
 * FireAssistant.AddExercise and whose other button swaps the app's root page to the admin tabs.
 */
using System;
using GymAndPAapp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class addexe : ContentPage
    {
        public addexe()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            await FireAssistant.AddExercise(EntryEmail.Text);
        }

        private async void Button_Clicked_2(object sender, EventArgs e)
        {
            // Replaces the root page instead of pushing onto the stack, so this page leaves the
            // navigation history and cannot be returned to with Back.
            Application.Current.MainPage =
                new NavigationPage(new Views.Admin.TabbedAdmin());
        }
    }
}
