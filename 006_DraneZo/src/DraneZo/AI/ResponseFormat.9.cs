using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents the response format configuration of the assistant.
/// </summary>
public class ResponseFormat: IStringOrObject<ResponseFormat.ObjectType>
{
    /// <summary>
    /// Represents the string value.
    /// </summary>
    public string StringValue { get; set; }

    /// <summary>
    /// Represents the object value.
    /// </summary>
    public ObjectType ObjectValue { get; set; }

    /// <summary>
    /// Gets a value indicating whether the string value is set.
    /// </summary>
    public bool IsStringValue => StringValue != null;

    /// <summary>
    /// Gets a value indicating whether the object value is set.
    /// </summary>
    public bool IsObjectValue => ObjectValue != null;

    /// <summary>
    /// Represents the object form of the response format.
    /// </summary>
    public class ObjectType
    {
        /// <summary>
        /// Gets or sets the type of the response format.
        /// </summary>
        [JsonPropertyName("type")]
        public string ResponseType { get; set; }
    }
}
