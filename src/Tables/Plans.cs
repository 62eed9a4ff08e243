/*
 * A plan record: a title, one text field for each weekday from Monday to Sunday, the trainer's
 * name and a description, then calorie, fee and link as strings, a client name and an active flag.
 */
namespace GymAndPAapp.Tables
{
    public class Plans
    {
        public string PlanTitle { get; set; }
        public string Monday { get; set; }
        public string Tuesday { get; set; }
        public string Wednesday { get; set; }
        public string Thursday { get; set; }
        public string Friday { get; set; }
        public string Saturday { get; set; }
        public string Sunday { get; set; }
        public string TrainerName { get; set; }
        public string Description { get; set; }
        public string Calorie { get; set; }
        public string Fee { get; set; }
        public string Link { get; set; }
        public string Client { get; set; }
        public bool active { get; set; }
    }
}
