using System.IO;
using Xunit;

namespace GymAndPAapp.Tests
{
    public class AccountTests : AppTest
    {
        [Fact]
        public void TrainerAndAdministratorLogInToTheirOwnTabs()
        {
            Register("tom", "tom@example.com", trainer: true);
            Register("root", "root@example.com");
            // MakeAdmin adds the user as an administrator and deletes the client record, so root
            // logs in to the admin tabs.
            MakeAdmin("root");

            Assert.StartsWith("== TrainerHome == tabs: Payments | [Home] | Settings", Login("tom@example.com"));

            // Start relaunches the app with its static state cleared but keeps the data folder, so
            // the second login begins at the login page without tom logging out.
            Start();
            Assert.StartsWith("== AdminHome == tabs: [Home] | Settings", Login("root@example.com"));
            Assert.Contains("(Manage Trainers)", screen);
        }

        [Fact]
        public void LoginTellsEmptyFieldsAndWrongPassword()
        {
            Register("alice", "alice@example.com");

            // Login is tapped with nothing typed, so both fields are empty.
            Assert.Contains("!! Empty Values: Please enter Username and Password (OK)", Run("tap Login"));
            // Each alert must be dismissed before the page's fields can be used again.
            Run("tap OK");
            Assert.Contains("!! Login Fail: Please enter correct Username and Password (OK)", Login("alice@example.com", "wrong1234"));
            Run("tap OK");
            Assert.StartsWith("== LoginPage ==", screen);
        }

        [Fact]
        public void RegisterTellsEmptyFieldsDifferentPasswordsTakenUsernameAndWeakPassword()
        {
            Register("alice", "alice@example.com");
            Run("tap Sign Up");

            Assert.Contains("!! Empty Values: All fields required (OK)", Run("tap Register"));
            // The username alice is taken and the passwords differ in their last character, so
            // this attempt shows that the mismatch is reported first.
            Run("tap OK", "type Username = alice", "type Email = other@example.com", "type Password = secret123",
                "type Confirm Password = secret124");
            Assert.Contains("!! : Password do not match! (OK)", Run("tap Register"));
            Run("tap OK", "type Confirm Password = secret123");
            // With matching passwords the next check reached is the username already registered by
            // alice.
            Assert.Contains("!! Username Take:", Run("tap Register"));
            // secretpw has no digit, and short1 below is only six characters; both are refused
            // with the same alert.
            Run("tap OK", "type Username = other", "type Password = secretpw", "type Confirm Password = secretpw");
            Assert.Contains("!! Password Invaild:", Run("tap Register"));
            Run("tap OK", "type Password = short1", "type Confirm Password = short1");
            Assert.Contains("!! Password Invaild:", Run("tap Register"));
            // The username other is free and the password is valid, so the only clash left is the
            // email already registered to alice.
            Run("tap OK", "type Email = alice@example.com", "type Password = secret123", "type Confirm Password = secret123");
            Assert.Contains("!! ERROR: Account Not Created (ok)", Run("tap Register"));

            // None of the refused attempts wrote the name other to the database.
            Assert.DoesNotContain("other", Database);
        }

        [Fact]
        public void ForgotPasswordSendsTheResetMessage()
        {
            Register("alice", "alice@example.com");

            Run("tap Forgot Password", "type Enter Email Address = alice@example.com");
            Assert.Contains("!! : Password Reset link sent (OK)", Run("tap Reset Password"));
            Assert.StartsWith("== LoginPage ==", Run("tap OK"));

            Assert.StartsWith("alice@example.com\t", File.ReadAllText(Path.Combine(Data, "outbox.txt")));
        }

