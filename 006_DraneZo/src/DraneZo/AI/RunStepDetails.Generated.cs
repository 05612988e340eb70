/*
 * Holds the details of one run step for JSON reading and writing: a step type string, a
 * message-creation object and a list of tool calls, each a plain get/set over its own private
 * field.
 */
namespace DraneZo.AI
{
    public class RunStepDetails
    {
        private string runStepType;
        private MessageCreation messageCreation;
        private global::System.Collections.Generic.List<ToolCall> toolCalls;
        /// <summary>
        /// Unlike the other two properties, this one has no JsonPropertyName, so its JSON name
        /// follows the serializer's naming settings.
        /// </summary>
        public string RunStepType
        {
            get
            {
                return this.runStepType;
            }
            set
            {
                this.runStepType = value;
            }
        }
        [global::System.Text.Json.Serialization.JsonPropertyName("message_creation")]
        public MessageCreation MessageCreation
        {
            get
            {
                return this.messageCreation;
            }
            set
            {
                this.messageCreation = value;
            }
        }
        [global::System.Text.Json.Serialization.JsonPropertyName("tool_calls")]
        public global::System.Collections.Generic.List<ToolCall> ToolCalls
        {
            get
            {
                return this.toolCalls;
            }
            set
            {
                this.toolCalls = value;
            }
        }
    }
}
