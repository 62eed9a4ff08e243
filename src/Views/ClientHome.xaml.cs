/*
 * Client home page that, each time it appears, asks for storage-read and camera permissions, loads
 * the signed-in client's record to decide which controls show, stores the user name in App state
 * and shows a profile picture. The picture is fetched from Firebase Storage only while App.profile
 * is empty and is then cached there, so later appearances reuse it. The button handlers replace
 * the app's main page with a new navigation root, and a tap gesture opens a popup of picture
 * options.
 */
using System;
using ImageCircle.Forms.Plugin.Abstractions;
using System.IO;
using System.Net;
using GymAndPAapp.Views.Clients;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GymAndPAapp.ViewModels;
using GymAndPAapp.Tables;
using Firebase.Storage;
using Rg.Plugins.Popup.Services;
using GymAndPAapp.Views.Shared;
using GymAndPAapp.Views.Trainers;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClientHome : ContentPage
    {
        /// <summary>
        /// Resolved in the constructor; OnAppearing asks it for the signed-in user.
        /// </summary>
        IAuthenticationService auth;
        public ClientHome()
        {
            auth = DependencyService.Get<IAuthenticationService>();
            

            App.CurrentPageName = null;
           
            // Hides the navigation bar before the XAML layout is loaded.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();


        }
        protected override async void OnAppearing()

        {
            // Both statuses are checked first, so a prompt only appears for a permission not
            // already granted.
            var storage = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.StorageRead>();
            var camera = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.Camera>();

            if (storage != PermissionStatus.Granted)
            {
                storage = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageRead>();
            }

            // If storage read is still refused after asking, the method stops here, so the client
            // record, button visibility and picture are not loaded on this appearance.
            if (storage != PermissionStatus.Granted)
            {
                return;
            }

            if (camera != PermissionStatus.Granted)
            {
                 camera = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();
            }

            // The same early stop applies when camera permission is refused.
            if (camera != PermissionStatus.Granted)
            {
                return;
            }

            // DP shows only when the client has a plan title, and PlansButton only when a trainer
            // name is set.
            GymAndPAapp.Tables.Clients clients = await FireAssistant.GetClient(auth.GetUser());
            if (clients.PlanTitle != null)
            {
                DP.IsVisible = true;
            }
            else
            {
                DP.IsVisible = false;
            }

            if (clients.TrainerName != null)
            {
                PlansButton.IsVisible = true;
            }
            else
            {
                PlansButton.IsVisible = false;
            }
            // The user name also becomes the picture's file name: a user name of "sam" looks up
            // ProfilePics/sam.jpeg.
            App.UserName = clients.UserName;
            string username = App.UserName;
            base.OnAppearing();
            loading.IsRunning = true;

            if (App.profile == null)
            {
                try
                {


                    WebClient webClient = new WebClient();
                    var filename = await new FirebaseStorage("fitness-tracker.example").Child("ProfilePics").Child(username + ".jpeg").GetDownloadUrlAsync();
                    var imgbyte = webClient.DownloadData(filename);
                    // Each lambda builds a fresh MemoryStream over the same bytes, so the cached
                    // source and the displayed one can each be read again.
                    App.profile = ImageSource.FromStream(() => new MemoryStream(imgbyte));
                    imgChoose.Source = ImageSource.FromStream(() => new MemoryStream(imgbyte));
                    loading.IsRunning = false;
                }

                catch (Exception)
                {
                   // Any failure in the URL lookup or the download falls back to the bundled stock
                   // image.
                   imgChoose.Source = "stock.jpg"; // an exception may accur if a user does not have a profile picture 
                   loading.IsRunning = false;
                }
            }
            else
            {
                imgChoose.Source = App.profile; // if already in stored in app 
                loading.IsRunning = false;
            }
        }
        // buttons lead to their respective pages
        private void Button_Clicked(object sender, EventArgs e)
        {
            // Setting MainPage makes the trainer list the new root, leaving no back step to this
            // page.
            Application.Current.MainPage = new NavigationPage(new TrainerList());
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Views.PlanList());
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new DailyWorkout());
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Shows the picture options as an animated popup over this page.
            await PopupNavigation.Instance.PushAsync(new ProfilePicOptions(), true);
        }
    }
}
