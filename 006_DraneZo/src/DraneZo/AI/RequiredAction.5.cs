/*
 * Maps a required-action JSON object for System.Text.Json. The "type" string and the
 * "submit_tool_outputs" payload bind to the two properties through JsonPropertyName. Both
 * properties are plain holders with no checks.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class RequiredAction
    {
        private string _requiredActionType;

        private SubmitToolOutputs _submitToolOutputs;

        [JsonPropertyName("type")]
        public string RequiredActionType
        {
            get
            {
                return _requiredActionType;
            }
            set
            {
                _requiredActionType = value;
            }
        }

        [JsonPropertyName("submit_tool_outputs")]
        public SubmitToolOutputs SubmitToolOutputs
        {
            get
            {
                return _submitToolOutputs;
            }
            set
            {
                _submitToolOutputs = value;
            }
        }
    }
}
