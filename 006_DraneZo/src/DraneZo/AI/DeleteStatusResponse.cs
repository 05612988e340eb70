namespace DraneZo.AI
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Represents the parsed response body from an OpenAI object delete API request.
    /// </summary>
    public class DeleteStatusResponse : BaseResponse, IEntityId
    {
        /// <summary>
        /// Gets or sets the ID of the entity.
        /// </summary>
        [JsonPropertyName("id")]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the object type.
        /// </summary>
        [JsonPropertyName("object")]
        public string Object { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the entity has been deleted.
        /// </summary>
        [JsonPropertyName("deleted")]
        public bool Deleted { get; set; }
    }
}
