/*
 * Code-behind for a page that hides its navigation bar, loads its XAML layout and binds it to a
 * password-change view model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GymAndPAapp.ViewModels;


namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePassword : ContentPage
    {
        public ChangePassword()
        {
            

            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
            // Each page instance gets its own new view model, which the XAML bindings resolve
            // against.
            BindingContext = new ChangePassViewModel();
        }
    }
}
