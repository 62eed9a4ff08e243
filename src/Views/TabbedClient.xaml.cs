/*
 * Shows a tabbed client page with no navigation bar, opening on a tab chosen by App.ShowGoals.
 */
using GymAndPAapp.Views.Clients;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedClient : TabbedPage
    {
        public bool goals;
        public TabbedClient()
        {
            goals = App.ShowGoals;
            SetValue(NavigationPage.HasNavigationBarProperty, false);
            InitializeComponent();
            // Children is only filled by InitializeComponent, so the tab is picked after it: true
            // opens tab 0, false tab 1.
            if (goals)
            { CurrentPage = Children[0]; }
            else { CurrentPage = Children[1]; }    
            
        }
    }
}
