/*
 * Maps a run's required action from JSON, binding the "type" and "submit_tool_outputs" properties
 * through System.Text.Json attributes.
 */
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class RequiredAction
    {
        private string requiredActionType;
        private SubmitToolOutputs submitToolOutputs;

        [JsonPropertyName("type")]
        public string RequiredActionType { get
            {
                return requiredActionType;
            } set
            {
                requiredActionType = value;
            } }

        /// <summary>
        /// Left null when the JSON has no "submit_tool_outputs" property, so readers should check
        /// it before use.
        /// </summary>
        [JsonPropertyName("submit_tool_outputs")]
        public SubmitToolOutputs SubmitToolOutputs { get 
            {
                return submitToolOutputs;
            } set 
            { 
                submitToolOutputs = value; 
            } }
    }
}
