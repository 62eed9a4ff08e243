/*
 * Sends a single PayPal payout to an email address. CreatePayout wraps the body from
 * buildRequestBody in a PayoutsPostRequest, executes it through PayPalClient and returns the HTTP
 * response to the caller.
 */
using System.Threading.Tasks;
using GymAndPAapp.Data;
using PayPalHttp;
using PayoutsSdk.Payouts;

namespace GymAndPAapp.ViewModels
{
    public class PayoutPaypal
    {
        private static PayoutsSdk.Payouts.CreatePayoutRequest buildRequestBody(string email, string amount, string title, string Username)
        {
            // The amount string is placed unchanged into both the email text and the EUR value.
            // With amount "25.00", Username "user1" and title "Session", the message reads "You
            // have recieved payment of €25.00 from user1 for Session".
            PayoutsSdk.Payouts.CreatePayoutRequest requestBody = new PayoutsSdk.Payouts.CreatePayoutRequest()
            {
                SenderBatchHeader = new SenderBatchHeader()
                {
                    EmailMessage = "You have recieved payment of €" + amount + " from " + Username + " for " + title, 
                    EmailSubject = "You recieved a payment"
                },
                Items = new System.Collections.Generic.List<PayoutItem>()
                {
                    new PayoutItem()
                    {
                        // The payout's Receiver is read as an email address.
                        RecipientType = "EMAIL",
                        Amount = new Currency()
                        {
                            CurrencyCode = "EUR",
                            Value = amount
                        },
                        Receiver = email,

                    }
                }
            };
            return requestBody;
        }
        
        // Call create batch POST method
        public async static Task<HttpResponse> CreatePayout(string email, string amount, string title, string Username)
        {
            var request = new PayoutsPostRequest();
            request.RequestBody(buildRequestBody(email, amount, title, Username));
            var response = await PayPalClient.client().Execute(request);
            response.Result<CreatePayoutResponse>();
            return response;
        }
    }
}
