/*
 * Describes a sales article as a JSON data object and sends it to a REST server. Json.NET
 * serializes the public properties under their own names, so ToJsonString and Deserialize
 * round-trip an article. sendArticle chooses between create and update by whether _id is filled,
 * sends the article as a JSON body and returns the id from the server's reply. Progress and any
 * caught exception are written to Trace under the category iPosLib.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ArticleInfo
    {
        // fields
        private String __id; // string,
        private String _name; // string,
        private String _description; // string,
        private String _group; // string,
        private decimal _price;
        private decimal _price2;
        private String _um; // string,
        /// <summary>
        /// Starts null, so code that reads ean must allow for a missing list as well as an empty
        /// one; unless set, it serializes as a JSON null rather than an empty array.
        /// </summary>
        private List<String> _ean;
        private decimal _tax;
        private int _printer;
        private String _color;
        private String _colorbg;
        private String _modTS;
        private bool _promote;
        private bool _isservice;
        private bool _isinvoiceservice;
        private bool _isdefaultinvoiceservice;
        private String _pkwiu;
        private bool _openprice;
        private int _order;
        private int _type;
        private int _remote_id;
        private string _banposids;
        private string _banposgroups;

        // props
        public string _id { get { return __id; } set { __id = value; } }
        public string name { get { return _name; } set { _name = value; } }
        public string description { get { return _description; } set { _description = value; } }
        public string group { get { return _group; } set { _group = value; } }
        public decimal price { get { return _price; } set { _price = value; } }
        public decimal price2 { get { return _price2; } set { _price2 = value; } }
        public string um { get { return _um; } set { _um = value; } }
        public List<String> ean { get { return _ean; } set { _ean = value; } }
        public decimal tax { get { return _tax; } set { _tax = value; } }
        public int printer { get { return _printer; } set { _printer = value; } }
        public String color { get { return _color; } set { _color = value; } }
        public String colorbg { get { return _colorbg; } set { _colorbg = value; } }
        public String modTS { get { return _modTS; } set { _modTS = value; } }
        public bool promote { get { return _promote; } set { _promote = value; } }
        public bool isservice { get { return _isservice; } set { _isservice = value; } }
        public bool isinvoiceservice { get { return _isinvoiceservice; } set { _isinvoiceservice = value; } }
        public bool isdefaultinvoiceservice { get { return _isdefaultinvoiceservice; } set { _isdefaultinvoiceservice = value; } }
        public string pkwiu { get { return _pkwiu; } set { _pkwiu = value; } }
        public bool openprice { get { return _openprice; } set { _openprice = value; } }
        public int order { get { return _order; } set { _order = value; } }
        public int type { get { return _type; } set { _type = value; } }
        public int remote_id { get { return _remote_id; } set { _remote_id = value; } }
        public string banposids { get { return _banposids; } set { _banposids = value; } }
        public string banposgroups { get { return _banposgroups; } set { _banposgroups = value; } }


        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static ArticleInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<ArticleInfo>(jsonString);
        }

        /// <summary>
        /// Returns the _id found in the server's reply, both for a new article and for an updated
        /// one, or null when anything in the exchange throws. server is the base URL, and the
        /// resource path is appended to it.
        /// </summary>
        public static string sendArticle(ArticleInfo article, String server)
        {
            var client = new RestClient(server);

            IRestRequest request;
            // Both null and "" count as no id: then the article goes by POST to /articles,
            // otherwise by PUT to /articles/ plus the id, so _id "a1" gives /articles/a1.
            if (article._id != null && article._id != "")
            {
                 request = new RestRequest("/articles/" + article._id, Method.PUT);
            } else
            {
                // do nowego można wysłać bez id
                request = new RestRequest("/articles", Method.POST);
            }

            // RequestFormat is set before AddBody so that the article is written as a JSON body.
            request.RequestFormat = DataFormat.Json;
            request.AddBody(article);
            System.Diagnostics.Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");
            
            try
            {
                // Execute<ArticleInfo> deserializes the reply into response.Data. If that is null,
                // the ToJsonString call below throws, and the catch turns this into a null return.
                var response = client.Execute<ArticleInfo>(request);
                ArticleInfo content = response.Data;


                System.Diagnostics.Trace.WriteLine("Otrzymałem odpowiedź " + content.ToJsonString(), "iPosLib");
                return content._id;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Wystąpił błąd: " + e, "iPosLib");
                return null;
            }
        }


    }
}
