/*
 * Groups report data: the shift, posid, pos_group and waiter it covers, a printer number, article
 * and hour lines, topArticles and a list of ShiftReport entries. As an IPrintable it hands out _id
 * and print_serwer through getId and getPrintServer. ToJsonString and Deserialize convert it with
 * Json.NET.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace iPosLib
{
    [JsonObject(MemberSerialization.OptOut)]
    public class FiscalReportInfo : IPrintable
    {
        // fields
        private String __id; // string,
        private String _print_serwer; // string,
        private String _shift; // string,
        private String _posid; // string,
        private String _pos_group; // string,
        private String _waiter;
        private int _printer_number;
        private String _report_waiter;
        /// <summary>
        /// articles and hours start null, not empty, so a report serialized before they are set
        /// carries null for both keys.
        /// </summary>
        private List<ReportArticleLine> _articles = null; //[] / report_line,
        private List<ReportArticleLine> _hours = null; //[] / report_line,
        private int _topArticles;
        /// <summary>
        /// reports is a public field, and OptOut serialization includes public fields, so it is
        /// written to and read from JSON alongside the properties.
        /// </summary>
        public List<ShiftReport> reports;

        public string _id { get { return __id; } set { __id = value; } }
        public string print_serwer { get { return _print_serwer; } set { _print_serwer = value; } }
        public string shift { get { return _shift; } set { _shift = value; } }
        public string posid { get { return _posid; } set { _posid = value; } }
        public string pos_group { get { return _pos_group; } set { _pos_group = value; } }
        public string waiter { get { return _waiter; } set { _waiter = value; } }
        public int printer_number { get { return _printer_number; } set { _printer_number = value; } }
        public string report_waiter { get { return _report_waiter; } set { _report_waiter = value; } }
        public List<ReportArticleLine> articles { get { return _articles; } set { _articles = value; } }
        public List<ReportArticleLine> hours { get { return _hours; } set { _hours = value; } }
        public int topArticles { get { return _topArticles; } set { _topArticles = value; } }

        public string ToJsonString()
        {
            return JsonConvert.SerializeObject(this);
        }
                
        public static FiscalReportInfo Deserialize(string jsonString)
        {
            return JsonConvert.DeserializeObject<FiscalReportInfo>(jsonString);
        }

        public string getId()
        {
            return this._id;
        }

        public string getPrintServer()
        {
            return this.print_serwer;
        }
    }
}
