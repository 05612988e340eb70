namespace DraneZo.AI
{
    /// <summary>
    /// Base class for Llama AI built-in copilot options.
    /// </summary>
    public abstract class LlamaCopilotOptionsBase
    {
        private string model;
        private DocumentCollection documentCollection;
        private double? temperature;
        private double? topP;
        private int? maxCompletionTokens;
        private string systemInstructions;

        /// <summary>
        /// Gets or sets the model identifier to use for text generation.
        /// </summary>
        /// <value>The model identifier. For example <see cref="LlamaModels.Llama13BChat"/>. The default value is <see cref="LlamaModels.Llama13BChat"/>.</value>
        public virtual string Model
        {
            // Null and empty both fall back to the default model, so assigning either one resets
            // Model instead of sending a blank model identifier.
            get => string.IsNullOrEmpty(model) ? LlamaModels.Llama13BChat : model;
            set => model = value;
        }

        /// <summary>
        /// Gets or sets the temperature controls the diversity, potential "creativity" of text completions.
        /// </summary>
        /// <value>The temperature for response variation. The default value is a null (default service value).</value>
        public double? Temperature
        {
            get => temperature;
            set => temperature = value;
        }

        /// <summary>
        /// Gets or sets the TopP argument, a.k.a nucleus sampling, controls the selection of next tokens by their cumulative probability.
        /// </summary>
        /// <value>The TopP argument. The default value is a null (default service value).</value>
        public double? TopP
        {
            get => topP;
            set => topP = value;
        }

        /// <summary>
        /// Gets or sets the maximum number of completion tokens that the service can generate for the chosen prompt.
        /// </summary>
        /// <value>The maximum completion tokens. The default value is a null (default service value).</value>
        public int? MaxCompletionTokens
        {
            get => maxCompletionTokens;
            set => maxCompletionTokens = value;
        }

        /// <summary>
        /// Gets or sets the system instructions or guidance for the AI to follow.
        /// </summary>
        /// <value>The scope and focus of AI responses.</value>
        public string SystemInstructions
        {
            get => systemInstructions;
            set => systemInstructions = value;
        }

        public DocumentCollection DocumentCollection
        {
            get
            {
                // Because of lazy creation this getter never returns null. Assigning null only
                // drops the current collection, and the next read starts a new empty one.
                if (documentCollection == null)
                {
                    documentCollection = new DocumentCollection();
                }

                return documentCollection;
            }
            // Replacing the collection discards every document that was added to the previous one.
            set => documentCollection = value;
        }
    }
}
