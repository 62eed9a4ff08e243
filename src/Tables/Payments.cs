/*
 * A payment record naming client, trainer and plan title, with amount and date kept as strings.
 */
namespace GymAndPAapp.Tables
{
    public class Payments
    {
        public string ClientName { get; set; }
        public string TrainerName { get; set; }
        public string PlanTitle { get; set; }
        public string Amount { get; set; }
        public string Date { get; set; }
    }
}
