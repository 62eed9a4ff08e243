/*
 * Trainer home screen that, each time it appears, asks for storage-read and then camera
 * permission, and only when both are granted looks up the trainer's user name and shows their
 * profile picture. The picture is downloaded from Firebase Storage once and cached in App.profile.
 * Later appearances reuse that cache, and a failed download shows a stock image instead. The
 * buttons replace the app's main page with a new navigation root for the clients, plans or
 * plan-request screens.
 */
using GymAndPAapp.Views.Trainers;
using GymAndPAapp.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net;
using System.IO;
using Rg.Plugins.Popup.Services;
using GymAndPAapp.Views.Shared;
using Xamarin.Essentials;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainerHome : ContentPage
    {
        private IAuthenticationService auth;
        public TrainerHome()
        {
           
            auth = DependencyService.Get<IAuthenticationService>();

            // Records this page's type name, "TrainerHome", as the app's current page.
            App.CurrentPageName = GetType().Name;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();

        }
        protected async override void OnAppearing()
        {
            var storage = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            var camera = await Permissions.CheckStatusAsync<Permissions.Camera>();
            if (storage != PermissionStatus.Granted)
            {
                storage = await Permissions.RequestAsync<Permissions.StorageRead>();
            }
            // Camera permission is only requested after storage is granted. If either is refused,
            // the method ends without calling base.OnAppearing or loading the picture.
            if (storage == PermissionStatus.Granted)
            {
                if (camera != PermissionStatus.Granted)
                {
                    camera = await Permissions.RequestAsync<Permissions.Camera>();
                }
                if (camera == PermissionStatus.Granted)
                {
                    // The trainer record of the signed-in user supplies App.UserName, which also
                    // names the picture file in storage.
                    App.UserName = (await FireAssistant.GetTrainer(auth.GetUser())).UserName;
                    var name = App.UserName;
                    base.OnAppearing();
                    loading.IsRunning = true;
                    if (App.profile == null)
                    {
                        string Url;
                        try
                        {
                            WebClient webClient = new WebClient();
                            // Resolves ProfilePics/<name>.jpeg, so the user name "sam" looks up
                            // "sam.jpeg". A missing file or a network error lands in the catch
                            // block.
                            Url = await new Firebase.Storage.FirebaseStorage("fitness-tracker.example")
                             .Child("ProfilePics")
                             .Child(name + ".jpeg")
                             .GetDownloadUrlAsync();
                            byte[] imgbyte = webClient.DownloadData(Url);
                            // Each lambda wraps the same byte array in a fresh MemoryStream, so
                            // every image source can reopen the data.
                            App.profile = ImageSource.FromStream(() => new MemoryStream(imgbyte));
                            imgChoose.Source = ImageSource.FromStream(() => new MemoryStream(imgbyte));
                            loading.IsRunning = false;
                        }
                        catch (Exception)
                        {
                            imgChoose.Source = "stock.jpg";
                            loading.IsRunning = false;
                        }

                    }
                    else
                    {
                        // Reuses the picture cached by an earlier appearance instead of
                        // downloading it again.
                        imgChoose.Source = App.profile;
                        loading.IsRunning = false;
                    }
                }
            }


        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            // Setting MainPage discards the current navigation stack rather than pushing onto it.
            Application.Current.MainPage = new NavigationPage(new GymAndPAapp.Views.Trainers.TrainersClients());
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new TrainerPlanPage());
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new ProfilePicOptions());
            base.OnPropertyChanged("TapGestureRecognizer_Tapped");
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new GymAndPAapp.Views.Trainer.PlanRequests());
        }
    }
}
