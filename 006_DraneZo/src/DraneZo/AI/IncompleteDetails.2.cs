using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents details about why a conversation was marked as incomplete.
    /// </summary>
    public class IncompleteDetails
    {
        /// <summary>
        /// Null when the service sends no reason. Nothing here restricts the values it may hold.
        /// </summary>
        private string _reason;

        /// <summary>
        /// Gets or sets the reason why the conversation was marked as incomplete.
        /// </summary>
        [JsonPropertyName("reason")]
        public string Reason { get { return _reason; } set { _reason = value; } }
    }
}
