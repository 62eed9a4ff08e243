using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GymAndPAapp;
using GymAndPAapp.ViewModels;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GymAndPAapp.Tests
{
    /// <summary>
    /// Starts the app as console/Program.cs does, on a fresh data folder and with the state a new
    /// process would have, and drives it through the phone stand-in.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "gymapp-" + Guid.NewGuid().ToString("N"));
        protected Phone.Phone phone;
        protected string screen;

        protected AppTest()
        {
            Environment.SetEnvironmentVariable("GYMAPP_DATA", Data);
            foreach (var field in typeof(App).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            App._VarArray = new List<string>();
            PopupNavigation.Instance.PopAllAsync();
            PayPalHttp.HttpClient.PayoutsAccepted = false;
            Start();
        }

        protected void Start()
        {
            Phone.Phone.Init();
            DependencyService.Register<IAuthenticationService, Phone.AuthenticationService>();
            phone = new Phone.Phone(new App());
            screen = phone.Screen();
        }

        /// <summary>Runs each command in turn and returns the last screen.</summary>
        protected string Run(params string[] commands)
        {
            foreach (var command in commands)
                screen = phone.Run(command);
            return screen;
        }

        protected string Database => File.ReadAllText(Path.Combine(Data, "database.json"));

        protected void Register(string user, string email, bool trainer = false)
        {
            Run("tap Sign Up", "type Username = " + user, "type Email = " + email, "type Password = secret123",
                "type Confirm Password = secret123");
            if (trainer)
                Run("check 1");
            Run("tap Register", "tap ok");
        }

        protected string Login(string email, string password = "secret123")
        {
            return Run("type Email = " + email, "type Password = " + password, "tap Login");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GYMAPP_DATA", null);
            if (Directory.Exists(Data))
                Directory.Delete(Data, true);
        }
    }
}
