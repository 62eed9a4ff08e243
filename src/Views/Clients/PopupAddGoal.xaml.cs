/*
 * Code-behind for a popup page: the constructor hides the navigation bar, builds the page from its
 * XAML, then binds it to a new GoalsViewModel.
 */
using Rg.Plugins.Popup.Pages;
using GymAndPAapp.ViewModels;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Clients
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupAddGoal : PopupPage
    {
        public PopupAddGoal()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            BindingContext = new GoalsViewModel();
        }
    }
}
