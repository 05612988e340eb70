/*
 * Holds the JSON shape of a run's required action: its type and the tool outputs to submit, mapped
 * to snake_case keys.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class RequiredAction
    {
        private string requiredActionType;
        private SubmitToolOutputs submitToolOutputs;
        [JsonPropertyName("type")]
        public string RequiredActionType
        {
            get => requiredActionType;
            set => requiredActionType = value;
        }
        [JsonPropertyName("submit_tool_outputs")]
        public SubmitToolOutputs SubmitToolOutputs
        {
            get => submitToolOutputs;
            set => submitToolOutputs = value;
        }
    }
}
