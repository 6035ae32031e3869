/*
 * Pairs an _id with a posid as one entry of the lines list in PosIdInfo. ToJsonString and
 * Deserialize convert a single entry to and from JSON with Json.NET, using the property names _id
 * and posid as keys.
 */
using System;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class PosIdInfoLine
    {
        // fields
        private String __id; // string,
        private String _posid; // string,

        // props
        public string _id { get { return __id; } set { __id = value; } }
        public string posid { get { return _posid; } set { _posid = value; } }



        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
                
        public static PosIdInfoLine Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<PosIdInfoLine>(jsonString);
        }
    }
}
