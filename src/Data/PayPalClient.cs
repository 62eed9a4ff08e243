using PayPalHttp;

namespace GymAndPAapp.Data
{
    public class PayPalClient
    {
        // The client that sends payouts to the payment service.
        public static HttpClient client()
        {
            return new HttpClient();
        }
    }
}
