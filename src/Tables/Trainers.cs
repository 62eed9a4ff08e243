/*
 * A trainer record: user name, token and a PayPal address string.
 */
namespace GymAndPAapp.Tables
{
    public class Trainers
    {
        public string UserName { get; set; }
        public string Token { get; set; }
        public string PaypalAddress { get; set; }
    }
}
