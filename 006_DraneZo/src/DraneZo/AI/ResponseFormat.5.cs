/*
 * Carries a response format that arrives either as a bare string or as an object with a "type"
 * field, implementing IStringOrObject over the nested ObjectType. The two values are stored
 * independently.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
    {
        public class ObjectType
        {
            private string _responseType;

            [JsonPropertyName("type")]
            public string ResponseType
            {
                get
                {
                    return _responseType;
                }
                set
                {
                    _responseType = value;
                }
            }
        }

        private string _stringValue;

        private ObjectType _objectValue;

        public string StringValue
        {
            get
            {
                return _stringValue;
            }
            set
            {
                _stringValue = value;
            }
        }

        public ObjectType ObjectValue
        {
            get
            {
                return _objectValue;
            }
            set
            {
                _objectValue = value;
            }
        }

        /// <summary>
        /// Both flags are plain null checks, and setting one value does not clear the other, so
        /// each flag is computed separately from its own field.
        /// </summary>
        public bool IsStringValue => StringValue != null;

        public bool IsObjectValue => ObjectValue != null;
    }
}
