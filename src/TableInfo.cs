/*
 * Describes a table by name, description and number of places, and converts it to and from JSON
 * through Newtonsoft with every public property included under its own name.
 */
using System;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObjectAttribute(MemberSerialization.OptOut)]
    public class TableInfo
    {
        private string idField;
        private string nameField;
        private string descriptionField;
        private int placesField;
        private string remote_idField;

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

        /// <summary>
        /// places is 0 when the JSON omits it.
        /// </summary>
        public int places
        {
            get { return placesField; }
            set { placesField = value; }
        }

        /// <summary>
        /// remote_id is a string here, as in InvoiceInfo and LineInfo, while GroupInfo keeps it as
        /// an int.
        /// </summary>
        public string remote_id
        {
            get { return remote_idField; }
            set { remote_idField = value; }
        }

        public String ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static TableInfo Deserialize(String jsonString)
        {
            return JsonConvert.DeserializeObject<TableInfo>(jsonString);
        }
    }
}
