/*
 * Holds one named row of a report (a value, a count, a difference and a declared amount) as a JSON
 * record that round-trips through ToJsonString and Deserialize.
 */
using System;
using Newtonsoft.Json;


namespace iPosLib
{
    [JsonObjectAttribute(MemberSerialization.OptOut)]
    public class ReportLine
    {
        private string nameField;
        /// <summary>
        /// The amounts here are double, unlike the decimal money fields of invoices and lines, so
        /// sums can show binary rounding.
        /// </summary>
        private double valueField;
        private int countField;
        private double diffField;
        private double declarationField;

        public string name
        {
            get { return nameField; }
            set { nameField = value; }
        }

        public double value
        {
            get { return valueField; }
            set { valueField = value; }
        }

        public int count
        {
            get { return countField; }
            set { countField = value; }
        }

        public double diff
        {
            get { return diffField; }
            set { diffField= value; }
        }

        public double declaration
        {
            get { return declarationField; }
            set { declarationField = value; }
        }

        public String ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static ReportLine Deserialize(String jsonString)
        {
            return JsonConvert.DeserializeObject<ReportLine>(jsonString);
        }
    }
}
