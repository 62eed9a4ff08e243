// Stand-in for the PayPalHttp and PayoutsSdk libraries (not served here) and the payment service
// behind them. It answers unpaid: every payout is refused (403 Forbidden) unless PayoutsAccepted is
// set, which only tests do; then it answers 201 Created.
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace PayPalHttp
{
    public class HttpRequest
    {
        public object Body { get; private set; }

        public void RequestBody(object body)
        {
            Body = body;
        }
    }

    public class HttpResponse
    {
        readonly object result;

        public HttpResponse(HttpStatusCode statusCode, object result)
        {
            StatusCode = statusCode;
            this.result = result;
        }

        public HttpStatusCode StatusCode { get; }

        public T Result<T>()
        {
            return result is T value ? value : default(T);
        }
    }

    public class HttpClient
    {
        /// <summary>Makes the payment service accept payouts; only tests set it.</summary>
        public static bool PayoutsAccepted { get; set; }

        public Task<HttpResponse> Execute<T>(T request) where T : HttpRequest
        {
            var response = PayoutsAccepted
                ? new HttpResponse(HttpStatusCode.Created, new PayoutsSdk.Payouts.CreatePayoutResponse())
                : new HttpResponse(HttpStatusCode.Forbidden, null);
            return Task.FromResult(response);
        }
    }
}

namespace PayoutsSdk.Payouts
{
    public class PayoutsPostRequest : PayPalHttp.HttpRequest
    {
    }

    public class CreatePayoutRequest
    {
        public SenderBatchHeader SenderBatchHeader { get; set; }
        public List<PayoutItem> Items { get; set; }
    }

    public class SenderBatchHeader
    {
        public string EmailMessage { get; set; }
        public string EmailSubject { get; set; }
    }

    public class PayoutItem
    {
        public string RecipientType { get; set; }
        public Currency Amount { get; set; }
        public string Receiver { get; set; }
    }

    public class Currency
    {
        public string CurrencyCode { get; set; }
        public string Value { get; set; }
    }

    public class CreatePayoutResponse
    {
    }
}
