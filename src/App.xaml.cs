/*
 * Holds the app-wide static state and picks the first screen. The static fields keep the user, the
 * selected plan and the day's exercise progress, so any page can read or update them without
 * passing values along. The constructor hides the navigation bar and loads the XAML. It then gets
 * the platform's authentication service, ends any session it reports, and shows the login page
 * inside a navigation stack.
 */
using GymAndPAapp.ViewModels;
using GymAndPAapp.Views;
using Plugin.Media;
using Syncfusion.SfDataGrid.XForms;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GymAndPAapp
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Shared by every page for the whole process, and starts empty on each launch.
        /// </summary>
        public static List<String> TodaysExercises = new List<String>();
        private IAuthenticationService auth;
        public static bool ShowGoals { get; set; }
        public static ImageSource profile { get; set; }
        public static string UserName { get; set; }
        public static string Password { get; set; }
        public static string SelectedPlanTitle { get; set; }
        public static string CurrentPageName { get; set; }
        public static double ExercisesDone { get; set; }
        public static double ExercisesToday { get; set; }
        public static string WorkoutCompletedOn { get; set; }
        public static int PlanDay { get; set; }
        public static DateTime Today { get; set; }

        public App()
        {
            SetValue(NavigationPage.HasNavigationBarProperty, false);
            InitializeComponent();

            // Gets the platform implementation registered with DependencyService, which the next
            // line uses straight away.
            auth = DependencyService.Get<IAuthenticationService>();
            // Both branches open LoginPage inside a NavigationPage so later pages can be pushed,
            // and a session that is still signed in is ended first, so each launch needs a new
            // login.
            if (auth.IsSignIn())
            {
                auth.SignOut();

                MainPage = new NavigationPage(new LoginPage());
            }
            else
            {
                MainPage = new NavigationPage(new LoginPage());
            }
            
        }

        protected override void OnStart()
        {
            // Repeats the constructor's setting when the app starts.
            SetValue(NavigationPage.HasNavigationBarProperty, false);
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
