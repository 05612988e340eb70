namespace DraneZo.AI
{
    /// <summary>
    /// Options for configuring a OpenAI assistant-based copilot.
    /// </summary>
    public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
    {
        private DocumentCollection documentCollection;
        private string? systemInstructions;

        /// <summary>
        /// Gets or sets the temperature used for controlling randomness in the model's output.
        /// </summary>
        public double? Temperature { get; set; } = null;

        /// <summary>
        /// Gets or sets the Top P value for nucleus sampling.
        /// </summary>
        public double? TopP { get; set; } = null;

        /// <summary>
        /// Gets or sets the maximum number of tokens allowed in the model's response.
        /// </summary>
        public int? MaxCompletionTokens { get; set; } = null;

        /// <summary>
        /// Gets or sets the system-level instructions for the assistant.
        /// Defaults to a predefined instruction if not specified.
        /// </summary>
        public string? SystemInstructions
        {
            // Null and the empty string both fall back to Defaults.ejvw, so assigning "" restores
            // the default and the getter never returns an empty value.
            get { return string.IsNullOrEmpty(systemInstructions) ? Defaults.ejvw : systemInstructions; }
            set { systemInstructions = value; }
        }

        /// <summary>
        /// Gets or sets the document collection associated with the assistant.
        /// </summary>
        public DocumentCollection DocumentCollection
        {
            get
            {
                // Created on first read and kept, so additions made through the getter persist;
                // assigning null is allowed and the next read creates a fresh empty collection.
                if (documentCollection == null)
                    documentCollection = new DocumentCollection();
                return documentCollection;
            }
            set { documentCollection = value; }
        }
    }
}
