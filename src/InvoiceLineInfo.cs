/*
 * Holds one invoice line as a JSON data object. It links to an article by article_id and carries
 * the description, pkwiu, quantity, unit and tax values of the line. ToJsonString and Deserialize
 * convert it with Json.NET, using the property names as keys.
 */
using System;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class InvoiceLineInfo
    {
        // fields
        private String __id; // string,
        private String _article_id; // string,
        /// <summary>
        /// totalTax and quantity are double while tax is decimal, so C# needs an explicit cast
        /// wherever the two kinds are combined, for example (decimal)quantity * tax.
        /// </summary>
        private double _totalTax;
        private String _description; // string,
        private String _pkwiu; // string,
        private double _quantity;
        private String _um; // string, 
        private decimal _tax;
        private int _remote_id;
        private int _remote_number;

        // props
        public string _id { get { return __id; } set { __id = value; } }
        public string article_id { get { return _article_id; } set { _article_id = value; } }
        public double totalTax { get { return _totalTax; } set { _totalTax = value; } }
        public string description { get { return _description; } set { _description = value; } }
        public string pkwiu { get { return _pkwiu; } set { _pkwiu = value; } }
        public double quantity { get { return _quantity; } set { _quantity = value; } }
        public string um { get { return _um; } set { _um = value; } }
        public decimal tax { get { return _tax; } set { _tax = value; } }
        public int remote_id { get { return _remote_id; } set { _remote_id = value; } }
        public int remote_number { get { return _remote_number; } set { _remote_number = value; } }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
                
        public static InvoiceLineInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<InvoiceLineInfo>(jsonString);
        }
    }
}
