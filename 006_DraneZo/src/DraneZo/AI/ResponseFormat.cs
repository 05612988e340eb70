using System;
using System.Text.Json.Serialization;

namespace DraneZo.AI;
/// <summary>
/// Represents format of model response.
/// Can be a string or an object.
/// </summary>
public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
{
    /// <summary>
    /// Holds either a plain string or an object form; the two flags below report which one is set,
    /// and if both are set both flags are true.
    /// </summary>
    private string? _stringValue;
    private ObjectType? _objectValue;

    /// <inheritdoc/>
    public string? StringValue { get => _stringValue; set => _stringValue = value; }

    /// <inheritdoc/>
    public ObjectType? ObjectValue { get => _objectValue; set => _objectValue = value; }

    /// <inheritdoc/>
    public bool IsStringValue => StringValue is not null;

    /// <inheritdoc/>
    public bool IsObjectValue => ObjectValue is not null;

    /// <summary>
    /// Represents response type of model response when ObjectType is used.
    /// </summary>
    public class ObjectType
    {
        /// <summary>
        /// Serialized as "type" inside the object form of the response format.
        /// </summary>
        private string? _responseType;

        /// <summary>
        /// Type of response.
        /// E.g. "json_object" or "json_schema".
        /// </summary>
        [JsonPropertyName("type")]
        public string? ResponseType { get => _responseType; set => _responseType = value; }
    }
}
