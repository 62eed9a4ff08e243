/*
 * Drives the trainer side of the app through scripted taps, picks and typed fields, then checks
 * the rendered screen text and the records read back through FireAssistant. Each test logs in as
 * tom and covers one feature: the client list, plan listing and details, adding, editing and
 * deleting plans, plan requests, and received payments. The constructor supplies the shared seed
 * data, and FillWeek fills in the seven-day schedule that the add and edit popups need before
 * saving.
 */
using System.Linq;
using GymAndPAapp.ViewModels;
using Xunit;

namespace GymAndPAapp.Tests
{
    public class TrainerTests : AppTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from the same seed:
        /// trainer tom, clients alice and bob, two exercises, and the Strength and Cardio plans.
        /// </summary>
        public TrainerTests()
        {
            Register("tom", "tom@example.com", trainer: true);
            Register("alice", "alice@example.com");
            Register("bob", "bob@example.com");
            // Wait blocks until the store call finishes, so the exercises exist before the plans
            // and pickers use them.
            FireAssistant.AddExercise("Squat").Wait();
            FireAssistant.AddExercise("Bench Press").Wait();
            AddPlan("tom", "Strength", Day);
            AddPlan("tom", "Cardio", Day);
        }

        /// <summary>Fills the seven days of the plan popup: Monday two exercises, the rest rest days.</summary>
        void FillWeek()
        {
            // These picks give Monday two entries, and the later asserts show that the stored
            // Monday then equals Day.
            Run("pick Select Exercise = Squat", "pick Select Reps = 10", "pick Select Sets = 3", "tap Add",
                "pick Select Exercise = Bench Press", "pick Select Reps = 8", "pick Select Sets = 4", "tap Add");
            // Seven Next Day taps step from Monday past Sunday, and the untouched days are stored
            // as "Rest,", as the Sunday and Tuesday asserts show.
            for (int day = 0; day < 7; day++)
                Run("tap Next Day");
        }

        [Fact]
        public void MyClientsListsTheClientsWhoChoseMe()
        {
            ChooseTrainer("alice", "tom");
            GivePlan("alice", "Cardio");
            Login("tom@example.com");

            // The client row pairs the client's name with the plan title given to them.
            Assert.StartsWith("== TrainersClients ==", Run("tap Clients"));
            Assert.Contains("- alice | Cardio\n(Return)", screen);
        }

        [Fact]
        public void MyPlansAndOnePlansDetails()
        {
            Login("tom@example.com");

            Assert.Contains("- Strength | Strength description\n- Cardio | Cardio description\n(Add Plan)", Run("tap Plans"));
            Run("tap Cardio");
            Assert.Contains("== popup TrainerSelectedPlan ==\nCardio\nCardio description\nMonday\n- Squat 3 Sets of 10 Reps \n", screen);
            Assert.Contains("Daily Calorie intake: 2000 cal\nSpecific client plan: \nLink to tutorial: https://example.com/Cardio\nPlan Cost: €15\n(Edit)", screen);
        }

        [Fact]
        public void AddAPlanDayByDay()
        {
            Login("tom@example.com");
            // Stepping two days in, backing out and reopening Add Plan checks that the popup
            // starts again at Monday, because FillWeek's entries end up in plan.Monday.
            Run("tap Plans", "tap Add Plan", "tap Next Day", "tap Next Day", "back", "tap Add Plan");
            FillWeek();

            Run("type Plan Title = Power", "type Description = Heavy days", "type Fee € = 25", "type Daily Calorie intake = 2800",
                "type Link to Excercise Tutorials = https://example.com/power", "type Personal client username(optional) = alice");
            Assert.Contains("!! Success: Plan added successfully (Ok)", Run("tap Create Plan"));
            Assert.Contains("- Power | Heavy days\n", Run("tap Ok"));

            // Reads the stored plan back: fee and calories are kept as text, the optional username
            // fills Client, and the new plan is active.
            var plan = FireAssistant.GetPlanByTitle("tom", "Power").Result;
            Assert.Equal(Day, plan.Monday);
            Assert.Equal("Rest,", plan.Sunday);
            Assert.Equal(("25", "2800", "alice", true), (plan.Fee, plan.Calorie, plan.Client, plan.active));
        }

