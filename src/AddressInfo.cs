/*
 * Holds one address as a JSON data object. Each private field backs a public property, and with
 * MemberSerialization.OptOut Json.NET writes and reads those public properties, so the JSON keys
 * are the property names, such as _id and street. ToJsonString and Deserialize convert a whole
 * address to and from a JSON string.
 */
using System;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class AddressInfo
    {
        // fields
        private String __id; // string,
        private String _street; // string,
        private String _number; // string,
        private String _local; // string,
        private String _zip; // string,
        private String _city; // string,
        private String _remote_id; // string,
        

        // props
        public string _id { get { return __id; } set { __id = value; } }
        public string street { get { return _street; } set { _street = value; } }
        public string number{ get { return _number; } set { _number = value; } }
        public string local{ get { return _local; } set { _local = value; } }
        public string zip{ get { return _zip; } set { _zip = value; } }
        public string city{ get { return _city; } set { _city = value; } }
        public string remote_id{ get { return _remote_id; } set { _remote_id = value; } }

      

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static AddressInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<AddressInfo>(jsonString);
        }

    }
}
