/*
 * Checks a new client's first run: registering leaves the login page showing, and logging in opens
 * the client home on its Home tab.
 */
using Xunit;

namespace GymAndPAapp.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void ClientRegistersAndLogsInToClientTabs()
        {
            Assert.StartsWith("== LoginPage ==", screen);
            Register("alice", "alice@example.com");
            Assert.StartsWith("== LoginPage ==", screen);

            Login("alice@example.com");

            Assert.StartsWith("== ClientHome == tabs: Goals | [Home] | Settings", screen);
            Assert.Contains("(Trainers)", screen);
        }
    }
}
