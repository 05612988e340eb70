using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents configuration options for the OpenAI-powered chat copilot.
    /// 
    /// This class provides customization options for an OpenAI-powered chat copilot,
    /// including AI model selection, cognitive parameters (temperature, token limits),
    /// behavioral instructions, document processing settings, and operational preferences.
    /// It inherits additional configuration options from the base copilot options class
    /// and implements the fluent interface pattern for easy configuration chaining.
    /// </summary>
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> class
        /// and marks the default settings as applied.
        /// </summary>
        private OpenAIChatCopilotOptions()
        {
            // Both Create overloads go through this private constructor, so every instance already
            // reports defaults as applied before any configuration callback runs.
            SetDefaultsApplied(true);
        }

        /// <summary>
        /// Gets or sets the name of the assistant.
        /// The assistant name is used in the chat interface and can be customized
        /// to provide a more personalized experience for the user.
        /// If not set, a default name will be used.
        /// </summary>
        public string AssistantName
        {
            get
            {
                // Null and empty are treated alike and both read back as the table string. The
                // stored field keeps the raw value, so setting an empty name later still reads as
                // the fallback.
                return string.IsNullOrEmpty(this._assistantName) ? StringTable2.GetString2(-1500239476) : this._assistantName;
            }
            set
            {
                this._assistantName = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the number of days after which the vector store will expire.
        /// This setting controls how long document embeddings and search indexes remain valid
        /// in the assistant's vector database before requiring regeneration.
        /// If the value is 0, one day is used.
        /// </summary>
        public int VectorStoreExpireDays
        {
            // Only exactly 0 is mapped. For example, 0 reads as 1, 7 reads as 7, and -3 reads as
            // -3, since negative values pass through unchanged. An instance that never had this
            // set reads 1 because the field starts at 0.
            get { return (this._vectorStoreExpireDays == 0) ? 1 : this._vectorStoreExpireDays; }
            set { this._vectorStoreExpireDays = value; }
        }

        /// <summary>
        /// Gets or sets the truncation strategy for handling long conversations.
        /// When conversations exceed token limits, this strategy determines how
        /// the conversation history is truncated to fit within the allowed context window.
        /// </summary>
        public TruncationStrategy TruncationStrategy
        {
            get { return this._truncationStrategy; }
            set { this._truncationStrategy = value; }
        }

        /// <summary>
        /// Returns the current instance of the <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> class.
        /// </summary>
        /// <returns>The current <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions GetOptions()
        {
            // This returns this same object rather than a copy, so changes made through the result
            // affect these options.
            return this;
        }

        /// <summary>
        /// Gets or sets whether to restore context from a backup file.
        /// When enabled, the system will restore the conversation context from a saved backup file,
        /// allowing conversations to be resumed across sessions or restarts.
        /// </summary>
        /// <value>True to enable context restoration from backup; otherwise, false.</value>
        public bool RestoreContextFromBackup
        {
            // This value is independent of ContextBackupJsonPath, and neither accessor checks the
            // other.
            get { return this._restoreContextFromBackup; }
            set { this._restoreContextFromBackup = value; }
        }

        /// <summary>
        /// Gets or sets the path to the context backup JSON file.
        /// This file is used to store and restore conversation context,
        /// including chat history and document references.
        /// </summary>
        /// <value>The file path to the JSON backup file containing conversation context.</value>
        public string ContextBackupJsonPath
        {
            get { return this._contextBackupJsonPath; }
            set { this._contextBackupJsonPath = value; }
        }

        /// <summary>
        /// Gets a value indicating whether the default settings have been applied.
        /// </summary>
        internal bool AreDefaultsApplied() => this._defaultsApplied;

        /// <summary>
        /// Sets a value indicating whether the default settings have been applied.
        /// </summary>
        internal void SetDefaultsApplied(bool val) => _defaultsApplied = val;

        /// <summary>
        /// Gets or sets the maximum number of tokens allowed for the prompt.
        /// </summary>
        public int? MaxPromptTokens
        {
            get { return this._maxPromptTokens; }
            set { this._maxPromptTokens = value; }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> class.
        /// </summary>
        /// <returns>A new instance of the <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> class.</returns>
        public static OpenAIChatCopilotOptions Create() => new OpenAIChatCopilotOptions();

        /// <summary>
        /// Creates a new instance of the <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> class with a custom configuration.
        /// </summary>
        /// <param name="config">A function to configure the copilot options.</param>
        /// <returns>A new instance of the <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> class with the specified configuration.</returns>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            var options = new OpenAIChatCopilotOptions();
            // The callback runs on an instance whose defaults flag is already true. A null
            // callback throws NullReferenceException here, and any exception from the callback
            // propagates, so no instance is returned.
            config(options);
            return options;
        }

        /// <summary>
        /// Sets the model to be used by the copilot.
        /// </summary>
        /// <param name="model">The model to use.</param>
        /// <returns>The current <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithModel(string model)
        {
            this.Model = model;
            return this;
        }

        /// <summary>
        /// Sets the temperature value for the copilot.
        /// </summary>
        /// <param name="temperature">The temperature value.</param>
        /// <returns>The current <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            // Null is stored as given, and no range check is done here.
            this.Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Sets the top-p value for the copilot.
        /// </summary>
        /// <param name="topP">The top-p value.</param>
        /// <returns>The current <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            // Null is stored as given, and no range check is done here.
            this.TopP = topP;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of tokens allowed for the prompt.
        /// </summary>
        /// <param name="maxPromptTokens">The maximum number of tokens.</param>
        /// <returns>The current <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            // Null is stored as given, and no range check is done here. Unlike the completion
            // limit, this value is kept in a field of this class.
            this.MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of tokens allowed for the completion.
        /// </summary>
        /// <param name="maxCompletionTokens">The maximum number of tokens.</param>
        /// <returns>The current <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            // Null is stored as given, and no range check is done here.
            this.MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Sets the system instructions for the copilot.
        /// </summary>
        /// <param name="instructions">The system instructions.</param>
        /// <returns>The current <see cref="DraneZo.AI.OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            this.SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Sets the documents to be used by the copilot.
        /// </summary>
        /// <param name="documentCollection">The document collection containing the documents.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This assigns the whole collection instead of adding to it as the other document
            // methods do. The adders below append to whichever collection is assigned when they
            // are called.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Adds a text document to the document collection.
        /// </summary>
        /// <param name="textDocument">The text document to add.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // This appends to the current collection in place, so calls accumulate in call order.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Adds multiple text documents to the document collection.
        /// </summary>
        /// <param name="textDocuments">The list of text documents to add.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // This appends the whole list after any documents already present and keeps its order.
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Adds a PDF document to the document collection.
        /// </summary>
        /// <param name="pdfDocument">The PDF document to add.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Adds multiple PDF documents to the document collection.
        /// </summary>
        /// <param name="pdfDocuments">The list of PDF documents to add.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds a document path to the document collection.
        /// </summary>
        /// <param name="filePath">The file path of the document to add.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            // The path is stored as given and is not checked for existence here.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Adds multiple document paths to the document collection.
        /// </summary>
        /// <param name="filePaths">The list of file paths of the documents to add.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            // The paths are appended after any existing ones in list order and are not checked
            // here.
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Sets the assistant name.
        /// </summary>
        /// <param name="assistantName">The assistant name to use.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            // Passing null or an empty string makes the AssistantName getter return its fallback
            // text.
            this.AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Sets the truncation strategy.
        /// </summary>
        /// <param name="truncationStrategy">The truncation strategy to use.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            this.TruncationStrategy = truncationStrategy;
            return this;
        }

        /// <summary>
        /// Sets the number of days after which the vector store will expire.
        /// </summary>
        /// <param name="days">The number of days.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // No validation happens here. Passing 0 reads back as 1 through VectorStoreExpireDays,
            // and negative values are kept.
            this.VectorStoreExpireDays = days;
            return this;
        }

        /// <summary>
        /// Sets whether to restore context from a backup file.
        /// </summary>
        /// <param name="restoreContext">True to restore context from backup; otherwise, false.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            // Only the flag is stored here. Nothing in this class requires a backup path to be set
            // when it is true.
            this.RestoreContextFromBackup = restoreContext;
            return this;
        }

        /// <summary>
        /// Sets the path to the context backup JSON file.
        /// </summary>
        /// <param name="filePath">The file path to the JSON backup file containing conversation context.</param>
        /// <returns>The current <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            // The path is stored as given, with no check that the file exists or that restoring is
            // enabled.
            this.ContextBackupJsonPath = filePath;
            return this;
        }

        private string _assistantName;
        /// <summary>
        /// This starts at 0, which VectorStoreExpireDays reports as 1.
        /// </summary>
        private int _vectorStoreExpireDays;
        private TruncationStrategy _truncationStrategy;
        private bool _restoreContextFromBackup;
        private string _contextBackupJsonPath;
        /// <summary>
        /// The constructor sets this to true, and only the internal SetDefaultsApplied changes it
        /// afterwards.
        /// </summary>
        private bool _defaultsApplied;
        private int? _maxPromptTokens;
    }
}
