/*
 * Builds request URLs from resource format strings and the client's base URL, and sends them
 * through the API client. It covers page lookups, searches, and storing and loading report entries
 * by id.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion
{
    internal sealed class ResourceLinkBuilder
    {
        private readonly ApiClient apiClient;
        private readonly string baseUrl;

        public ResourceLinkBuilder(ApiClient a)
        {
            apiClient = a;
            baseUrl = a.GetSettings().GetBaseUrl();
        }

        public ConversionState2 GetPageUrl(long a)
        {
            // The format receives the base URL as argument 0 and the id as argument 1.
            return apiClient.GetApp(string.Format(ResourceStrings.GetString(1061116627), baseUrl, a));
        }

        /// <summary>
        /// When e is at least 33 characters long, its first part replaces a. The untrimmed e is
        /// still passed as its own argument, and null c or d format as empty text.
        /// </summary>
        public ItemList GetSearchUrl(string a, List<string> b, int? c, int? d, string e, string f)
        {
            string joined = JoinItems(b);
            a = TrimSuffix(e) ?? a;
            return apiClient.GetList(string.Format(ResourceStrings.GetString(1061116616), baseUrl, a, joined, c, d, e, f));
        }

        /// <summary>
        /// Concatenates the items with no separator. A null list gives an empty string.
        /// </summary>
        private string JoinItems(List<string> a)
        {
            string text = string.Empty;
            a?.ForEach(n =>
            {
                text += n;
            });
            return text;
        }

        /// <summary>
        /// Drops the last 32 characters: a 40-character value gives its first 8. Null, empty or
        /// values of 32 characters or fewer return null, so the caller keeps its own value.
        /// </summary>
        private string TrimSuffix(string a)
        {
            if (String.IsNullOrEmpty(a))
            {
                return null;
            }
            int length = a.Length - 32;
            if(length <= 0)
            {
                return null;
            }
            return a.Substring(0, length);
        }
        /// <summary>
        /// Store and Load use the same format string, so a POST and a later GET for one id address
        /// the same URL.
        /// </summary>
        public void Store(long a, ReportEntryList b)
        {
            apiClient.PostRequest(string.Format(ResourceStrings.GetString(1061116765), baseUrl, a), b);
        }

        public ReportEntryList Load(long a)
        {
            return apiClient.GetItems(string.Format(ResourceStrings.GetString(1061116765), baseUrl, a));
        }
    }
}
