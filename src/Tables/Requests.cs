/*
 * A request record naming client and trainer, with age, height, weight, goals and equipment each
 * held as free text.
 */
namespace GymAndPAapp.Tables
{
    public class Requests
    {
        public string ClientName { get; set; }
        public string TrainerName { get; set; }
        public string Age { get; set; }
        public string Height { get; set; }
        public string Goals { get; set; }
        public string Equipment { get; set; }
        public string Weight { get; set; }
    }
}
