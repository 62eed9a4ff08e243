/*
 * Exercises a client's paths through the app: choosing a trainer, browsing and previewing plans,
 * paying for a plan, requesting a custom plan, keeping goals and ticking off the daily workout.
 * The constructor registers the trainers tom and tina and the client alice, and adds three plans
 * through AppTest.AddPlan. Tests set up trainer choice and plan ownership straight through
 * FireAssistant, then drive the UI as alice. They check the screen text and read back the records
 * the UI wrote.
 */
using GymAndPAapp.ViewModels;
using Xunit;

namespace GymAndPAapp.Tests
{
    public class ClientTests : AppTest
    {
        /// <summary>
        /// AddPlan gives each plan the two-exercise Day on all seven days, the description
        /// "&lt;title&gt; description", a price of 15 and the tutorial link
        /// example.com/&lt;title&gt;.
        /// </summary>
        public ClientTests()
        {
            Register("tom", "tom@example.com", trainer: true);
            Register("tina", "tina@example.com", trainer: true);
            Register("alice", "alice@example.com");
            AddPlan("tom", "Strength", Day);
            AddPlan("tom", "Cardio", Day);
            AddPlan("tina", "Yoga", Day);
        }

        [Fact]
        public void ChooseATrainerFromTheListAfterSeeingTheirPlans()
        {
            Login("alice@example.com");

            // Trainers are listed in the order they registered.
            Assert.Contains("- tom\n- tina\n", Run("tap Trainers"));
            Run("tap tom");
            Assert.Contains("== popup SelectedTrainer ==", screen);
            Assert.Contains("- Strength | Strength description\n- Cardio | Cardio description\n", screen);
            // The popup lists only the tapped trainer's plans.
            Assert.DoesNotContain("Yoga", screen);
            Assert.StartsWith("== PlanList ==", Run("tap Select Trainer"));

            // Selecting tom stores him on alice's client record and leaves her email unchanged.
            var alice = FireAssistant.CheckUsernameClient("alice").Result;
            Assert.Equal("tom", alice.TrainerName);
            Assert.Equal("alice@example.com", alice.Email);
        }

        [Fact]
        public void PlansOnOfferIncludeOwnCustomPlanAndShowAPreview()
        {
            Register("bob", "bob@example.com");
            // The last argument ties a custom plan to one client.
            AddPlan("tom", "ForAlice", Day, "alice");
            AddPlan("tom", "ForBob", Day, "bob");
            FireAssistant.DeletePlan("tom", "Strength").Wait();
            ChooseTrainer("alice", "tom");
            Login("alice@example.com");

            Run("tap Plans");
            // alice sees tom's public Cardio and her own ForAlice, but not bob's plan or the
            // deleted Strength; "(Request" is the start of the custom plan button.
            Assert.Contains("- Cardio | Cardio description\n- ForAlice | ForAlice description\n(Request", screen);
            Run("tap Cardio");
            // The preview's Monday entry is the first item of Day split at its commas, so the
            // space before each comma stays.
            Assert.Contains("== popup ClientSelectedPlan ==\nCardio\nDescription:\nCardio description\nPreview of plan\nMonday\n- Squat 3 Sets of 10 Reps \n", screen);
            Assert.Contains("€ 15\n(Purchase Plan)", screen);
            Assert.DoesNotContain("== popup", Run("back"));
            Assert.Contains("== popup ClientSelectedPlan ==\nForAlice\n", Run("tap ForAlice"));
        }

        [Fact]
        public void PaymentRefusedByThePaymentServiceGivesNoPlan()
        {
            ChooseTrainer("alice", "tom");
            Login("alice@example.com");

            Assert.StartsWith("== ClientPayment ==\nCardio\n€ 15\n(Pay)", Run("tap Plans", "tap Cardio", "tap Purchase Plan"));
            Assert.Contains("!! Payment failed:", Run("tap Pay"));
            Assert.StartsWith("== PlanList ==", Run("tap OK"));

            // A refused payment writes no Payments record and sets no plan on the client.
            Assert.DoesNotContain("Payments", Database);
            Assert.Null(FireAssistant.CheckUsernameClient("alice").Result.PlanTitle);
        }

        [Fact]
        public void PaymentAcceptedIsRecordedAndGivesThePlan()
        {
            PayPalHttp.HttpClient.PayoutsAccepted = true;
            ChooseTrainer("alice", "tom");
            Login("alice@example.com");

            Run("tap Plans", "tap Cardio", "tap Purchase Plan");
            Assert.Contains("!! Payment complete:", Run("tap Pay"));
            Assert.Contains("(Daily Workout)", Run("tap OK"));

            var payment = Assert.Single(FireAssistant.GetPayments("tom").Result);
            // The recorded amount is "€15" with no space, although the pay screen shows "€ 15".
            Assert.Equal(("alice", "Cardio", "€15"), (payment.ClientName, payment.PlanTitle, payment.Amount));
            Assert.Equal("Cardio", FireAssistant.CheckUsernameClient("alice").Result.PlanTitle);

            Run("tap Plans", "tap Strength", "tap Purchase Plan");
            // Buying a second plan while one is held first asks for confirmation; No keeps Cardio.
            Assert.Contains("!! Question?:", screen);
            Assert.StartsWith("== PlanList ==", Run("tap No"));
            Assert.Equal("Cardio", FireAssistant.CheckUsernameClient("alice").Result.PlanTitle);
        }

