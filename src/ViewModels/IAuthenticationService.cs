/*
 * Declares the authentication operations that the view models obtain through DependencyService;
 * sign-in and sign-up report failure by returning an empty string.
 */
using System.Threading.Tasks;

namespace GymAndPAapp.ViewModels
{
    public interface IAuthenticationService
    {
        Task<string> LoginWithEmail(string email, string password);
        Task<string> SignUpWithEmail(string email, string password);
        Task<string> AdminRecoveryAsync(string token);
        string GetUser();
        string GetEmail();

        bool CloseAccount();
        bool UpdateEmail(string email);
        bool SignOut();

        bool IsSignIn();


        bool resetEmail(string email);
        bool updatePassword(string password);

    }
}
