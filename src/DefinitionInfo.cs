/*
 * Holds a definition record as plain JSON with Newtonsoft.Json. Under OptOut every public property
 * is written under its own name, so renaming a property changes the key the other side sees.
 */
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class DefinitionInfo
    {
        public string _id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string symbol { get; set; }
        public int order { get; set; }
        public string color { get; set; }
        public string colorbg { get; set; }
        public bool useInShiftReports { get; set; }
        public bool showServeOrder { get; set; }
        public bool showDesc { get; set; }
        public bool showLineDesc { get; set; }
        public bool exportToErp { get; set; }
        public bool createPayment { get; set; }
        public bool createOrders { get; set; }
        public int remote_id { get; set; }
        public string banposids { get; set; }
        public string banposgroups { get; set; }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static DefinitionInfo Deserialize(string jsonString)
        {
            // Keys absent from the text leave the property at its default (null, 0 or false).
            // Unknown keys are ignored under Json.NET's default settings.
            return JsonConvert.DeserializeObject<DefinitionInfo>(jsonString);
        }
    }
}
