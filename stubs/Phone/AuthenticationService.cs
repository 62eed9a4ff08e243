// Stand-in for the Firebase Authentication sign-in service on the phone: accounts (email, password,
// user id) and the signed-in user in accounts.json in the data folder; password-reset messages go
// to outbox.txt there, one line each.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GymAndPAapp.ViewModels;
using Newtonsoft.Json;

namespace Phone
{
    public class AuthenticationService : IAuthenticationService
    {
        class Account
        {
            public string Email { get; set; }
            public string Password { get; set; }
            public string UserId { get; set; }
        }

        class Accounts
        {
            public List<Account> All { get; set; } = new List<Account>();
            public string SignedIn { get; set; }
            [JsonIgnore]
            public Account User => All.FirstOrDefault(a => a.UserId == SignedIn);
        }

        static string FilePath => Services.DataFolder.PathOf("accounts.json");

        static Accounts Load()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Accounts>(File.ReadAllText(FilePath)) : new Accounts();
        }

        static void Save(Accounts accounts)
        {
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(accounts, Formatting.Indented));
        }

        public Task<string> LoginWithEmail(string email, string password)
        {
            var accounts = Load();
            var account = accounts.All.FirstOrDefault(a => a.Email == email && a.Password == password);
            if (account == null)
                return Task.FromResult(string.Empty);
            accounts.SignedIn = account.UserId;
            Save(accounts);
            return Task.FromResult(account.UserId);
        }

        public Task<string> SignUpWithEmail(string email, string password)
        {
            var accounts = Load();
            // Any strings are accepted for email and password here, even empty ones, whereas
            // Firebase Authentication rejects a badly formed email or a password shorter than six
            // characters.
            if (accounts.All.Any(a => a.Email == email))
                return Task.FromResult(string.Empty);
            var account = new Account { Email = email, Password = password, UserId = Guid.NewGuid().ToString("N") };
            accounts.All.Add(account);
            Save(accounts);
            return Task.FromResult(account.UserId);
        }

        public Task<string> AdminRecoveryAsync(string token)
        {
            return Task.FromResult(resetEmail(token) ? token : string.Empty);
        }

        public string GetUser()
        {
            return Load().User?.UserId;
        }

        public string GetEmail()
        {
            return Load().User?.Email;
        }

        public bool CloseAccount()
        {
            var accounts = Load();
            if (!accounts.All.Remove(accounts.User))
                return false;
            accounts.SignedIn = null;
            Save(accounts);
            return true;
        }

        public bool UpdateEmail(string email)
        {
            var accounts = Load();
            if (accounts.User == null || accounts.All.Any(a => a.Email == email))
                return false;
            accounts.User.Email = email;
            Save(accounts);
            return true;
        }

        public bool SignOut()
        {
            var accounts = Load();
            accounts.SignedIn = null;
            Save(accounts);
            return true;
        }

        public bool IsSignIn()
        {
            return Load().User != null;
        }

        public bool resetEmail(string email)
        {
            if (!Load().All.Any(a => a.Email == email))
                return false;
            File.AppendAllText(Services.DataFolder.PathOf("outbox.txt"), email + "\tFollow the link in this message to reset your password.\n");
            return true;
        }

        public bool updatePassword(string password)
        {
            var accounts = Load();
            if (accounts.User == null)
                return false;
            // No strength check is made here, unlike Firebase Authentication, which refuses a new
            // password shorter than six characters.
            accounts.User.Password = password;
            Save(accounts);
            return true;
        }
    }
}
