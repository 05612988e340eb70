using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents a tool choice.
    /// </summary>
    public class ToolChoice : IStringOrObject<ToolChoice.ObjectType>
    {
        private string stringValue;
        /// <summary>
        /// Represents a string value of the tool choice.
        /// </summary>
        public string StringValue { get => stringValue; set => stringValue = value; }

        private ToolChoice.ObjectType objectValue;
        /// <summary>
        /// Represents an object value of the tool choice.
        /// </summary>
        public ToolChoice.ObjectType ObjectValue { get => objectValue; set => objectValue = value; }

        /// <summary>
        /// Indicates whether the string value of the tool choice is used.
        /// </summary>
        public bool IsStringValue => StringValue != null;

        /// <summary>
        /// Indicates whether the object value of the tool choice is used.
        /// </summary>
        public bool IsObjectValue => ObjectValue != null; 

        /// <summary>
        /// Represents the type of the tool choice object.
        /// </summary>
        public class ObjectType
        {
            private string toolType;
            /// <summary>
            /// Specifies the type of tool. In this case, the type is always function.
            /// </summary>
            [JsonPropertyName("type")]
            public string ToolType { get => toolType; set => toolType = value; }

            private DraneZo.AI.CompletionFunction function;
            /// <summary>
            /// The function to call.
            /// </summary>
            [JsonPropertyName("function")]
            public DraneZo.AI.CompletionFunction Function { get => function; set => function = value; }
        }
    }
}
