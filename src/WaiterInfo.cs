/*
 * Carries an operator record with a name, card, password, number and role flags as JSON.
 * sendWaiter sends it to /operators, using POST when it has no id and PUT on /operators/{id}
 * otherwise. The id it returns is read from the response body, so an empty answer gives null even
 * for an update that succeeded, which differs from DocInfo.sendDocument.
 */
using System;
using Newtonsoft.Json;
using RestSharp;
using System.Diagnostics;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class WaiterInfo
   {
        
        public string _id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string color { get; set; }
        public string card { get; set; }
        public string passwd { get; set; }
        public int number { get; set; }

        /// <summary>
        /// The role flags start false. A record built without them is sent with explicit false
        /// values, and one read from JSON that lacks them stays false.
        /// </summary>
        public bool waiter { get; set; } = false;
        public bool manager { get; set; } = false;
        public bool kitchen { get; set; } = false;
        public bool admin { get; set; } = false;
        public bool seeothers { get; set; } = false;

        public int remote_id { get; set; }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static WaiterInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<WaiterInfo>(jsonString);
        }

        public static string sendWaiter(WaiterInfo waiter, string server)
        {
            RestClient restClient = new RestClient(server);

            IRestRequest restRequest;
            IRestResponse<WaiterInfo> response;

            // A null or empty id means a new operator. The tests expect null when a PUT names an
            // id the server doesn't know.
            if (waiter._id != null && waiter._id != "")
            {
                restRequest = new RestRequest("/operators/" + waiter._id, Method.PUT);
            }
            else {
                restRequest = new RestRequest("/operators", Method.POST);
            }

            // The format is set before AddBody so that the body goes out as JSON.
            restRequest.RequestFormat = DataFormat.Json;
            restRequest.AddBody(waiter);

            Trace.WriteLine("Wysyłam request " + server + restRequest.Resource + "  Method: " + restRequest.Method, "iPosLib");
           
            
            try
            {
                response = restClient.Execute<WaiterInfo>(restRequest);
                WaiterInfo retWaiter = response.Data;
                Trace.WriteLine("Otrzymałem odpowiedź " + retWaiter?.ToJsonString(), "iPosLib");
                // Data is null for a failed connection, for an error status and for an empty 2xx
                // body alike, so all three end here.
                if (retWaiter == null)
                {
                    Trace.WriteLine("Wystąpił jakiś błąd, pusta odpowiedź ", "iPosLib");
                    return null;
                }
                else
                {
                    return retWaiter._id;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Wystąpił błąd: " + e, "iPosLib");
                return null;
            }
        }
    }
}
