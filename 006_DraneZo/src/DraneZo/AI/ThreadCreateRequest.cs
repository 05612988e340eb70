using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Object that contains request parameters for thread creation.
    /// </summary>
    public class ThreadCreateRequest
    {
        /// <summary>
        /// RunThreadCreateRequest.Thread holds this object, so these messages are sent nested under
        /// the thread key.
        /// </summary>
        private List<ThreadMessageCreateRequest> messages;

        /// <summary>
        /// None of the three fields is required here. Each is stored by reference and stays null
        /// until set.
        /// </summary>
        private ToolResources toolResources;

        private Dictionary<string, string> metadata;

        /// <summary>
        /// Gets or sets list of messages to start the thread with.
        /// </summary>
        [JsonPropertyName("messages")]
        public List<ThreadMessageCreateRequest> Messages
        {
            get
            {
                return messages;
            }
            set
            {
                messages = value;
            }
        }

        /// <summary>
        /// Gets or sets the tool resources for tools.
        /// </summary>
        [JsonPropertyName("tool_resources")]
        public ToolResources ToolResources
        {
            get
            {
                return toolResources;
            }
            set
            {
                toolResources = value;
            }
        }

        /// <summary>
        /// Gets or sets requested metadata for thread.
        /// </summary>
        [JsonPropertyName("metadata")]
        public Dictionary<string, string> Metadata
        {
            get
            {
                return metadata;
            }
            set
            {
                metadata = value;
            }
        }
    }
}
