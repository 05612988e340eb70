using System;
using System.Collections.Generic;
using DraneZo;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents the configuration options for an OpenAI chat copilot.
    /// </summary>
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        private string _assistantName;
        private int _vectorStoreExpireDays;
        private TruncationStrategy _truncationStrategy;
        // Determines whether to restore conversation context from a backup file when re-initializing.
        private bool _restoreContextFromBackup = false;
        private string _contextBackupJsonPath;

        private bool _isInitialized = false;

        // Private constructor to prevent direct instantiation.
        private OpenAIChatCopilotOptions()
        {
            // The field starts false, but every instance comes from this constructor, so each new
            // options object reports IsInitialized as true until SetInitialized(false) is called.
            SetInitialized(true);
        }

        /// <summary>
        /// Name of the newly created assistant.
        /// If the Id property value is not specified, the name that is specified for Name property will be used for the new assistant creation
        /// If there is no name specified for the the new assistant creation, then "DraneZo.AI - Assistant" name will be used
        /// </summary>
        public string AssistantName
        {
            // Null and empty both fall back to the default name, but the setter stores the raw
            // value, so assigning "" reads back as the default rather than as "".
            get => string.IsNullOrEmpty(_assistantName) ? "DraneZo.AI - Assistant" : _assistantName;
            set => _assistantName = value;
        }

        /// <summary>
        /// Number of days the vector store associated with the assistant should be valid (if isExpired is true) after it was last activity
        /// Last activity is:
        ///   vector store creation
        ///   update of vector store
        ///   vector store was added to a thread
        ///   file was added / removed / updated in the vector store
        /// </summary>
        public int VectorStoreExpireDays
        {
            // Zero maps to one day, so an unset field or an explicit 0 both read back as 1. Only
            // zero is remapped: 5 reads back as 5, and a negative value such as -3 passes through
            // unchanged.
            get => _vectorStoreExpireDays == 0 ? 1 : _vectorStoreExpireDays;
            set => _vectorStoreExpireDays = value;
        }

        /// <summary>
        /// Truncation strategy applied to the conversation context.
        /// </summary>
        public TruncationStrategy TruncationStrategy
        {
            get { return _truncationStrategy; }
            set { _truncationStrategy = value; }
        }

        /// <summary>
        /// Returns this instance, not a copy, so changes made through the result also change these
        /// options.
        /// </summary>
        public OpenAIChatCopilotOptions GetOptions() => this;

        /// <summary>
        /// Gets or sets a value indicating whether to restore conversation context from a backup file when re-initializing.
        /// </summary>
        public bool RestoreContextFromBackup { get => _restoreContextFromBackup; set => _restoreContextFromBackup = value; }
        /// <summary>
        /// Gets or sets the file path for context backup JSON file used for restoring conversation context.
        /// </summary>
        public string ContextBackupJsonPath { get => _contextBackupJsonPath; set => _contextBackupJsonPath = value; }

        #region Internal

        internal bool IsInitialized() => _isInitialized;

        /// <summary>
        /// The only member that can clear the flag the constructor sets.
        /// </summary>
        internal void SetInitialized(bool isInitialized)
        {
            _isInitialized = isInitialized;
        }

        #endregion

        #region Builders

        /// <summary>Creates the options.</summary>
        /// <returns>OpenAIChatCopilotOptions.</returns>
        public static OpenAIChatCopilotOptions Create() => new OpenAIChatCopilotOptions();

        /// <summary>Creates the specified configuration.</summary>
        /// <param name="config">The configuration.</param>
        /// <returns>OpenAIChatCopilotOptions.</returns>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            var options = new OpenAIChatCopilotOptions();
            // The callback runs after construction, so it sees default values and an already
            // initialized instance. An exception it throws propagates and no options object is
            // returned.
            config(options);
            return options;
        }

        ///<inheritdoc/>
        public OpenAIChatCopilotOptions WithModel(string model)
        {
            // Every builder method changes this instance and returns it, so a chain of calls
            // configures one shared object.
            this.Model = model;
            return this;
        }

        ///<inheritdoc/>
        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            this.Temperature = temperature;
            return this;
        }

        ///<inheritdoc/>
        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            this.TopP = topP;
            return this;
        }

        ///<inheritdoc/>
        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            this.MaxPromptTokens = maxPromptTokens;
            return this;
        }

        ///<inheritdoc/>
        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            this.MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            this.SystemInstructions = instructions;
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // Replaces the whole collection, so documents added by earlier WithDocument calls are
            // dropped. Call this before the single-document methods, not after them.
            this.DocumentCollection = documentCollection;
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // Appends to whatever collection is currently assigned, so these methods depend on
            // DocumentCollection being set, either by default or by an earlier
            // WithDocuments(DocumentCollection) call.
            this.DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            this.DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            this.DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            this.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            // Paths are stored as given and are not checked for existence here.
            this.DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <inheritdoc/>
        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            this.DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Name of the newly created assistant.
        /// If the Id property value is not specified, the name that is specified for Name property will be used for the new assistant creation
        /// If there is no name specified for the the new assistant creation, then "DraneZo.AI - Assistant" name will be used
        /// </summary>
        /// <param name="assistantName"></param>
        /// <returns></returns>
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            // Goes through the property, so an empty or null name still reads back as the default
            // assistant name.
            this.AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Truncation strategy applied to the conversation context.
        /// </summary>
        /// <param name="truncationStrategy"></param>
        /// <returns></returns>
        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            this.TruncationStrategy = truncationStrategy;
            return this;
        }

        /// <summary>
        /// Number of days the vector store associated with the assistant should be valid (if isExpired is true) after it was last activity
        /// Last activity is:
        ///   vector store creation
        ///   update of vector store
        ///   vector store was added to a thread
        ///   file was added / removed / updated in the vector store
        /// </summary>
        /// <param name="days"></param>
        /// <returns></returns>
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // Passing 0 does not disable expiry; the property reads it back as 1.
            this.VectorStoreExpireDays = days;
            return this;
        }

        /// <summary>
        /// Configures whether to restore the context from the backup.
        /// </summary>
        /// <param name="restoreContext">True to restore the context from the backup; otherwise, false.</param>
        /// <returns>The modified OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            this.RestoreContextFromBackup = restoreContext;
            return this;
        }

        /// <summary>
        /// Sets the path to the JSON file containing the context backup.
        /// </summary>
        /// <param name="filePath">The path to the JSON file.</param>
        /// <returns>The modified OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            this.ContextBackupJsonPath = filePath;
            return this;
        }

        #endregion
    }
}
