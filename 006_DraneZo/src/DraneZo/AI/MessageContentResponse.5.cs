using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Response-side part, where text comes back as a TextResponse object under the same "text"
    /// name.
    /// </summary>
    public class MessageContentResponse : MessageContentBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the text contents
        /// </summary>
        [JsonPropertyName("text")]
        public TextResponse Text { get; set; }

        #endregion Public Properties
    }
}
