/*
 * Registration page with its navigation bar hidden; its bindings come from a new
 * RegistrationViewModel, set after InitializeComponent builds the XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GymAndPAapp.ViewModels;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistrationPage : ContentPage
    {
        public RegistrationPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
            BindingContext = new RegistrationViewModel();
        }
    }
}
