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
        /// <summary>A day of a plan as the plan pages write it: two exercises.</summary>
        protected const string Day = "Squat 3 Sets of 10 Reps ,Bench Press 4 Sets of 8 Reps ,";

        protected readonly string Data = Path.Combine(Path.GetTempPath(), "gymapp-" + Guid.NewGuid().ToString("N"));
        protected Phone.Phone phone;
        protected string screen;

        protected AppTest()
        {
            Environment.SetEnvironmentVariable("GYMAPP_DATA", Data);
            PayPalHttp.HttpClient.PayoutsAccepted = false;
            Start();
        }

        /// <summary>Launches the app anew, with the state a new process would have.</summary>
        protected void Start()
        {
            foreach (var field in typeof(App).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            App.TodaysExercises = new List<string>();
            PopupNavigation.Instance.PopAllAsync();
            Phone.Phone.Init();
            DependencyService.Register<IAuthenticationService, Phone.AuthenticationService>();
            phone = new Phone.Phone(new App());
            screen = phone.Screen();
        }

        /// <summary>Runs each command in turn and returns the last screen.</summary>
        protected string Run(params string[] commands)
        {
            foreach (var command in commands)
            {
                screen = phone.Run(command);
                Assert.False(screen.StartsWith("no such element"), screen);
            }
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

        /// <summary>Makes the user an administrator, as is done in the cloud console.</summary>
        protected void MakeAdmin(string user)
        {
            var client = FireAssistant.CheckUsernameClient(user).Result;
            FireAssistant.AddAdmin(user, client.Token).Wait();
            FireAssistant.DeleteClient(user, client.Token).Wait();
        }

        /// <summary>Adds a plan with the same exercises on every day of the week.</summary>
        protected void AddPlan(string trainer, string title, string day, string client = null)
        {
            FireAssistant.AddPlan(trainer, title, day, day, day, day, day, day, day, title + " description", "2000",
                "https://example.com/" + title, "15", client).Wait();
        }

        protected void ChooseTrainer(string client, string trainer)
        {
            FireAssistant.UpdateClientTrainer(client, trainer).Wait();
        }

        protected void GivePlan(string client, string plan)
        {
            FireAssistant.UpdateClientPlan(FireAssistant.CheckUsernameClient(client).Result.Token, plan).Wait();
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GYMAPP_DATA", null);
            if (Directory.Exists(Data))
                Directory.Delete(Data, true);
        }
    }
}
