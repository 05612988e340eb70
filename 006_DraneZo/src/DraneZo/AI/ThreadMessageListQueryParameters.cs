using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Net;

namespace DraneZo.AI
{
    /// <summary>
    /// represent parameters for thread message list query.
    /// </summary>
    public class ThreadMessageListQueryParameters : BaseListQueryParameters, IQueryParameters
    {
        private string runId;

        /// <summary>
        /// Gets or sets the filter by run id.
        /// </summary>
        [JsonPropertyName("run_id")]
        public string RunId
        {
            get
            {
                return runId;
            }
            set
            {
                runId = value;
            }
        }

        /// <summary>
        /// Get query parameters.
        /// </summary>
        /// <returns>Query parameter string.</returns>
        public string GetQueryParameters()
        {
            List<string> parameters = new List<string>();

            // Only null skips the filter. An empty RunId still adds the parameter with an empty
            // value.
            if (RunId != null)
            {
                // The id is encoded so characters such as & or = cannot split the query string.
                parameters.Add(string.Format(StringTable2.eqpa(734273917), WebUtility.UrlEncode(RunId)));
            }

            return BuildQueryString(parameters);
        }
    }
}
