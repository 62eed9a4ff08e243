/*
 * Checks the administrator's pages. The constructor registers the trainer tom, the clients alice
 * and bob and the user root, and makes root an administrator. The tests then log in as root to
 * list clients and trainers, send recovery messages that show up in outbox.txt, and add exercises
 * that a trainer's plan pages later offer.
 */
using System.IO;
using System.Linq;
using GymAndPAapp.ViewModels;
using Xunit;

namespace GymAndPAapp.Tests
{
    public class AdminTests : AppTest
    {
        public AdminTests()
        {
            Register("tom", "tom@example.com", trainer: true);
            Register("alice", "alice@example.com");
            Register("bob", "bob@example.com");
            Register("root", "root@example.com");
            MakeAdmin("root");
        }

        string Outbox => File.ReadAllText(Path.Combine(Data, "outbox.txt"));

        [Fact]
        public void ManageClientsSendsRecoveryToAClientWhoChoseATrainer()
        {
            ChooseTrainer("alice", "tom");
            Login("root@example.com");

            // Clients are listed by name, followed by their trainer when they have chosen one; bob
            // has not.
            Assert.Contains("- alice | tom\n- bob\n(Return)", Run("tap Manage Clients"));
            Run("tap alice", "tap Send Password Recovery");

            Assert.StartsWith("alice@example.com\t", Outbox);
        }

        [Fact]
        public void ManageTrainersSendsRecoveryToATrainer()
        {
            Login("root@example.com");

            Assert.Contains("- tom | tom@example.com\n(Return)", Run("tap Manage Trainers"));
            Assert.Contains("!! : Reset link sent (OK)", Run("tap tom", "tap Send Password Recovery"));
            Assert.DoesNotContain("popup", Run("tap OK"));

            Assert.StartsWith("tom@example.com\t", Outbox);
        }

        [Fact]
        public void AddedExercisesAreOfferedInThePlanPickers()
        {
            // An exercise with id 1 is seeded directly, so the two added through the page should
            // get the ids 2 and 3.
            FireAssistant.firebase.Child("Exercises").PostAsync(new Tables.Exercises { id = 1, name = "Lunge" }).Wait();
            Login("root@example.com");
            // The first tap opens the page, and each later tap adds the name typed just before it.
            Run("tap Add Exercise", "type Exercise name = Squat", "tap Add Exercise", "type Exercise name = Deadlift", "tap Add Exercise");
            Assert.StartsWith("== AdminHome ==", Run("tap Return"));
            Assert.Equal(new[] { 1, 2, 3 }, FireAssistant.GetExcercises().Result.Select(e => e.id));

            Start();
            Login("tom@example.com");
            // A newly added exercise appears in the trainer's exercise picker after a relaunch.
            Run("tap Plans", "tap Add Plan", "pick Select Exercise = Deadlift");
            Assert.Contains("<Select Exercise: Deadlift>", screen);
        }
    }
}
