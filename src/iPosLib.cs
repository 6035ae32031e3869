/*
 * Defines the data shapes exchanged with a REST service (customers, workers, shift reports and
 * per-article report lines), each able to turn itself into a JSON string and back with
 * Newtonsoft.Json. Static helpers on CustomerInfo and WorkerInfo use RestSharp to reach the server
 * whose base address the caller passes in. The send helpers pick between creating and updating
 * from whether the object already carries an _id, write each outgoing request and its reply to
 * Trace under the "iPosLib" category, and hand back an id string, or null when the call fails.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using RestSharp;
using System.Diagnostics;


namespace iPosLib
{
    // CLASES PARA EL API REST 

    [JsonObject(MemberSerialization.OptOut)]
    public class CustomerInfo
    {
        /// <summary>
        /// Private backing fields are left out of the JSON because they are not public, so only the
        /// public properties below appear as keys.
        /// </summary>
        string idField;
        string nameField;
        string descriptionField;
        string taxidField;
        string phoneField;
        string mailField;
        bool companyField;
        bool cateringField;
        int remoteIdField;
        AddressInfo addressField;

        /// <summary>
        /// Property names are the JSON keys as they stand, such as _id and remote_id, so renaming
        /// one changes the wire format.
        /// </summary>
        public string _id { get => idField; set => idField = value; }
        public string name { get => nameField; set => nameField = value; }
        public string description { get => descriptionField; set => descriptionField = value; }
        public string taxid { get => taxidField; set => taxidField = value; }
        public string phone { get => phoneField; set => phoneField = value; }
        public string mail { get => mailField; set => mailField = value; }
        public bool company { get => companyField; set => companyField = value; }
        public bool catering { get => cateringField; set => cateringField = value; }
        public int remote_id { get => remoteIdField; set => remoteIdField = value; }
        public AddressInfo address { get => addressField; set => addressField = value; }

        /// <summary>
        /// Serializes every public property, including the nested address object.
        /// </summary>
        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
        public static CustomerInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<CustomerInfo>(jsonString);
        }


        /// <summary>
        /// Sends GET {server}/customers and returns RestSharp's deserialized list as is; there is
        /// no status check or try/catch here, so callers receive whatever Data holds after the
        /// call.
        /// </summary>
        public static List<CustomerInfo> getList(string server)
        {
            // CONECTAR CON EL WEESRVICE
            var client = new RestClient(server);
            var request = new RestRequest("/customers", Method.GET);

            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");


            // The generic Execute deserializes the reply body into List<CustomerInfo> using the
            // same property names as keys.
            IRestResponse<List<CustomerInfo>> response = client.Execute<List<CustomerInfo>>(request);
            return response.Data;
        }

        /// <summary>
        /// Creates or updates one customer and returns its server id, or null on failure, so
        /// callers can store the id for later updates.
        /// </summary>
        public static string sendCustomer(CustomerInfo customer, string server)
        {

            // CONECTAR CON EL WEB SERVICE
            var client = new RestClient(server);

            bool isNew = false;
            IRestRequest request;
            // A null or empty _id means the customer is not yet on the server; for example _id
            // "abc" gives PUT {server}/customers/abc, while _id "" gives POST {server}/customers.
            if (customer._id != null && customer._id != "")
            {
                request = new RestRequest("/customers/" + customer._id, Method.PUT);
                isNew = false;
            }
            else
            {
                request = new RestRequest("/customers", Method.POST);
                isNew = true;
            }
            // POST DATA
            request.RequestFormat = DataFormat.Json;
            // RequestFormat is set first so AddBody writes the customer as a JSON body rather than
            // another format.
            request.AddBody(customer);
            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");
            // Only the call and reply handling sit inside the try, so any exception during them is
            // logged and becomes a null result.
            try
            {
                IRestResponse<CustomerInfo> response = client.Execute<CustomerInfo>(request);
                var sentCustomer = response.Data;

                Trace.WriteLine("Otrzymałem odpowiedź " + sentCustomer?.ToJsonString(), "iPosLib");

                // Only a POST makes the server assign the id, so it is read from the reply. An
                // accepted update returns the caller's own id unchanged, whatever the reply holds.
                if (isNew)
                {
                    // If the reply had no body, sentCustomer is null and reading _id throws, which
                    // the catch below turns into null.
                    return sentCustomer._id;
                }
                // IsSuccessful is true only for a completed request with a success status code, so
                // a rejected update returns null.
                return response.IsSuccessful ? customer._id : null;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Wystąpił błąd: " + e, "iPosLib");
                return null;
            }

        }

    }

    /// <summary>
    /// Holds one line of a report keyed by _id, with summed value and quantity plus count, lines
    /// and value figures; it has only JSON round-trip helpers.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class ReportArticleLine
    {
        string idField;
        double totalValueField;
        double totalQuantityField;
        int countField;
        int linesField;
        double valueField;

        public string _id { get => idField; set => idField = value; }
        public double totalValue { get => totalValueField; set => totalValueField = value; }
        public double totalQuantity { get => totalQuantityField; set => totalQuantityField = value; }
        public int count { get => countField; set => countField = value; }
        public int lines { get => linesField; set => linesField = value; }
        public double value { get => valueField; set => valueField = value; }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
        public static ReportArticleLine Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<ReportArticleLine>(jsonString);
        }

    }



    /// <summary>
    /// Holds totals for one shift: the overall sum, counts of open, closed and storno items, line
    /// counts, and three lists of ReportLine entries.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class ShiftReport
    {
        string shiftField;
        string printSerwerField;
        string waiterField;
        double totalField;
        int countField;
        int openField;
        int closedField;
        int stornoField;
        int linesField;
        int stornolinesField;
        int unprintedField;
        /// <summary>
        /// These lists stay null when the JSON omits them, so readers must check before iterating.
        /// </summary>
        List<ReportLine> typesField;
        List<ReportLine> paymentField;
        List<ReportLine> definitionsField;

        public string shift { get => shiftField; set => shiftField = value; }
        public string print_serwer { get => printSerwerField; set => printSerwerField = value; }
        public string waiter { get => waiterField; set => waiterField = value; }
        public double total { get => totalField; set => totalField = value; }
        public int count { get => countField; set => countField = value; }
        public int open { get => openField; set => openField = value; }
        public int closed { get => closedField; set => closedField = value; }
        public int storno { get => stornoField; set => stornoField = value; }
        public int lines { get => linesField; set => linesField = value; }
        public int stornolines { get => stornolinesField; set => stornolinesField = value; }
        public int unprinted { get => unprintedField; set => unprintedField = value; }
        public List<ReportLine> types { get => typesField; set => typesField = value; }
        public List<ReportLine> payment { get => paymentField; set => paymentField = value; }
        public List<ReportLine> definitions { get => definitionsField; set => definitionsField = value; }


        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
        public static ShiftReport Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<ShiftReport>(jsonString);
        }
    }

    /// <summary>
    /// A worker record with the same id and remote_id convention as CustomerInfo, sent through
    /// sendWorker.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class WorkerInfo
    {
        string idField;
        string nameField;
        string descriptionField;
        int remoteIdField;

        public string _id { get => idField; set => idField = value; }
        public string name { get => nameField; set => nameField = value; }
        public string description { get => descriptionField; set => descriptionField = value; }
        public int remote_id { get => remoteIdField; set => remoteIdField = value; }
        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static WorkerInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<WorkerInfo>(jsonString);
        }

        /// <summary>
        /// Follows the same POST-or-PUT choice as sendCustomer, against /workers, and returns the
        /// worker's id or null.
        /// </summary>
        public static string sendWorker(WorkerInfo worker, string server)
        {

            // CONECTAR CON EL WEB SERVICE
            var client = new RestClient(server);

            bool isNew = false;
            IRestRequest request;
            // An id that is null or empty selects POST; any other value is put into the PUT path.
            if (worker._id != null && worker._id != "")
            {
                request = new RestRequest("/workers/" + worker._id, Method.PUT);
                isNew = false;
            }
            else
            {
                request = new RestRequest("/workers", Method.POST);
                isNew = true;
            }
            // POST DATA
            request.RequestFormat = DataFormat.Json;
            // Serialized as JSON because RequestFormat was set on the line before.
            request.AddBody(worker);
            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");
            try
            {
                IRestResponse<WorkerInfo> response = client.Execute<WorkerInfo>(request);
                var sentWorker = response.Data;

                Trace.WriteLine("Otrzymałem odpowiedź " + sentWorker?.ToJsonString(), "iPosLib");

                // An empty or unparsable reply is treated as failure for both create and update,
                // before the id is read.
                if (sentWorker == null)
                {
                    Trace.WriteLine("Wystąpił jakiś błąd, pusta odpowiedź ", "iPosLib");
                    return null;
                }
                if (isNew)
                {
                    return sentWorker._id;
                }
                // For an update, any non-empty reply counts as success, and the caller's own id is
                // returned unchanged.
                return worker._id;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Wystąpił błąd: " + e, "iPosLib");
                return null;
            }


        }


    }

    /// <summary>
    /// Exposes an id and a print server name, both as strings, through two getter methods.
    /// </summary>
    public interface IPrintable {
        string getId();
        string getPrintServer();
    }

    

}
