namespace DraneZo.AI
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Represents a JSON response container that holds generic data.
    /// </summary>
    /// <typeparam name="T">The type of the inner data.</typeparam>
    public class DataResponse<T> : BaseResponse
    {
        /// <summary>
        /// Gets or sets the JSON response data.
        /// </summary>
        [JsonPropertyName("data")]
        public T Data { get; set; }
    }
}
