/*
 * Shows the signed-in user's payments: each time the page appears, it fetches them for
 * App.UserName and binds the list to the paymentlist grid.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfDataGrid.XForms;
using GymAndPAapp.ViewModels;
using GymAndPAapp.Tables;
using Xamarin.Essentials;

namespace GymAndPAapp.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Payments : ContentPage
    {
        public Payments()
        {
            // Records this page's type name, "Payments", in the shared App.CurrentPageName.
            App.CurrentPageName = this.GetType().Name;
            NavigationPage.SetHasNavigationBar(this, false);
            InitializeComponent();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The fetch runs on every appearance, so returning here reloads the list; nothing here
            // catches a failure from GetPayments.
            List<Tables.Payments> pays = await FireAssistant.GetPayments(App.UserName);
            paymentlist.ItemsSource = pays;
        }
    }
}
