/*
 * Holds a response format that is either a plain string or an object carrying a "type" key.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
    {
        private string stringValue = null;
        private ObjectType objectValue = null;

        public string StringValue
        {
            get => stringValue;
            set => stringValue = value;
        }
        public ObjectType ObjectValue
        {
            get => objectValue;
            set => objectValue = value;
        }
        /// <summary>
        /// Each flag checks only its own field, so both can be false when nothing is set, or both
        /// true when both are set.
        /// </summary>
        public bool IsStringValue => StringValue != null;
        public bool IsObjectValue => ObjectValue != null;

        public class ObjectType
        {
            private string responseType;

            [JsonPropertyName("type")]
            public string ResponseType { get => responseType; set => responseType = value; }
        }
    }
}
