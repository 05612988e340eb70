using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Specifies the format that the assistant uses for generating responses.
/// </summary>
public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
{
    /// <summary>
    /// Gets or sets the StringValue.
    /// </summary>
    public string StringValue { get; set; }

    /// <summary>
    /// Gets or sets the ObjectValue.
    /// </summary>
    public ObjectType ObjectValue { get; set; }

    /// <summary>
    /// Gets a value indicating whether IsStringValue.
    /// </summary>
    public bool IsStringValue => StringValue != null;

    /// <summary>
    /// Gets a value indicating whether IsObjectValue.
    /// </summary>
    public bool IsObjectValue => ObjectValue != null;


    /// <summary>
    /// Represents a response format type.
    /// </summary>
    public class ObjectType
    {
        /// <summary>
        /// Must be one of text or json_object.
        /// </summary>
        [JsonPropertyName("type")]
        public string ResponseType { get; set; }
    }
}
