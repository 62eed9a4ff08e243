/*
 * A record of an admin: a user name and a token string.
 */
namespace GymAndPAapp.Tables
{
    public class Admin
    {
        public string UserName { get; set; }
        public string Token { get; set; }
    }
}
