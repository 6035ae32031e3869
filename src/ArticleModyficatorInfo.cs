/*
 * Holds one modifier entry tied to an article by article_id and article_remote_id, with its own
 * name, price, printer number and default flag. Json.NET serializes the public properties under
 * their names, and ToJsonString and Deserialize convert one entry to and from JSON text. The
 * value-type properties price, printer, isdefault and article_remote_id read as 0 or false when
 * their keys are absent.
 */
using System;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class ArticleModyficatorInfo
    {
        // fields
        private String _article_id; // string,
        private String _name; // string,
        private decimal _price;
        private int _printer;
        private bool _isdefault;
        private int _article_remote_id;

        // props
        public string article_id { get { return _article_id; } set { _article_id = value; } }
        public string name { get { return _name; } set { _name = value; } }
        public decimal price { get { return _price; } set { _price = value; } }
        public int printer { get { return _printer; } set { _printer = value; } }
        public bool isdefault { get { return _isdefault; } set { _isdefault = value; } }
        public int article_remote_id { get { return _article_remote_id; } set { _article_remote_id = value; } }


        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
                
        public static ArticleModyficatorInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<ArticleModyficatorInfo>(jsonString);
        }
    }
}
