/*
 * Holds one group record as a JSON data object and pushes it to a REST server. Every public
 * property is serialized under its own name, so ToJsonString and Deserialize use the same shape
 * the server sends back. sendGroup chooses between creating and updating by whether _id is set. It
 * sends the group as the JSON body and returns the id found in the server's reply, so a caller can
 * store the id a new group was given.
 */
using System;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json;
using System.Diagnostics;

namespace iPosLib
{
    /// <summary>
    /// OptOut means every public member is written and read unless marked to be ignored, so the
    /// private backing fields never appear in the JSON themselves.
    /// </summary>
    [JsonObjectAttribute(MemberSerialization.OptOut)]
    public class GroupInfo
    {
        private string idField;
        private string nameField;
        private string descriptionField;
        private int orderField;
        private string colorField;
        private string colorbgField;
        private string pictureField;
        /// <summary>
        /// remote_id is an int here, while TableInfo, InvoiceInfo and LineInfo keep remote_id as a
        /// string.
        /// </summary>
        private int remote_idField;
        private string banposidsField;
        private string banposgroupsField;

        public string _id
        {
            get { return idField; }
            set { idField = value; }
        }

        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        public string description
        {
            get { return descriptionField; }
            set { descriptionField = value; }
        }

        public int order
        {
            get { return orderField; }
            set { orderField = value; }
        }

        public string color
        {
            get { return colorField; }
            set { colorField = value; }
        }

        public string colorbg
        {
            get { return colorbgField; }
            set { colorbgField = value; }
        }

        public string picture
        {
            get { return pictureField; }
            set { pictureField = value; }
        }

        public int remote_id
        {
            get { return remote_idField; }
            set { remote_idField = value; }
        }

        public string banposids
        {
            get { return banposidsField; }
            set { banposidsField = value; }
        }

        public string banposgroups
        {
            get { return banposgroupsField; }
            set { banposgroupsField = value; }
        }


        public String ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static GroupInfo Deserialize(String jsonString)
        {
            return JsonConvert.DeserializeObject<GroupInfo>(jsonString);
        }
        public static string sendGroup(GroupInfo group, string server)
        {
            RestClient restClient = new RestClient(server);



            RestRequest request;

            // A non-empty _id means the server already has the group, so PUT /groups/{_id} updates
            // it: _id "g1" gives PUT /groups/g1. A null or "" _id POSTs to /groups to create one.
            if(group._id != null && group._id != "")
            {
                request = new RestRequest("/groups/" + group._id, Method.PUT);
            }
            else
            {
                request = new RestRequest("/groups", Method.POST);
            }
            request.RequestFormat = DataFormat.Json;
            request.AddBody(group);

            Trace.WriteLine("Wysyłam request " + server + request.Resource + "  Method: " + request.Method, "iPosLib");

            try
            {
                IRestResponse<GroupInfo> response = restClient.Execute<GroupInfo>(request);
                var result = response.Data;

                Trace.WriteLine("Otrzymałem odpowiedź " + result?.ToJsonString(), "iPosLib");

                // A null Data covers an empty or unreadable reply body. It is logged and turned
                // into null, as is any exception caught below, so callers get null rather than an
                // exception.
                if(result == null)
                {
                    Trace.WriteLine("Wystąpił jakiś błąd, pusta odpowiedź ", "iPosLib");
                    return null;
                }

                // For a POST this is the id the server assigned; for a PUT it is whatever _id the
                // reply body holds.
                return result._id;


            }
            catch (Exception ex)
            {
                Trace.WriteLine("Wystąpił błąd: " + ex, "iPosLib");
                return null;
            }
        }

    }

    public class Class1
    {
    }
}
