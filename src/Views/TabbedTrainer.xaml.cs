/*
 * A tabbed page built from its XAML that hides any enclosing navigation bar.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedTrainer : Xamarin.Forms.TabbedPage
    {
        public TabbedTrainer()
        {
            this.SetValue(Xamarin.Forms.NavigationPage.HasNavigationBarProperty, false);
            InitializeComponent();
            // This opens on the second tab. It must follow InitializeComponent, which fills
            // Children, and it needs at least two tabs in the XAML.
            CurrentPage = Children[1];
        }
    }
}
