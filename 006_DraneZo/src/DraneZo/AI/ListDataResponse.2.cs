using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Generic list response containing data and pagination metadata.
    /// </summary>
    /// <typeparam name="T">Defines the type of objects in the data collection</typeparam>
    public class ListDataResponse<T> : DataResponse<T>
    {
        /// <summary>
        /// HasMore stays false when the reply omits has_more, so a missing field reads as the last
        /// page. The ids are kept as strings exactly as received and are not checked here.
        /// </summary>
        private string _firstId;
        private string _lastId;
        private bool _hasMore;

        /// <summary>
        /// Gets or sets the identifier of the first item in the current page.
        /// </summary>
        [JsonPropertyName("first_id")]
        public string FirstId { get { return _firstId; } set { _firstId = value; } }

        /// <summary>
        /// Gets or sets the identifier of the last item in the current page.
        /// </summary>
        [JsonPropertyName("last_id")]
        public string LastId { get { return _lastId; } set { _lastId = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether more data is available.
        /// </summary>
        [JsonPropertyName("has_more")]
        public bool HasMore { get { return _hasMore; } set { _hasMore = value; } }
    }
}
