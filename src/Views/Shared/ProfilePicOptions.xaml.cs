/*
 * Popup with two profile picture actions. One button opens the AddImage popup on top of this one.
 * The other deletes the user's stored image, clears App.profile, closes all popups and replaces
 * the main page with the home for the user's role. The authentication service resolved in the
 * constructor is what the delete handler uses to find that role.
 */
using System;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using GymAndPAapp.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePicOptions : PopupPage
    {
        IAuthenticationService auth;
        public ProfilePicOptions()
        {
            auth = DependencyService.Get<IAuthenticationService>(DependencyFetchTarget.GlobalInstance);
            App.CurrentPageName = GetType().Name;
            InitializeComponent();
        }

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // This popup stays open underneath, because nothing pops it first.
            await PopupNavigation.Instance.PushAsync(new AddImage(), true);
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            // Deletion is keyed by App.UserName, while the role lookups below use auth.GetUser().
            await FireAssistant.DelImage(App.UserName);
            App.profile = null;
            // A client goes to the client home, a trainer to the trainer home, anyone else to the
            // administrator home.
            if (await FireAssistant.GetClient(auth.GetUser()) != null)
            {
                // All popups are closed before MainPage is replaced, so none is left over the new
                // root page.
                await PopupNavigation.Instance.PopAllAsync(true);
                Application.Current.MainPage = new NavigationPage(new TabbedClient());
            }
            else if (await FireAssistant.GetTrainer(auth.GetUser()) != null)
            {
                await PopupNavigation.Instance.PopAllAsync(true);
                Application.Current.MainPage = new NavigationPage(new TabbedTrainer());
            }
            else
            {
                await PopupNavigation.Instance.PopAllAsync(true);
                Application.Current.MainPage = new NavigationPage(new Admin.TabbedAdmin());
            }
        }
    }
}
