using System.Collections.Generic;
using Newtonsoft.Json;

namespace iPosLib
{
    /// <summary>
    /// Only public members are written by OptOut, so the private lines list never appears in the
    /// JSON and is never filled on read.
    /// </summary>
    [JsonObject(MemberSerialization.OptOut)]
    public class PosIdInfo
    {
        private List<PosIdInfoLine> lines;

        public string ToJsonString()
        {
            string output = JsonConvert.SerializeObject(this);
            return output;
        }

        public static PosIdInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<PosIdInfo>(jsonString);
        }

        /// <summary>
        /// Both arguments are ignored; the result is the same as ToJsonString.
        /// </summary>
        public string saveString(string _id, string posid)
        {
            return this.ToJsonString();
        }
    }
}
