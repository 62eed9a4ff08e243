/*
 * Tabbed admin page built from compiled XAML; the navigation bar is hidden before the page loads.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedAdmin : TabbedPage
    {
        public TabbedAdmin()
        {
            NavigationPage.SetHasNavigationBar(this, false);

            InitializeComponent();
        }
    }
}
