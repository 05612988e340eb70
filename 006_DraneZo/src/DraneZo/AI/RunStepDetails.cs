/*
 * Carries the details of one run step: a message-creation record and a list of tool calls, each
 * bound from its snake_case JSON key. RunStepType has no JsonPropertyName, so the serializer
 * matches it only by its own property name under whatever options are in use.
 */
using System.Collections.Generic;

namespace DraneZo.AI
{
    public class RunStepDetails
    {
        private string _runStepType;
        private MessageCreation _messageCreation;
        private List<ToolCall> _toolCalls;

        public string RunStepType
        {
            get
            {
                return _runStepType;
            }
            set
            {
                _runStepType = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("message_creation")]
        public MessageCreation MessageCreation
        {
            get
            {
                return _messageCreation;
            }
            set
            {
                _messageCreation = value;
            }
        }

        [System.Text.Json.Serialization.JsonPropertyName("tool_calls")]
        public List<ToolCall> ToolCalls
        {
            get
            {
                return _toolCalls;
            }
            set
            {
                _toolCalls = value;
            }
        }
    }
}
