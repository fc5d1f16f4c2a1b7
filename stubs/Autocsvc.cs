// Stand-in for the autocsvc security autocomplete service (name "autocsvc", major version 1) and its
// messages: it answers in-process from a short list of securities kept in this file.
using System;
using System.Collections.Generic;

namespace Bloomberg.OfficeTools.DataModel.autocsvc
{
    public enum AutoSvcItemChoiceType
    {
        query
    }

    public class Request
    {
        public object Item { get; set; }

        public AutoSvcItemChoiceType ItemElementName { get; set; }
    }

    public class query
    {
        public string query1 { get; set; }

        public int uuid { get; set; }

        public string context { get; set; }

        public int maxresults { get; set; }

        public int langOverride { get; set; }

        public bool langOverrideSpecified { get; set; }
    }

    public class Response
    {
        public string[] results { get; set; }
    }

    public static class AutocsvcService
    {
        private static readonly string[] _securities =
        {
            "IBM US Equity",
            "IBKR US Equity",
            "IBE SM Equity",
            "AAPL US Equity",
            "MSFT US Equity",
            "VOD LN Equity",
            "VOW3 GR Equity",
            "HSBA LN Equity",
            "BP/ LN Equity",
            "SPX Index",
            "EURUSD Curncy",
            "GBPUSD Curncy"
        };

        /// <summary>
        /// The securities that start with the query text, ignoring case, in list order, at most
        /// maxresults of them.
        /// </summary>
        public static Response Answer(Request request)
        {
            query query = (query)request.Item;
            if (query.query1 == null)
                throw new ArgumentException("autocsvc: the query has no text");

            List<string> results = new List<string>();
            foreach (string security in _securities)
            {
                if (results.Count < query.maxresults && security.StartsWith(query.query1, StringComparison.OrdinalIgnoreCase))
                    results.Add(security);
            }
            return new Response { results = results.ToArray() };
        }
    }
}
