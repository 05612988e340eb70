using System.Net.Http;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the base options for OpenAI Assistant Copilot.
    /// </summary>
    public abstract class OpenAIAssistantCopilotOptionsBase: OpenAICopilotOptionsBase
    {
        /// <summary>
        /// Gets or sets the sampling temperature. Higher values mean the model will take more risks; lower values mean more focused and deterministic output.
        /// </summary>
        public double? Temperature { get; set; } = null;

        /// <summary>
        /// Gets or sets an alternative to sampling with temperature, where the model considers the results of the tokens with top_p probability mass.
        /// </summary>
        public double? TopP { get; set; } = null;

        /// <summary>
        /// Gets or sets the maximum number of tokens that can be generated in the completion.
        /// </summary>
        public int? MaxCompletionTokens { get; set; } = null;

        /// <summary>
        /// Gets or sets the system instructions for the assistant.
        /// </summary>
        public string SystemInstructions
        {
            get
            {
                // Null and an empty string both count as unset, so reading never yields an empty
                // instruction. It falls back to the default instead.
                if (string.IsNullOrEmpty(_systemInstructions))
                {
                    return AIConstant.DefaultSystemInstructions;
                }
                return _systemInstructions;
            }
            set
            {
                // The raw value is kept and the fallback is applied on read. Assigning null or ""
                // later restores the default.
                _systemInstructions = value;
            }
        }

        /// <summary>
        /// Gets or sets the documents to be uploaded for processing.
        /// </summary>
        public DocumentCollection DocumentCollection
        {
            get
            {
                // The collection is created on first read, so callers can add documents without
                // assigning one. Assigning null makes the next read start a fresh, empty
                // collection.
                if (_documentCollection == null)
                {
                    _documentCollection = new DocumentCollection();
                }
                return _documentCollection;
            }
            set
            {
                _documentCollection = value;
            }
        }

        private DocumentCollection _documentCollection;
        private string _systemInstructions;
    }
}
