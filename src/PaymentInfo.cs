/*
 * Carries a payment-method record as JSON and sends it to /payments, using POST when it has no id
 * and PUT on /payments/{id} otherwise. Unlike DocInfo.sendDocument, it takes the returned id from
 * the response body for updates too. A successful update answered without a body therefore still
 * gives null.
 */
using System;
using Newtonsoft.Json;
using RestSharp;
using System.Diagnostics;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class PaymentInfo
    {

        public string _id { get; set; }

        public string name { get; set; }

        public bool postponed { get; set; }

        public bool isDefault { get; set; }

        public bool isWorker { get; set; }

        public int remote_id { get; set; }

        /// <summary>
        /// Json.NET writes this DateTime as an ISO 8601 string. A payment built without setting it
        /// carries DateTime.MinValue.
        /// </summary>
        public DateTime date { get; set; }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static PaymentInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<PaymentInfo>(jsonString);
        }

        public static string sendPayment(PaymentInfo payment, string server)
        {
            RestClient restClient = new RestClient(server); 

            IRestRequest restRequest;
            IRestResponse<PaymentInfo> response;

            if (payment._id != null && payment._id !="")
            {
                restRequest = new RestRequest("/payments/" + payment._id, Method.PUT);
            }
            else {
                restRequest = new RestRequest("/payments", Method.POST);
            }

            // The format is set before AddBody so that the body is serialized as JSON.
            restRequest.RequestFormat = DataFormat.Json;
            restRequest.AddBody(payment);


            Trace.WriteLine("Wysyłam request "+ server + restRequest.Resource +"  Method: "+ restRequest.Method, "iPosLib");

            try
            {
                response = restClient.Execute<PaymentInfo>(restRequest);
                PaymentInfo retPayment = response.Data;
                Trace.WriteLine("Otrzymałem odpowiedź " + retPayment?.ToJsonString(),"iPosLib");

                // Data is null for a connection failure, for an error status without a JSON body,
                // and for a success with an empty body.
                if(retPayment == null)
                {
                    Trace.WriteLine("Wystąpił jakiś błąd, pusta odpowiedź ", "iPosLib");
                    return null;
                } else
                {
                  return retPayment._id;
                }

            }
            catch(Exception e)
            {
                // This catches exceptions thrown while executing or tracing, and the caller only
                // ever sees null.
                Trace.WriteLine("Wystąpił błąd: " + e, "iPosLib");
                return null;
            }
        }
    }
}
