/*
 * Admin landing page that asks for storage-read and camera permissions, shows the admin's profile
 * picture and sends button taps to the admin management pages. Each time the page appears, a
 * denied permission stops the method before anything loads. The picture comes from the shared
 * App.profile cache when it is set. Otherwise it is downloaded from Firebase Storage under
 * ProfilePics/<username>.jpeg and then cached there. If that download fails, a bundled stock image
 * is shown instead.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;
using GymAndPAapp.Views.Shared;
using Firebase.Storage;
using System.Net;


namespace GymAndPAapp.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminHome : ContentPage
    {
        public AdminHome()
        {
            App.CurrentPageName = null;
            SetValue(NavigationPage.HasNavigationBarProperty, false);
            InitializeComponent();
        }

        /// <summary>
        /// Permissions are checked before base.OnAppearing, so a denial returns early and the base
        /// call, spinner and image load are all skipped on that appearance.
        /// </summary>
        protected override async void OnAppearing()
        {
            var storage = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.StorageRead>();

            var camera = await Xamarin.Essentials.Permissions.CheckStatusAsync<Xamarin.Essentials.Permissions.Camera>();

            if (storage != Xamarin.Essentials.PermissionStatus.Granted)
            {
                storage = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.StorageRead>();
            }
            
            // Camera permission is only requested after storage-read has been granted.
            if(storage != Xamarin.Essentials.PermissionStatus.Granted) { return; }

            if (camera != Xamarin.Essentials.PermissionStatus.Granted)
            {
                camera = await Xamarin.Essentials.Permissions.RequestAsync<Xamarin.Essentials.Permissions.Camera>();
            }
           
            if(camera != Xamarin.Essentials.PermissionStatus.Granted) { return; }

            string username = App.UserName;

            base.OnAppearing();
            loading.IsRunning = true;

            // Once App.profile is set, later appearances reuse it without any network call.
            if (App.profile == null)
            {
                string downloadurl;

                try
                {

                    var client = new WebClient();

                    downloadurl = await new FirebaseStorage("fitness-tracker.example")
                   .Child("ProfilePics")
                   .Child(username + ".jpeg").GetDownloadUrlAsync();

                    var imgbyte = client.DownloadData(downloadurl);


                   
                    // Each stream factory wraps the same bytes in a new MemoryStream, so the
                    // cached source can be read again on later appearances.
                    App.profile = ImageSource.FromStream(() => new System.IO.MemoryStream(imgbyte));
                      

                    imgChoose.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(imgbyte));

                  

                    loading.IsRunning = false;
                }
                catch (Exception)
                {
                    // Any failure, such as a missing file, lands here and leaves App.profile null,
                    // so the next appearance tries the download again.
                    imgChoose.Source = "stock.jpg";
                    loading.IsRunning = false;
                }
            }
            else
            {
              
                imgChoose.Source = App.profile;

              

                loading.IsRunning = false;
            }
        }
        private void Button_Clicked(object sender, EventArgs e)
        {
            // Replacing MainPage starts a new navigation stack, which leaves no back navigation to
            // this page.
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new ManageClients());
        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new ManageTrainers());
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {
            Xamarin.Forms.Application.Current.MainPage = new NavigationPage(new addexe());
        }

        private async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            await PopupNavigation.Instance.PushAsync(new ProfilePicOptions());
        }

        
    }

}
