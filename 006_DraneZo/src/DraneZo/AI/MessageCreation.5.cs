using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Holds the id returned for a newly created message.
    /// </summary>
    public class MessageCreation
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the message id
        /// </summary>
        [JsonPropertyName("message_id")]
        public string MessageId { get; set; }

        #endregion Public Properties
    }
}
