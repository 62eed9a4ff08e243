/*
 * Lets the user set a profile image from the gallery or the camera in a popup. Both click handlers
 * follow the same path: initialize the media plugin, store the photo in the file field, close all
 * popups, upload the image stream under App.UserName, clear App.profile, then replace the main
 * page with a tabbed page chosen by the user's role. Exceptions inside either try block are caught
 * and ignored.
 */
using GymAndPAapp.ViewModels;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GymAndPAapp.Views.Shared
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddImage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Holds the most recent photo; both handlers write it and read it back before uploading.
        /// </summary>
        private MediaFile file;
        IAuthenticationService auth;
        public AddImage()
        {
            // Records this page's type name as the current page before the XAML components load.
            App.CurrentPageName = GetType().Name;
            auth = DependencyService.Get<IAuthenticationService>();
            InitializeComponent();
        }
        private async void Button_Clicked(object sender, EventArgs e)
        {
            await CrossMedia.Current.Initialize();
            try
            {
                // A cancelled pick yields null, so the later GetStream call throws and the empty
                // catch ends the handler after the popups have closed.
                var file=await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Large
                });

                this.file = file;
                // All popups are closed before the upload starts, so this one is gone even if the
                // upload then fails.
                await PopupNavigation.Instance.PopAllAsync();
                await FireAssistant.SaveImage(this.file.GetStream(), App.UserName);
                // Cleared after the upload succeeds and before the tabbed page is rebuilt.
                App.profile = null;
                var token = auth.GetUser();
                var client= await FireAssistant.GetClient(token);
                var trnr = await FireAssistant.GetTrainer(token);
                // The client check runs first, so a token matching both roles opens the client
                // tabs; only when both lookups return null does the admin page open.
                if(client!=null)
                {
                    Application.Current.MainPage = new NavigationPage(new TabbedClient());
                }
                else if(trnr != null)
                {
                    Application.Current.MainPage = new NavigationPage(new TabbedTrainer());
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(new Admin.TabbedAdmin());
                }
            }
            catch(Exception)
            {
            }
        }

        private async void Button_Clicked_1(object sender, EventArgs e)
        {
            await CrossMedia.Current.Initialize();
            try
            {
                // Without camera support no photo is taken, and the upload uses whatever the file
                // field already holds, such as an earlier gallery pick.
                if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported)
                {
                    MediaFile file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        SaveToAlbum = true,
                        PhotoSize = PhotoSize.Large
                    });

                    this.file = file;
                }
                await PopupNavigation.Instance.PopAllAsync();
                await FireAssistant.SaveImage(this.file.GetStream(), App.UserName);
                App.profile = null;
                var token = auth.GetUser();
                var client = await FireAssistant.GetClient(token);
                var trnr = await FireAssistant.GetTrainer(token);
                if (client != null)
                {
                    Application.Current.MainPage = new NavigationPage(new TabbedClient());
                }
                else if (trnr != null)
                {
                    Application.Current.MainPage = new NavigationPage(new TabbedTrainer());
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(new Admin.TabbedAdmin());
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
