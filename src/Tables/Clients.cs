/*
 * A client record holding user name and token, plus trainer name, plan title and email, all
 * strings.
 */
namespace GymAndPAapp.Tables
{
    public class Clients
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string TrainerName { get; set; }
        public string PlanTitle { get; set; }
        public string Email { get; set; }
    }
}