        [Fact]
        public void AddAPlanWithoutTitleIsTold()
        {
            Login("tom@example.com");
            Run("tap Plans", "tap Add Plan");
            FillWeek();

            Run("type Description = Heavy days");
            Assert.Contains("!! Empty Values: All fields required (OK)", Run("tap Create Plan"));
            Assert.Contains("== popup PopUpTrainerAddPlan ==", Run("tap OK"));
            // Only the two seeded plans remain, so the failed create stored nothing.
            Assert.Equal(2, FireAssistant.GetPlanTrainer("tom").Result.Count);
        }

        [Fact]
        public void EditAPlanRenamesItForItsClients()
        {
            ChooseTrainer("alice", "tom");
            GivePlan("alice", "Cardio");
            Login("tom@example.com");
            Run("tap Plans", "tap Cardio", "tap Edit");
            FillWeek();

            Run("type Plan Title = Cardio Plus", "type Description = Run more");
            Assert.Contains("!! Plan updated: Success (Ok)", Run("tap Update Plan"));
            Assert.Contains("- Strength | Strength description\n- Cardio Plus | Run more\n", Run("tap Ok"));

            // Renaming the plan also updates the PlanTitle on alice's client record, and her email
            // stays the same.
            var alice = FireAssistant.CheckUsernameClient("alice").Result;
            Assert.Equal(("Cardio Plus", "alice@example.com"), (alice.PlanTitle, alice.Email));
            // The edit replaces the whole week, so Tuesday is now a rest day under the new title.
            Assert.Equal("Rest,", FireAssistant.GetPlanByTitle("tom", "Cardio Plus").Result.Tuesday);
        }

        [Fact]
        public void DeleteAPlanTakesItOffTheLists()
        {
            Login("tom@example.com");

            Run("tap Plans", "tap Strength", "tap Delete Plan");
            Assert.StartsWith("== TrainerPlanPage ==", screen);
            Assert.DoesNotContain("Strength", screen);
            // The deleted plan also drops out of the plans listed for tom and alice.
            Assert.Equal(new[] { "Cardio" }, FireAssistant.GetPlan("tom", "alice").Result.Select(p => p.PlanTitle));
        }

        [Fact]
        public void PlanRequestsAreViewedBegunAndCompleted()
        {
            FireAssistant.MakeRequest("alice", "tom", "30", "170", "Lose weight", "Dumbbells", "70").Wait();
            FireAssistant.MakeRequest("bob", "tom", "40", "180", "Gain muscle", "None", "90").Wait();
            Login("tom@example.com");

            Assert.Contains("- alice | Lose weight\n- bob | Gain muscle\n", Run("tap Requests"));
            Run("tap alice");
            Assert.Contains("== popup ViewRequestPage ==\nalice\nClient age: 30\nClient height: 170\nClient weight: 70\nClient goals: Lose weight\nEquipment access: Dumbbells\n", screen);
            // Beginning a plan closes the request popup and opens the add-plan popup at Monday.
            Assert.Contains("== popup PopUpTrainerAddPlan ==\nMonday\n", Run("tap Begin Creating Plan"));
            Assert.DoesNotContain("ViewRequestPage", screen);

            Start();
            Login("tom@example.com");
            // Completing bob's request removes it, so only alice's request is still listed.
            Run("tap Requests", "tap bob", "tap Completed");
            Assert.StartsWith("== PlanRequests ==", screen);
            Assert.Contains("- alice | Lose weight\n(Return)", screen);
        }

        [Fact]
        public void PaymentsReceivedAreShownInTheGrid()
        {
            FireAssistant.AddPayment("alice", "15", "18/12/2026", "tom", "Cardio").Wait();
            FireAssistant.AddPayment("bob", "20", "19/12/2026", "tom", "Strength").Wait();
            // This payment goes to another trainer, so the grid below leaves it out.
            FireAssistant.AddPayment("bob", "30", "19/12/2026", "tina", "Yoga").Wait();
            Login("tom@example.com");

            // The grid prints four column headers, then each payment's fields one per line in the
            // same order, with € in front of the amount.
            Assert.Equal("== Payments == tabs: [Payments] | Home | Settings\nClientName\nPlanTitle\nDate\nAmount\n"
                + "alice\nCardio\n18/12/2026\n€15\nbob\nStrength\n19/12/2026\n€20\n", Run("tab Payments"));
        }
    }
}
