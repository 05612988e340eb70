/*
 * Holds a response format in either of two shapes, a plain string or an object with a "type"
 * field, as the IStringOrObject contract describes. IsStringValue and IsObjectValue each only
 * check their own value for null, so callers pick a shape by testing them.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class ResponseFormat : IStringOrObject<ResponseFormat.ObjectType>
    {
        private string stringValue;
        private ResponseFormat.ObjectType objectValue;

        public string StringValue { get
            {
                return stringValue;
            } set
            {
                stringValue = value;
            } }

        public ResponseFormat.ObjectType ObjectValue { get
            {
                return objectValue;
            } set 
            { 
                objectValue = value; 
            } }

        public bool IsStringValue 
        {
            get 
            { 
                return StringValue != null; 
            }
        }

        public bool IsObjectValue
        {
            get
            {
                return ObjectValue != null;
            }
        }

        /// <summary>
        /// The object shape of the format, serialized as a JSON object whose single property is
        /// "type".
        /// </summary>
        public class ObjectType
        {
            private string responseType;

            [JsonPropertyName("type")]
            public string ResponseType
            {
                get
                {
                    return responseType;
                }
                set
                {
                    responseType = value;
                }
            }
        }

    }
}
