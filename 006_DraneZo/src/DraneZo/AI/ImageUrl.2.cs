using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents an image URL and detail settings.
    /// </summary>
    public class ImageUrl
    {
        /// <summary>
        /// Same wire shape as ImageFile but with url in place of file_id. The detail value is
        /// passed through unchecked.
        /// </summary>
        private string _url;
        private string _detail;

        /// <summary>
        /// Gets or sets the URL of the image.
        /// </summary>
        [JsonPropertyName("url")]
        public string Url { get { return _url; } set { _url = value; } }

        /// <summary>
        /// Gets or sets the detail level for the image.
        /// </summary>
        [JsonPropertyName("detail")]
        public string Detail { get { return _detail; } set { _detail = value; } }
    }
}
