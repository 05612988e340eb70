/*
 * Adds sampling, token-limit, instruction and document options to the copilot options base; two
 * getters fill in values lazily on read.
 */
namespace DraneZo.AI
{
    public abstract class OpenAIAssistantCopilotOptionsBase : OpenAICopilotOptionsBase
    {
        public double? Temperature { get; set; }

        public double? TopP { get; set; }

        public int? MaxPromptTokens { get; set; }

        public int? MaxCompletionTokens { get; set; }

        /// <summary>
        /// A null or empty stored value reads back as AssistantDefaults.SystemInstructions, so
        /// assigning "" restores the default.
        /// </summary>
        public string? SystemInstructions { get => string.IsNullOrEmpty(systemInstructions) ? AssistantDefaults.SystemInstructions : systemInstructions; set => systemInstructions = value; }


        /// <summary>
        /// The getter never returns null: when the field is null, initially or after null is
        /// assigned, the next read stores a new empty collection.
        /// </summary>
        public DocumentCollection DocumentCollection { get { if (this.documentCollection == null) this.documentCollection = new DocumentCollection(); return documentCollection; } set => documentCollection = value; }

        private DocumentCollection documentCollection;

        private string? systemInstructions;
    }
}