        [Fact]
        public void RequestACustomPlanFromTheTrainer()
        {
            ChooseTrainer("alice", "tom");
            Login("alice@example.com");

            Run("tap Plans", "tap Request Custom Plan", "type Age = 30", "type Height = 170", "type Weight = 70",
                "type Goals = Lose weight", "type Equipment = Dumbbells");
            Assert.Contains("!! Success: Plan reuqest successful (Continue)", Run("tap Request Plan"));
            Assert.StartsWith("== ClientHome ==", Run("tap Continue"));

            var request = Assert.Single(FireAssistant.GetRequests("tom").Result);
            // The request is stored under the trainer alice chose, with the values she typed.
            Assert.Equal(("alice", "30", "Lose weight", "Dumbbells"), (request.ClientName, request.Age, request.Goals, request.Equipment));
        }

        [Fact]
        public void GoalsAreAddedCompletedAndRemovedWithTheirProgress()
        {
            Login("alice@example.com");
            Run("tab Goals");

            // The first Add opens the goal entry, and the second saves the typed goal.
            Run("tap Add", "type Entry a new goal = Run 5k");
            Assert.Contains("!! Goal Created:", Run("tap Add"));
            Run("tap Ok", "tap Add", "type Entry a new goal = Lift 100kg", "tap Add", "tap Ok");
            Assert.Contains("[progress 0%]", screen);
            Assert.Contains("- Run 5k | [ ]\n- Lift 100kg | [ ]\n", screen);

            Run("tap Run 5k", "tap Complete Goal");
            Assert.StartsWith("== ClientGoals == tabs: [Goals]", screen);
            // Progress is completed goals over all goals: 1 of 2 gives 50%.
            Assert.Contains("[progress 50%]", screen);
            Assert.Contains("- Run 5k | [x]\n- Lift 100kg | [ ]\n", screen);

            Run("tap Lift 100kg", "tap Remove Goal");
            // Removing the open goal leaves one goal, already completed, so 1 of 1 gives 100%.
            Assert.Contains("[progress 100%]", screen);
            Assert.DoesNotContain("Lift 100kg", screen);
        }

        [Fact]
        public void EmptyGoalIsToldAndNotSaved()
        {
            Login("alice@example.com");

            Assert.Contains("!! Error: Goal Value is empty, please try again (Ok)", Run("tab Goals", "tap Add", "tap Add"));
            Assert.StartsWith("== ClientGoals == tabs: [Goals]", Run("tap Ok"));
            // An empty goal leaves no Goals key in the database.
            Assert.DoesNotContain("Goals\"", Database);
        }

        [Fact]
        public void DailyWorkoutTicksOffTodaysExercisesUntilTheDayIsCompleted()
        {
            ChooseTrainer("alice", "tom");
            // GivePlan sets the plan title on alice's record directly, with no payment.
            GivePlan("alice", "Cardio");
            Login("alice@example.com");

            Run("tap Daily Workout");
            Assert.Contains("[progress 0%]", screen);
            Assert.Contains("- - | Squat 3 Sets of 10 Reps \n- - | Bench Press 4 Sets of 8 Reps \n", screen);
            Assert.StartsWith("opened https://example.com/Cardio\n", Run("tap Click here for Tutorial"));

            // Ticking an exercise removes it from the list, and 1 of 2 done gives 50%.
            Run("tap Squat");
            Assert.Contains("[progress 50%]", screen);
            Assert.DoesNotContain("Squat", screen);
            Run("tap Bench Press");
            Assert.Contains("[progress 100%]", screen);
            Assert.Contains("Todays Workout has been completed", screen);

            // Within the same launch, reopening the page keeps the day marked done.
            Assert.Contains("Todays Workout has been completed", Run("tap Return", "tap Daily Workout"));
        }

        [Fact]
        public void DailyWorkoutOnARestDayShowsNoExercises()
        {
            // Every day of this plan is just "Rest,", so today has no exercises and progress shows
            // 100%.
            AddPlan("tom", "Rest Week", "Rest,");
            ChooseTrainer("alice", "tom");
            GivePlan("alice", "Rest Week");
            Login("alice@example.com");

            Run("tap Daily Workout");
            Assert.Contains("[progress 100%]\n100\n%\nWorkout Plan\nThis is a Rest Day\n(Return)", screen);
        }
    }
}