        [Fact]
        public void ChangePasswordThenLogInWithTheNewOne()
        {
            Register("alice", "alice@example.com");
            Login("alice@example.com");
            Run("tab Settings", "tap Change Password");

            // Confirm is tapped with both password fields empty.
            Assert.Contains("!! Empty Values: Please ensure all fields completed (OK)", Run("tap Confirm"));
            Run("tap OK", "type New Password = newpass99", "type Confirm Password = newpass98");
            Assert.Contains("!! Dont match: New passwords dont match (OK)", Run("tap Confirm"));
            Run("tap OK", "type Confirm Password = newpass99");
            Assert.StartsWith("== ClientHome ==", Run("tap Confirm"));

            Run("tab Settings", "tap Logout");
            // The old password, secret123 by default in Login, no longer works.
            Assert.Contains("!! Login Fail", Login("alice@example.com"));
            Run("tap OK");
            Assert.StartsWith("== ClientHome ==", Login("alice@example.com", "newpass99"));
        }

        [Fact]
        public void LogOutReturnsToLoginAndEndsTheSignIn()
        {
            Register("alice", "alice@example.com");
            Login("alice@example.com");

            Assert.StartsWith("== LoginPage ==", Run("tab Settings", "tap Logout"));
            // The indented JSON in accounts.json keeps who is signed in, and logging out clears it
            // to null.
            Assert.Contains("\"SignedIn\": null", File.ReadAllText(Path.Combine(Data, "accounts.json")));
        }

        [Fact]
        public void CloseAccountCancelKeepsItAndConfirmDeletesIt()
        {
            Register("tom", "tom@example.com", trainer: true);
            Login("tom@example.com");

            Run("tab Settings", "tap Close Account");
            // Cancel leaves tom signed in and returns him to his trainer home page.
            Assert.StartsWith("== TrainerHome ==", Run("tap Cancel"));
            Assert.StartsWith("== LoginPage ==", Run("tab Settings", "tap Close Account", "tap Confirm"));

            // Both the username and the email are gone from the database, and the failed login
            // shows the sign-in account was removed too.
            Assert.DoesNotContain("tom", Database);
            Assert.Contains("!! Login Fail", Login("tom@example.com"));
        }

        [Fact]
        public void ProfilePictureFromTheGalleryOrCameraIsShownAndRemoved()
        {
            Directory.CreateDirectory(Path.Combine(Data, "gallery"));
            File.WriteAllBytes(Path.Combine(Data, "gallery", "me.jpg"), new byte[1234]);
            Register("alice", "alice@example.com");
            Register("tom", "tom@example.com", trainer: true);
            Register("root", "root@example.com");
            MakeAdmin("root");
            Login("alice@example.com");

            // With no picture set, the home page shows the stock image.
            Assert.Contains("[image: stock.jpg]", screen);
            Run("tap image", "tap Add Image", "tap Gallery");
            // Visiting another page and returning redraws the home page with the stored picture.
            Assert.Contains("[image: 1234 bytes]", Run("tap Trainers", "tap Return"));
            Assert.Contains("[image: stock.jpg]", Run("tap image", "tap Remove Image"));
            Directory.CreateDirectory(Path.Combine(Data, "camera"));
            File.WriteAllBytes(Path.Combine(Data, "camera", "shot.jpg"), new byte[567]);
            Assert.Contains("[image: 567 bytes]", Run("tap image", "tap Add Image", "tap Camera"));
            // The second shot overwrites the first under the same file name, and the screen still
            // shows the new size of 890 bytes.
            File.WriteAllBytes(Path.Combine(Data, "camera", "shot.jpg"), new byte[890]);
            Assert.Contains("[image: 890 bytes]", Run("tap image", "tap Add Image", "tap Camera"));

            // The trainer and then the administrator go through the same add and remove steps from
            // their own home pages.
            Start();
            Login("tom@example.com");
            Run("tap image", "tap Add Image", "tap Gallery");
            Assert.Contains("[image: 1234 bytes]", Run("tap Plans", "tap Return"));
            Assert.Contains("[image: stock.jpg]", Run("tap image", "tap Remove Image"));

            Start();
            Login("root@example.com");
            Assert.Contains("[image: 1234 bytes]", Run("tap image", "tap Add Image", "tap Gallery"));
            Assert.StartsWith("== AdminHome ==", Run("tap image", "tap Remove Image"));
            Assert.Contains("[image: stock.jpg]", screen);
        }
    }
}
