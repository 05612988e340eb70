using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents the response format which can be either a string or an object according to the OpenAI API.
/// </summary>
public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
{
    /// <summary>
    /// Nothing keeps these two exclusive. Both flags can be true at once, and both are false when
    /// neither is set.
    /// </summary>
    private string? stringValue;
    private ObjectType? objectValue;

    /// <summary>
    /// Gets or sets the string value of the response format.
    /// </summary>
    public string? StringValue { get => stringValue; set => stringValue = value; }

    /// <summary>
    /// Gets or sets the object value of the response format.
    /// </summary>
    public ObjectType? ObjectValue { get => objectValue; set => objectValue = value; }

    /// <summary>
    /// Gets a value indicating whether the response format is a string value.
    /// </summary>
    public bool IsStringValue => StringValue is not null;

    /// <summary>
    /// Gets a value indicating whether the response format is an object value.
    /// </summary>
    public bool IsObjectValue => ObjectValue is not null;

    /// <summary>
    /// Represents the type of the response format object.
    /// </summary>
    public class ObjectType
    {
        /// <summary>
        /// Serialized as "type". Any string is accepted.
        /// </summary>
        private string? responseType;

        /// <summary>
        /// Gets or sets the response type of the object.
        /// </summary>
        [JsonPropertyName("type")]
        public string? ResponseType { get => responseType; set => responseType = value; }
    }
}
