/*
 * Represents one line of a document or order (article, quantity, prices, tax, printer, storno and
 * serving data) as a JSON record, and fetches lists of lines from a REST server.
 * getListForDocument reads /docs/{id}/lines and getListForOrder reads /orders/{id}/lines. The
 * class implements IComparable, so List<LineInfo>.Sort() groups lines of the same article in
 * line-number order.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using System.Diagnostics;


namespace iPosLib
{
    [JsonObjectAttribute(MemberSerialization.OptOut)]
    public class LineInfo : IComparable<LineInfo> 
    {


        /// <summary>
        /// serve_order would already be 0 as an int default; the assignment makes the starting
        /// value explicit. Newtonsoft runs this constructor before filling properties, so a JSON
        /// body without serve_order leaves it at 0.
        /// </summary>
        public LineInfo()
        {
            serve_order = 0;

        }
        private string idField;
        private int lpField;
        private string document_idField;
        private string article_idField;
        private string nameField;
        /// <summary>
        /// quantity is a double while price, tax and value are decimal, so quantity can carry
        /// binary rounding that the money fields don't.
        /// </summary>
        private double quantityField;
        private decimal priceField;
        private decimal orginal_priceField;
        private decimal taxField;
        private int printerField;
        private int statusField;
        private bool stornoField;
        private string storno_idField;
        private string umField;
	    private decimal valueField;
        private string order_idField;
        private string modTSField;
        private int article_remote_idField;
        private string article_groupField;
        private string shiftField;
        /// <summary>
        /// serve_order breaks ties after lp in CompareTo, so lines with the same article and lp
        /// sort by it.
        /// </summary>
        private int serve_orderField;
        private string remote_idField;
        private string descriptionField;


        public string _id
        {
            get { return idField; }
            set { idField = value; }
        }

        public int lp
        {
            get { return lpField; }
            set { lpField = value; }
        }

        public string document_id
        {
            get { return document_idField; }
            set { document_idField = value; }
        }

        public string article_id
        {
            get { return article_idField; }
            set { article_idField = value; }
        }

        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        public double quantity
        {
            get { return quantityField; }
            set { quantityField = value; }
        }

        public decimal price
        {
            get { return priceField; }
            set { priceField = value; }
        }

        public decimal orginal_price
        {
            get { return orginal_priceField; }
            set { orginal_priceField = value; }
        }

        public decimal tax
        {
            get { return taxField; }
            set { taxField = value; }
        }

        public int printer
        {
            get { return printerField; }
            set { printerField = value; }
        }

        public int status
        {
            get { return statusField; }
            set { statusField = value; }
        }

        public bool storno
        {
            get { return stornoField; }
            set { stornoField = value; }
        }

        public string storno_id
        {
            get { return storno_idField; }
            set { storno_idField = value; }
        }

        public string um
        {
            get { return umField; }
            set { umField = value; }
        }

        /// <summary>
        /// Inside this setter, the word value is the incoming argument, not the property, so
        /// valueField receives what the caller assigned.
        /// </summary>
        public decimal value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        public string order_id
        {
            get { return order_idField; }
            set { order_idField = value; }
        }

        public string modTS
        {
            get { return modTSField; }
            set { modTSField = value; }
        }

        public int article_remote_id
        {
            get { return article_remote_idField; }
            set { article_remote_idField = value; }
        }

        public string article_group
        {
            get { return article_groupField; }
            set { article_groupField = value; }
        }

        public string shift
        {
            get { return shiftField; }
            set { shiftField = value; }
        }

        public int serve_order
        {
            get { return serve_orderField; }
            set { serve_orderField = value; }
        }

        public string remote_id
        {
            get { return remote_idField; }
            set { remote_idField = value; }
        }

        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }



        public String ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static LineInfo Deserialize(String jsonString)
        {
            return JsonConvert.DeserializeObject<LineInfo>(jsonString);
        }



       public static List<LineInfo> getListForDocument(string server, string doc_id)
        {
            RestClient restClient = new RestClient(server);

            // doc_id goes into the path as it is; a null id gives /docs//lines.
            var request = new RestRequest("/docs/" + doc_id + "/lines", Method.GET);


            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");

            IRestResponse<List<LineInfo>> response = restClient.Execute<List<LineInfo>>(request);
            var result = response.Data;

            // When RestSharp's own deserializer yields nothing, the raw body is parsed again with
            // Newtonsoft, whose name and type rules may accept what the first pass did not. A body
            // that Newtonsoft also can't parse throws out of this method, since there is no catch
            // here.
            if (result == null)
            {
                result = JsonConvert.DeserializeObject<List<LineInfo>>(response.Content);
            }

            return result;
        }

        public static List<LineInfo> getListForOrder(string server, string order_id)
        {
            RestClient restClient = new RestClient(server);

            var request = new RestRequest("/orders/" + order_id + "/lines", Method.GET);


            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");

            // There is no Newtonsoft second pass here, so a reply body that getListForDocument
            // would still turn into a list can come back as null from this method.
            IRestResponse<List<LineInfo>> response = restClient.Execute<List<LineInfo>>(request);
            return response.Data;
        }


        /// <summary>
        /// Orders by article_id, then lp, then serve_order, then _id. For example, two lines of the
        /// same article with lp 1 and 2 sort by lp. Strings use string.CompareTo, which is
        /// culture-sensitive. A null article_id on this line, or a null argument, throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(LineInfo other)
        {
            int result = article_id.CompareTo(other.article_id);

            if(result ==0)
            {
                result = lp.CompareTo(other.lp);
            }
            if (result == 0)
            {
                result = serve_order.CompareTo(other.serve_order);
            }
            if (result == 0)
            {
                // _id is the last tie-breaker. A null _id on this line throws once the first three
                // keys tie, while a null other._id sorts before it because string.CompareTo(null)
                // returns 1.
                result = _id.CompareTo(other._id);
            }
            return result;

        }




    }
}
