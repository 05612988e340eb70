using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents the response format for a request, which can either be a string or an object.
/// </summary>
public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
{
    /// <summary>
    /// Gets or sets the string value of the response format.
    /// </summary>
    public string StringValue { get; set; }

    /// <summary>
    /// Gets or sets the object value of the response format.
    /// </summary>
    public ObjectType ObjectValue { get; set; }

    /// <summary>
    /// Indicates whether the response format is a string.
    /// </summary>
    public bool IsStringValue => StringValue != null;

    /// <summary>
    /// Indicates whether the response format is an object.
    /// </summary>
    public bool IsObjectValue => ObjectValue != null;

    /// <summary>
    /// Represents the object type of the response format (e.g., "text").
    /// </summary>
    public class ObjectType
    {
        /// <summary>
        /// Gets or sets the type of the response (e.g., text).
        /// </summary>
        [JsonPropertyName("type")]
        public string ResponseType { get; set; }
    }
}
