using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents an instance for holding different type values.
    /// </summary>
    public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
    {
        /// <summary>
        /// Represents an instance for holding different type objects.
        /// </summary>
        public class ObjectType
        {
            /// <summary>
            /// Gets or sets the type of the association.
            /// </summary>
            [JsonPropertyName("type")]
            public string ResponseType { get; set; }
        }

        /// <summary>
        /// Gets or sets the string value of the response format.
        /// </summary>
        public string StringValue { get; set; }

        /// <summary>
        /// Gets or sets the object type value of the response format.
        /// </summary>
        public ObjectType ObjectValue { get; set; }

        /// <summary>
        /// Gets a value indicating whether the message contains a string value of the response format.
        /// </summary>
        public bool IsStringValue
        {
            // Null means no string value. An empty string still counts as a string value.
            get => StringValue != null;
        }

        /// <summary>
        /// Gets a value indicating whether the response contains an object value of the response format.
        /// </summary>
        public bool IsObjectValue
        {
            // Both values can be set at once, making both flags true, and neither set makes both
            // false.
            get => ObjectValue != null;
        }
    }
}
