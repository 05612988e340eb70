using System;
using System.Net;
using System.Net.Http;

namespace RightFaxDotNet
{
    // Trace output of the connector: one line per call, written to System.Diagnostics.Trace.
    public static class Trace
    {
        public enum TraceIds
        {
            General,
            General_40,
            Trace,
            Trace_Always
        }

        public static void WriteStr(TraceIds id, string format, params object[] args)
        {
            System.Diagnostics.Trace.WriteLine(string.Format(format, args), id.ToString());
        }

        public static void WriteRequestDump(string method, string url, string content)
        {
            WriteStr(TraceIds.Trace, "Request {0} {1}{2}{3}", method, url, Environment.NewLine, content ?? string.Empty);
        }

        public static void WriteResponseDump(HttpResponseMessage response, string content)
        {
            WriteResponseDump(content, true, response.StatusCode);
        }

        public static void WriteResponseDump(string content, bool isJson, HttpStatusCode statusCode)
        {
            WriteStr(TraceIds.Trace, "Response {0} ({1}){2}{3}", (int)statusCode, isJson ? "json" : "text", Environment.NewLine, content ?? string.Empty);
        }
    }
}
