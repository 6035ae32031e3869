/*
 * Wraps a list of PosIdInfoLine entries under the JSON key lines, which Json.NET reads and writes
 * because OptOut includes public fields. ToJsonString and Deserialize convert the whole list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class PosIdInfo
    {
        public List<PosIdInfoLine> lines;

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static PosIdInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<PosIdInfo>(jsonString);
        }

        public string saveString(string _id, string posid)
        {
            return this.ToJsonString();
        }
    }
}
