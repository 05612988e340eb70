namespace DraneZo.AI
{
    /// <summary>
    /// Represents base options for an Open AI copilot Id message processing operation
    /// </summary>
    public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
    {
        #region Private Fields

        private string systemInstructions;
        private DocumentCollection documentCollection;
        /// <summary>
        /// Null means no value was chosen; the setters store any value as given.
        /// </summary>
        private double? temperature;
        private double? topP;
        private int? maxCompletionTokens;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets a value between 0 and 2 to control randomness.
        /// Lower values (e.g., 0.1) make the result more focused and deterministic.
        /// Higher values (e.g., 1.0) allow more randomness and creativity.
        /// </summary>
        public double? Temperature { get => temperature; set => temperature = value; }

        /// <summary>
        /// Gets or sets a value between 0 and 1 representing the probability mass of the top tokens to consider.
        /// For example, if TopP = 0.9, only the top 90% probability mass (tokens) will be considered.
        /// </summary>
        public double? TopP { get => topP; set => topP = value; }

        /// <summary>
        /// Gets or sets the maximum number of tokens to generate in the response.
        /// This limits the total output length from the assistant.
        /// </summary>
        public int? MaxCompletionTokens { get => maxCompletionTokens; set => maxCompletionTokens = value; }

        /// <summary>
        /// Gets or sets the <see cref="DocumentCollection"/> to be used.
        /// </summary>
        public DocumentCollection DocumentCollection
        {
            // Created on first read, so callers can add documents without assigning a collection
            // first.
            get
            {
                if (documentCollection == null)
                {
                    documentCollection = new DocumentCollection();
                }

                return documentCollection;
            }

            set
            {
                // Null is accepted here, and the next read replaces it with a new empty
                // collection.
                documentCollection = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom system instructions.
        /// </summary>
        /// <remarks>
        /// If <c>null</c> is returned standard instructions will be used.
        /// </remarks>
        public string SystemInstructions
        {
            // An empty string is reported as null, so both mean the standard instructions are
            // used.
            get => !string.IsNullOrEmpty(systemInstructions) ? systemInstructions : default;
            set => systemInstructions = value;
        }

        #endregion Public Properties
    }
}
