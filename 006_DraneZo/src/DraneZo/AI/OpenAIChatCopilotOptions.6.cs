using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Options for configuring the OpenAI chat copilot.
    /// </summary>
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        /// <summary>
        /// This holds the raw assigned name; AssistantName substitutes the default when it is null
        /// or empty.
        /// </summary>
        private string defaultAssistantName;
        /// <summary>
        /// This holds the raw assigned day count; VectorStoreExpireDays treats zero as unset.
        /// </summary>
        private int defaultVectorStoreExpireDays;

        /// <summary>
        /// Internal flag indicating whether the options were initialized.
        /// </summary>
        private bool initialized;

        private OpenAIChatCopilotOptions()
        {
            // The constructor is private, so instances come only from the Create overloads, and
            // every one starts with the initialized flag set to true.
            SetInitialized(true);
        }

        /// <summary>
        /// Gets or sets the assistant name used for the chat copilot. Default: "Copilot";
        /// </summary>
        public string AssistantName
        {
            // Null and empty both read back as "Copilot". The field keeps the raw value, so the
            // default is applied on every read rather than stored.
            get => string.IsNullOrEmpty(defaultAssistantName) ? "Copilot" : defaultAssistantName;
            set => defaultAssistantName = value;
        }

        /// <summary>
        /// Gets or sets the number of days to keep the vector store before expiring. Default: 1 day.
        /// </summary>
        public int VectorStoreExpireDays
        {
            // Only zero maps to the one-day default. Any other value, including a negative one, is
            // returned unchanged. For example, setting 0 reads back 1, and setting 7 reads back 7.
            get => defaultVectorStoreExpireDays == 0 ? 1 : defaultVectorStoreExpireDays;
            set => defaultVectorStoreExpireDays = value;
        }

        /// <summary>
        /// Gets or sets the truncation strategy used by the chat copilot. Default: null (no truncation strategy)
        /// </summary>
        public TruncationStrategy TruncationStrategy { get; set; } = null;


        ///<inheritdoc/>
        public new OpenAIChatCopilotOptions GetOptions() => this;

        /// <summary>
        /// Whether to restore the context in new objects from a backup. Default is false.
        /// </summary>
        public bool RestoreContextFromBackup { get; set; } = false;

        /// <summary>
        /// Path to the JSON file that backs up the objects' context.
        /// </summary>
        public string ContextBackupJsonPath { get; set; } = null;

        /// <summary>
        /// Internal getter for the initialized flag.
        /// </summary>
        internal bool GetInitialized() => initialized;

        /// <summary>
        /// Internal setter for the initialized flag.
        /// </summary>
        internal void SetInitialized(bool value) => initialized = value;

        /// <summary>
        /// Gets or sets the maximum number of prompt tokens allowed in a run or conversation.
        /// Overrides <see cref="OpenAIAssistantCopilotOptionsBase.MaxPromptTokens"/>
        /// </summary>
        public new int? MaxPromptTokens { get; set; } = null;

        /// <summary>
        /// Creates a new instance of <see cref="OpenAIChatCopilotOptions"/>.
        /// </summary>
        /// <returns>A new instance of <see cref="OpenAIChatCopilotOptions"/>.</returns>
        public static OpenAIChatCopilotOptions Create() => new OpenAIChatCopilotOptions();

        /// <summary>
        /// Creates a new instance of <see cref="OpenAIChatCopilotOptions"/> using a configuration action.
        /// </summary>
        /// <param name="config">A delegate to configure the options with a fluent API.</param>
        /// <returns>A new instance of <see cref="OpenAIChatCopilotOptions"/> configured via the delegate.</returns>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            var options = new OpenAIChatCopilotOptions();
            // The delegate runs after the constructor has already marked the instance initialized,
            // so the flag is set even if configuration sets nothing. A null delegate throws
            // NullReferenceException before anything is returned.
            config(options);
            return options;
        }

        /// <summary>
        /// Sets the assistant model name for the chat copilot.
        /// </summary>
        /// <param name="model">The model name.</param>
        /// <returns>The same instance with the model set.</returns>
        public OpenAIChatCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        /// <summary>
        /// Sets the temperature for the chat copilot.
        /// </summary>
        /// <param name="temperature">Temperature value. Higher values make the output more random.</param>
        /// <returns>The same instance with the temperature set.</returns>
        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Sets the top_p value for the chat copilot.
        /// </summary>
        /// <param name="topP">Top-p nucleus sampling. Lower values make the output more focused.</param>
        /// <returns>The same instance with the top_p set.</returns>
        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of prompt tokens for a conversation.
        /// </summary>
        /// <param name="maxPromptTokens">Maximum number of prompt tokens to use.</param>
        /// <returns>The same instance with MaxPromptTokens set.</returns>
        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            // This assigns the MaxPromptTokens declared with 'new' in this class, not the base
            // property. Code reading the value through a base-typed reference sees the base value,
            // which this setter leaves unchanged.
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of completion tokens for a conversation.
        /// </summary>
        /// <param name="maxCompletionTokens">Maximum number of completion tokens to generate.</param>
        /// <returns>The same instance with MaxCompletionTokens set.</returns>
        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            // MaxCompletionTokens is not redeclared here, so unlike MaxPromptTokens this writes
            // the inherited property directly.
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Sets the system instructions that define the behavior of the chat copilot.
        /// </summary>
        /// <param name="instructions">System instructions that guide the assistant's behavior.</param>
        /// <returns>The same instance with instructions set.</returns>
        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Sets a document collection instance.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This replaces the collection rather than merging into it. Call it before any
            // WithDocument or list-based WithDocuments call, or the earlier additions are lost.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Adds a <see cref="TextDocument"/> to the document collection.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // This adds to whatever collection is currently assigned, so DocumentCollection must
            // be non-null here. Calling WithDocuments(DocumentCollection) afterwards replaces the
            // whole collection and drops documents added through this method.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Adds a list of <see cref="TextDocument"/> instances.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Adds a <see cref="PdfDocument"/> instance.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Adds a list of <see cref="PdfDocument"/> instances.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds a file path.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Adds a list of file paths.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Sets the assistant Name for the chat copilot.
        /// </summary>
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            // This goes through the property setter, so passing null or an empty string later
            // reads back as "Copilot".
            AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Sets the truncation strategy for the chat copilot.
        /// </summary>
        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            // A null value leaves the copilot with no truncation strategy, which is also the
            // default.
            TruncationStrategy = truncationStrategy;
            return this;
        }

        /// <summary>
        /// Sets the number of days to keep the vector store before expiring.
        /// </summary>
        /// <param name="days">The number of days.</param>
        /// <returns>The same instance with updated VectorStoreExpireDays.</returns>
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // Passing 0 here reads back as 1 through VectorStoreExpireDays.
            VectorStoreExpireDays = days;
            return this;
        }

        /// <summary>
        /// Sets whether to restore context from a backup when an object is created.
        /// </summary>
        /// <param name="restoreContext">True to restore context from backup; false otherwise.</param>
        /// <returns>The same instance with updated RestoreContextFromBackup.</returns>
        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            RestoreContextFromBackup = restoreContext;
            return this;
        }

        /// <summary>
        /// Sets the path to the JSON file that backs up the objects' context.
        /// </summary>
        /// <param name="filePath">File path to JSON context backup.</param>
        /// <returns>The same instance with updated ContextBackupJsonPath.</returns>
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            // The path is only stored here; nothing in this class checks that it exists or is
            // readable.
            ContextBackupJsonPath = filePath;
            return this;
        }
    }
}
