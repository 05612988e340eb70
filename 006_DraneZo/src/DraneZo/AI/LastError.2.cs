using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the last error that occurred during processing.
    /// </summary>
    public class LastError
    {
        /// <summary>
        /// Both fields come straight from the service reply. Code is kept as a string, so compare
        /// it as text, not as a number.
        /// </summary>
        private string _code;
        private string _message;

        /// <summary>
        /// Gets or sets the error code that occurred.
        /// </summary>
        [JsonPropertyName("code")]
        public string Code { get { return _code; } set { _code = value; } }

        /// <summary>
        /// Gets or sets the error message that occurred.
        /// </summary>
        [JsonPropertyName("message")]
        public string Message { get { return _message; } set { _message = value; } }
    }
}
