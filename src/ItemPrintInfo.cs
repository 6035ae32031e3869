/*
 * Wraps one article with the print server and printer number it should go to, as a JSON record
 * implementing IPrintable. This lets single item tickets share the routing path used for invoices.
 */
using System;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObjectAttribute(MemberSerialization.OptOut)]
    public class ItemPrintInfo : IPrintable
    {
        private string print_serwerField;
        private int printer_numberField;
        private ArticleInfo articleField;

        public string print_serwer
        {
            get { return print_serwerField; }
            set { print_serwerField = value; }
        }

        public int printer_number
        {
            get { return printer_numberField; }
            set { printer_numberField = value; }
        }

        public ArticleInfo article
        {
            get { return articleField; }
            set { articleField = value; }
        }

        public String ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static ItemPrintInfo Deserialize(String jsonString)
        {
            return JsonConvert.DeserializeObject<ItemPrintInfo>(jsonString);
        }

        public string getId()
        {
            // With no article set, getId returns the fixed text "none" instead of null, so callers
            // of this method always receive a string.
            if(article!=null)
                return article._id;
            else
                return "none";
        }

        public string getPrintServer()
        {
            return print_serwer;
        }

    }
}
