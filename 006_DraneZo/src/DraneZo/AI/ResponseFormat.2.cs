/*
 * Holds a response format as either a plain string or an object carrying a type field.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
    {
        public string? StringValue { get; set; }
        public ObjectType? ObjectValue { get; set; }

        public bool IsStringValue => StringValue != null;
        public bool IsObjectValue => ObjectValue != null;

        public class ObjectType
        {
            [JsonPropertyName("type")]
            public string ResponseType { get; set; }
        }
    }
}
