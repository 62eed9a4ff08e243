/*
 * Login page with its navigation bar hidden; its bindings come from a new LoginPageViewModel, set
 * after InitializeComponent builds the XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GymAndPAapp.ViewModels;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            BindingContext = new LoginPageViewModel();
        }
    }
}
