/*
 * An exercise record: an integer id and a name.
 */
namespace GymAndPAapp.Tables
{
    public class Exercises
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
