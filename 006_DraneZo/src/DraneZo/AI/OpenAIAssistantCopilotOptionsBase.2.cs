namespace DraneZo.AI
{
    /// <summary>
    /// Represents configuration options for the OpenAI Copilot.
    /// </summary>
    public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
    {
        /// <summary>
        /// Created on first read of DocumentCollection, so the getter never returns null; assigning
        /// null yields a new empty collection on the next read.
        /// </summary>
        private DocumentCollection _documents;

        /// <summary>
        /// When null or empty, the getter returns oms.dzrh instead, so assigning an empty string
        /// cannot clear the instructions.
        /// </summary>
        private string _systemInstructions;

        /// <summary>
        /// Gets or sets the temperature for the model (if supported).
        /// </summary>
        public double? Temperature { get; set; }

        /// <summary>
        /// Gets or sets the TopP value for the model (if supported).
        /// </summary>
        public double? TopP { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of tokens in the chat response (if supported).
        /// </summary>
        public int? MaxCompletionTokens { get; set; }

        /// <summary>
        /// Gets or sets the system instructions used.
        /// </summary>
        public string SystemInstructions { get => !string.IsNullOrEmpty(_systemInstructions) ? _systemInstructions : oms.dzrh; set => _systemInstructions = value; }

        /// <summary>
        /// Gets or sets the system documents.
        /// </summary>
        public DocumentCollection DocumentCollection { get { if (_documents == null) _documents = new DocumentCollection(); return _documents; } set { _documents = value; } }
    }
}
