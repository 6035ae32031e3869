/*
 * Carries an invoice with its waiter, customer, lines, payment and attached documents as a JSON
 * record, and moves invoices to and from a REST server. getList fetches invoices from /invoices
 * plus a path suffix the caller supplies, and sendDocument creates or updates one invoice. As an
 * IPrintable, the invoice exposes its _id and print_serwer through getId and getPrintServer. Code
 * that handles printables can then route it to a print server without knowing its concrete type.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json;
using System.Diagnostics;

namespace iPosLib
{
    [JsonObjectAttribute(MemberSerialization.OptOut)]
    public class InvoiceInfo : IPrintable
    {
        private string idField;
        private string posidField;
        private string print_serwerField;
        private string pos_groupField;
        private int printerField;
        private int copiesField;
        private int statusField;
        private int yearField;
        private int monthField;
        private int numberField;
        /// <summary>
        /// total is a decimal, so money amounts keep exact decimal digits through JSON rather than
        /// binary floating-point rounding.
        /// </summary>
        private decimal totalField;
        private string descriptionField;
        private WaiterInfo waiterField;
        private CustomerInfo customerField;
        private string createTSField;
        private string modTSField;
        /// <summary>
        /// invoice_date is a DateTime while createTS and modTS stay strings, so only this timestamp
        /// is parsed as a date by the serializer. An unset value is DateTime.MinValue.
        /// </summary>
        private DateTime invoice_dateField;
        private string signatureField;
        private List<DocInfo> documentsField;
        /// <summary>
        /// lines is a public field rather than a property, but OptOut serializes public fields too,
        /// so it travels under the name lines like the properties do.
        /// </summary>
        public List<InvoiceLineInfo> lines;
        private PaymentInfo paymentField;
        private int print_docField;
        private string remote_idField;

        public string _id
        {
            get { return idField; }
            set { idField = value; }
        }

        public string posid
        {
            get { return posidField; }
            set { posidField = value; }
        }

        public string print_serwer
        {
            get { return print_serwerField; }
            set { print_serwerField = value; }
        }

        public string pos_group
        {
            get { return pos_groupField; }
            set { pos_groupField = value; }
        }

        public int printer
        {
            get { return printerField; }
            set { printerField = value; }
        }

        public int copies
        {
            get { return copiesField; }
            set { copiesField = value; }
        }

        public int status
        {
            get { return statusField; }
            set { statusField = value; }
        }

        public int year
        {
            get { return yearField; }
            set { yearField = value; }
        }

        public int month
        {
            get { return monthField; }
            set { monthField = value; }
        }

        public int number
        {
            get { return numberField; }
            set { numberField = value; }
        }

        public decimal total
        {
            get { return totalField; }
            set { totalField= value; }
        }

        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        public WaiterInfo waiter
        {
            get { return waiterField; }
            set { waiterField = value; }
        }

        public CustomerInfo customer
        {
            get { return customerField; }
            set { customerField = value; }
        }

        public string createTS
        {
            get { return createTSField; }
            set { createTSField = value; }
        }

        public string modTS
        {
            get { return modTSField; }
            set { modTSField = value; }
        }

        public DateTime invoice_date
        {
            get { return invoice_dateField; }
            set { invoice_dateField = value; }
        }

        public string signature
        {
            get { return signatureField; }
            set { signatureField = value; }
        }

        public List<DocInfo> documents
        {
            get { return documentsField; }
            set { documentsField= value; }
        }

        public PaymentInfo payment
        {
            get { return paymentField; }
            set { paymentField = value; }
        }

        public int print_doc
        {
            get { return print_docField; }
            set { print_docField = value; }
        }

        public string remote_id
        {
            get { return remote_idField; }
            set { remote_idField = value; }
        }



        public String ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static InvoiceInfo Deserialize(String jsonString)
        {
            return JsonConvert.DeserializeObject<InvoiceInfo>(jsonString);
        }

        /// <summary>
        /// sciezka is appended straight after /invoices, so its leading character shapes the URL.
        /// For example, "/open" gives GET /invoices/open, "?status=1" gives GET /invoices?status=1,
        /// and "open" gives /invoicesopen.
        /// </summary>
        public static List<InvoiceInfo> getList(string server, string sciezka)
        {
            RestClient restClient = new RestClient(server);

            var request = new RestRequest("/invoices" + sciezka, Method.GET);


            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");

            // The list comes straight from response.Data with no second parse, unlike
            // LineInfo.getListForDocument, so callers should expect null as well as an empty list.
            IRestResponse<List<InvoiceInfo>> response = restClient.Execute<List<InvoiceInfo>>(request);
            return response.Data;
        }

        /// <summary>
        /// Uses the same create-or-update rule as groups. For a new invoice it returns the id the
        /// server assigned. For an accepted update it returns the caller's own _id, whatever the
        /// response holds. Returns null on a refused update or an exception.
        /// </summary>
        public static string sendDocument(InvoiceInfo invoice, string server)
        {
            RestClient restClient = new RestClient(server);



            RestRequest request;

            // isnewdoc records which branch was taken, because the POST and PUT replies are read
            // differently below.
            bool isnewdoc= false;

            if(invoice._id != null && invoice._id != "")
            {
                request = new RestRequest("/invoices/" + invoice._id, Method.PUT);
                isnewdoc = false;
            }
            else
            {
                request = new RestRequest("/invoices", Method.POST);
                isnewdoc = true;
            }
            request.RequestFormat = DataFormat.Json;
            request.AddBody(invoice);

            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");

            try
            {
                IRestResponse<InvoiceInfo> response = restClient.Execute<InvoiceInfo>(request);
                var result = response.Data;

                Trace.WriteLine("Otrzymałem odpowiedź " + result?.ToJsonString(), "iPosLib");

                // For a POST, the reply body is the only source of the new id. If Data is null,
                // dereferencing it throws, and the catch below turns that into null.
                if(isnewdoc)
                {
                    return result._id;
                }
                else
                {
                   // For a PUT, IsSuccessful alone decides and the body is never read, so a 2xx
                   // reply with an unreadable body still counts as accepted.
                   return response.IsSuccessful ? invoice._id : null;
                }


            }
            catch (Exception ex)
            {
                Trace.WriteLine("Wystąpił błąd: " + ex, "iPosLib");
                return null;
            }
        }


        /// <summary>
        /// getId and getPrintServer satisfy IPrintable by returning _id and print_serwer unchanged,
        /// so either can be null.
        /// </summary>
        public string getId()
        {
            return _id;
        }

        public string getPrintServer()
        {
            return print_serwer;
        }
    }
}
