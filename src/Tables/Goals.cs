/*
 * A goal record: its text, a done flag and a user name.
 */
namespace GymAndPAapp.Tables
{
    public class Goals
    {
        public string Goal { get; set; }
        public bool Done { get; set; }
        public string UserName { get; set; }
    }
}
