/*
 * Carries a bill record that goes to and from the server as JSON over RestSharp. getList reads
 * /docs plus a caller-given suffix, and sendDocument creates or updates one record. The IPrintable
 * members expose the id and print server. Timestamps travel as strings and getDtFromJS turns them
 * into DateTime values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using System.Diagnostics;
using System.Globalization;
using Newtonsoft.Json.Linq;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class DocInfo : IPrintable
    {
        public string _id { get; set; }
        public string posid { get; set; }
        public string print_serwer { get; set; }
        public string pos_group { get; set; }
        public int fiscal_printer { get; set; }
        public int doc_printer { get; set; }
        public int fiscal_count { get; set; }
        public int receipt_count { get; set; }
        
        public bool fiscal_request { get; set; }
        
        public bool receipt_request { get; set; }
        
        public bool create_orders { get; set; }
        public int status { get; set; }
        public int year { get; set; }
        public int month { get; set; }
        public int dayofmonth { get; set; }
        public int dayofweek { get; set; }
        public decimal total { get; set; }
        public decimal fiscalSum { get; set; }
        public decimal orginal_total { get; set; }
        public string shift { get; set; }
        public string description { get; set; }

        public string waiter_id { get; set; }

        public string waiter { get; set; }

        public int waiter_number { get; set; }

        /// <summary>
        /// These timestamps are kept as the server's text. Convert one with getDtFromJS when a
        /// DateTime is needed.
        /// </summary>
        public string createTS { get; set; }
        public string modTS { get; set; }
        public string closeTS { get; set; }
        public string invoice_id { get; set; }

        /// <summary>
        /// Nested objects such as payment, table, customer and definition are written inline as
        /// JSON objects, and the tests expect them to come back with their fields.
        /// </summary>
        public PaymentInfo payment { get; set; }
        public int number { get; set; }
        public string color { get; set; }
        public int print_doc { get; set; }
        public int price { get; set; }
        public int type { get; set; }

        public TableInfo table { get; set; }

        public CustomerInfo customer { get; set; }

        public WorkerInfo worker { get; set; }

        public int linescount { get; set; } = 0;

        public int stornolinescount { get; set; } = 0;

        public int remote_id { get; set; }
        public string remote_number { get; set; }
        public string fiscal_footer { get; set; } = null;
        public string receipt_footer { get; set; } = null;
        public DefinitionInfo definition { get; set; }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static DocInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<DocInfo>(jsonString);
        }

        public string getId()
        {
            return _id;
        }

        public string getPrintServer()
        {
            return print_serwer;
        }

        /// <summary>
        /// sciezka is appended verbatim, so it must begin with "?" or "/". For example "?status=1"
        /// requests "/docs?status=1", and "" lists all documents.
        /// </summary>
        public static List<DocInfo> getList(string server,string sciezka)
        {
            RestClient restClient = new RestClient(server);

            RestRequest restRequest = new RestRequest("/docs"+sciezka, Method.GET);

            Trace.WriteLine("Wysyłam request " + server + restRequest.Resource + "  Method: " + restRequest.Method, "iPosLib");


            IRestResponse<List<DocInfo>> response = restClient.Execute<List<DocInfo>>(restRequest);

            // No exception is caught here. When no usable JSON array arrives, RestSharp leaves
            // Data null, and that null is what the caller gets.
            return response.Data;
        }

        /// <summary>
        /// Creates the document with POST when it has no _id, otherwise updates it with PUT at
        /// /docs/{_id}. Returns the document id, or null when the request fails.
        /// </summary>
        public static string sendDocument(DocInfo document, string server)
        {
            RestClient restClient = new RestClient(server);

            bool isPost = false;

            IRestRequest restRequest;
            IRestResponse<DocInfo> response;

            // A null or empty id selects POST, and any other id selects PUT on that id.
            if (document._id != null && document._id != "")
            {
                 restRequest = new RestRequest("/docs/" + document._id, Method.PUT);
                isPost = false;
            }
            else {
                restRequest = new RestRequest("/docs", Method.POST);
                 isPost = true;
            }

            // The format must be set before AddBody, because AddBody serializes the body with the
            // format current at that moment.
            restRequest.RequestFormat = DataFormat.Json;
            restRequest.AddBody(document);

            Trace.WriteLine("Wysyłam request " + server + restRequest.Resource + "  Method: " + restRequest.Method, "iPosLib");

            
            try
            {
                // Execute reports HTTP errors through the response instead of throwing, so a
                // status such as 404 reaches the branches below with Data left null.
                response = restClient.Execute<DocInfo>(restRequest);
                DocInfo retDoc = response.Data;
                Trace.WriteLine("Otrzymałem odpowiedź " + retDoc?.ToJsonString(), "iPosLib");

                // For a POST the server assigns the id, so it is read from the response. For an
                // accepted PUT the caller's own id is returned even if the response body held
                // something else.
                if (isPost) { 
                    // When a POST gets no body back, retDoc is null and this dereference throws.
                    // The catch below turns that into the null result.
                    return retDoc._id;
                } else
                {
                    // IsSuccessful requires a completed 2xx response. For example, a 204 with an
                    // empty body returns the caller's id, and a 404 for an unknown id returns
                    // null.
                    return response.IsSuccessful ? document._id : null;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Wystąpił błąd: " + e, "iPosLib");
                return null;
            }
        }

        /// <summary>
        /// The pattern needs exactly three fractional digits and a zone designator, which K matches
        /// as Z or an offset. A value without milliseconds, or a null, makes ParseExact throw, and
        /// the empty catch then leaves DateTime.MinValue. A parsed "…09.123Z" comes back converted
        /// to local time, so compare it after ToUniversalTime.
        /// </summary>
        public static DateTime getDtFromJS(string TS)
        {
            DateTime dt = DateTime.MinValue;
            
            try { 
               dt = DateTime.ParseExact(TS,
                                    "yyyy-MM-ddTHH:mm:ss.fffK",
                                    CultureInfo.InvariantCulture,
                                    DateTimeStyles.None);
            }
            catch
            {
            }


            return dt;
        }
    }

    
}
