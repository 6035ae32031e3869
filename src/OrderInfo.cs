/*
 * Models an order document and moves it to and from a REST server under /orders. The int type
 * selects, through DocTypes, which of table, customer or worker describes the order, and typeInfo
 * turns that choice into a short label. getList fetches a list of orders with GET, while
 * sendDocument creates an order with POST or updates it with PUT, depending on whether _id is
 * filled. As an IPrintable it exposes _id and print_serwer through getId and getPrintServer.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class OrderInfo : IPrintable
    {

        /// <summary>
        /// Members take the default values 0 to 3 in declared order (OPIS 0, TABLE 1, CUSTOMER 2,
        /// WORKER 3). The type property stores these numbers, so reordering or inserting members
        /// changes how existing type values are read.
        /// </summary>
        public enum DocTypes
        {
            OPIS,
            TABLE,
            CUSTOMER,
            WORKER
        }

        // fields
        private String __id; // string,
        private int _printer;
        private String _posid; // string,
        private String _print_serwer; // string,
        private String _pos_group; // string,
        private String _waiter_id; // string,
        private String _waiter; // string,
        private bool _storno;
        private String _document_id; // string, 
        private String _createTS; // string,
        private String _shift; // string,
        private int _status; 
        private String _EAN;
        private String _description; // string,
        private int _doc_number;
        private int _waiter_number;
        private String _summary; // string,
        private int _number;
        private int _month;
        private int _year;
        private int _type; // jeden z DocTypes
        private TableInfo _table;
        private CustomerInfo _customer;
        private WorkerInfo _worker;
        private string _remote_id; // string, 


        // props
        public string _id { get { return __id; } set { __id = value; } }
        public int printer { get { return _printer; } set { _printer = value; } }
        public string posid { get { return _posid; } set { _posid = value; } }
        public string print_serwer { get { return _print_serwer; } set { _print_serwer = value; } }
        public string pos_group { get { return _pos_group; } set { _pos_group = value; } }
        public string waiter_id { get { return _waiter_id; } set { _waiter_id = value; } }
        public string waiter { get { return _waiter; } set { _waiter = value; } }
        public bool storno { get { return _storno; } set { _storno = value; } }

        public string document_id { get { return _document_id; } set { _document_id = value; } }
        public string createTS { get { return _createTS; } set { _createTS = value; } }
        public string shift { get { return _shift; } set { _shift = value; } }
        public int status { get { return _status; } set { _status = value; } }
        public string EAN { get { return _EAN; } set { _EAN = value; } }
        public string description { get { return _description; } set { _description = value; } }
        public int doc_number { get { return _doc_number; } set { _doc_number = value; } }
        public int waiter_number { get { return _waiter_number; } set { _waiter_number = value; } }
        public string summary { get { return _summary; } set { _summary = value; } }
        public int number { get { return _number; } set { _number = value; } }
        public int month { get { return _month; } set { _month = value; } }
        public int year { get { return _year; } set { _year = value; } }
        public int type { get { return _type; } set { _type = value; } }
        public TableInfo table { get { return _table; } set { _table = value; } }
        public CustomerInfo customer { get { return _customer; } set { _customer = value; } }
        public WorkerInfo worker { get { return _worker; } set { _worker = value; } }
        public String remote_id { get { return _remote_id; } set { _remote_id = value; } }

        /// <summary>
        /// Builds a label from type. TABLE gives "Stolik: " plus the table name, CUSTOMER gives
        /// "Dostawa: " plus the customer name, a space and the street, and WORKER gives "Pracownik:
        /// " plus the worker name. OPIS and any other number give "", and a null table, customer or
        /// worker leaves only the prefix.
        /// </summary>
        public string typeInfo()
        {
            string typInfo = "";
            if ( type == ((int)DocTypes.TABLE))
            {
                typInfo = "Stolik: ";
                if (table != null)
                {
                    typInfo += table.name;
                }
            } else if ( type == ((int)DocTypes.CUSTOMER))
            {
                typInfo = "Dostawa: ";
                if (customer != null)
                {
                    // The ?. makes a missing address yield null for the street, which
                    // concatenation treats as empty, so a customer named "X" with no address gives
                    // "Dostawa: X " with a trailing space.
                    typInfo = typInfo + customer.name + " " + customer.address?.street;
                }
            } else if ( type == ((int)DocTypes.WORKER))
            {
                typInfo = "Pracownik: ";
                if (worker != null)
                {
                    typInfo += worker.name;
                }
            }

            return typInfo;
        }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
                
        public static OrderInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<OrderInfo>(jsonString);
        }

        /// <summary>
        /// sciezka is appended directly after /orders, so when it is not empty it must begin with /
        /// or ?; for example, "/open" requests /orders/open. There is no try/catch here, so
        /// exceptions from Execute reach the caller, and the result is whatever list was
        /// deserialized into response.Data.
        /// </summary>
        public static List<OrderInfo> getList(string server, string sciezka)
        {
            var client = new RestClient(server);

            var request = new RestRequest("/orders" + sciezka, Method.GET);

            System.Diagnostics.Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");
            var response = client.Execute<List<OrderInfo>>(request);
            return response.Data;
        }

        /// <summary>
        /// Returns the new server id after a POST, the caller's own _id after an accepted PUT, or
        /// null when the PUT is refused or an exception is caught.
        /// </summary>
        public static string sendDocument(OrderInfo order, String server)
        {
            var client = new RestClient(server);
            // create carries the POST-or-PUT choice forward to the reply handling, which needs it
            // after the request has been built.
            bool create = false;

            IRestRequest request;
            // As in ArticleInfo.sendArticle, null and "" both count as no id, so _id "o7" sends
            // PUT /orders/o7 while _id "" sends POST /orders.
            if (order._id != null && order._id != "")
            {
                 request = new RestRequest("/orders/" + order._id, Method.PUT);
                create = false;
            } else
            {
                // do nowego można wysłać bez id
                request = new RestRequest("/orders", Method.POST);
                create = true;
            }

            // RequestFormat is set before AddBody so that the order goes as a JSON body.
            request.RequestFormat = DataFormat.Json;
            request.AddBody(order);
            System.Diagnostics.Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");
            
            try
            {
                var response = client.Execute<OrderInfo>(request);
                OrderInfo content = response.Data;


                // The ?. lets a reply with no body still be traced. On the create path, a null
                // content then makes content._id throw, and the catch turns this into null.
                System.Diagnostics.Trace.WriteLine("Otrzymałem odpowiedź " + content?.ToJsonString(), "iPosLib");
                if (create == true)
                {
                    return content._id;
                } else
                {
                    // For an accepted update the caller's id is kept, whatever the reply holds.
                    return response.IsSuccessful ? order._id : null;
                }
                
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Wystąpił błąd: " + e, "iPosLib");
                return null;
            }
        }


        /// <summary>
        /// getId and getPrintServer satisfy IPrintable, handing out _id and print_serwer unchanged.
        /// </summary>
        public string getId()
        {
            return this._id;
        }

        public string getPrintServer()
        {
            return this.print_serwer;
        }
    }
}
