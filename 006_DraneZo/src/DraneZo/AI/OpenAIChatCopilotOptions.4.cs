using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Text;
using System.Linq.Expressions;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    /// <summary>
    /// Configuration options for OpenAI Chat Copilot.
    /// </summary>
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        private string _assistantName;
        private int _vectorStoreExpireDays;
        private TruncationStrategy _truncationStrategy;
    /// <summary>
    /// Enables or disables restoring context from a backup JSON file at startup.
    /// </summary>
    private bool _restoreContextFromBackup;
    /// <summary>
    /// Path to the JSON file used to keep/restore the conversation context (system instructions + conversation history).
    /// If not specified, a default path next to the assistant runner is used.
    /// </summary>
    private string _contextBackupJsonPath;
        private bool _isReady = false;
        private int? _maxPromptTokens;

        /// <summary>
        /// The constructor is private, so instances come only from Create. The field initializer
        /// leaves _isReady false and the constructor body then sets it to true, so every created
        /// instance starts out ready.
        /// </summary>
        private OpenAIChatCopilotOptions()
        {
            SetReady(true);
        }

        /// <summary>
        /// Gets or sets the name of the assistant.
        /// </summary>
        public string AssistantName { 
            // A null or empty name falls back to the resource default, so assigning "" restores
            // the default rather than storing a blank name.
            get => string.IsNullOrEmpty(_assistantName) ? ResourceHelper.GetString("Assistant_Name_Default") : _assistantName;
            set => _assistantName = value; }

        /// <summary>
        /// Gets or sets the number of days for the expiration of the vector store.
        /// </summary>
        public int VectorStoreExpireDays { 
            // An unset or zero value reads back as 1, so callers never get 0 days; only an exact
            // zero is replaced, and any other stored value is returned unchanged.
            get => _vectorStoreExpireDays == 0? 1: _vectorStoreExpireDays; 
            set => _vectorStoreExpireDays = value;
        }

        /// <summary>
        /// Gets or sets the truncation strategy for managing conversation history.
        /// </summary>
        /// <remarks>
        /// Use TruncationStrategy to control how conversation history is trimmed
        /// when approaching token limits. Default is "auto" which works for most scenarios.
        /// For chat applications with long conversations, consider using "last_messages" 
        /// with a specific LastMessages count to preserve recent context.
        /// </remarks>
        public TruncationStrategy TruncationStrategy
        {
            get => _truncationStrategy;
            set => _truncationStrategy = value;
        }

        /// <inheritdoc />
        public OpenAIChatCopilotOptions GetOptions() => this;

        /// <summary>
        /// Gets or sets whether to restore conversation context from the JSON backup file when the assistant starts.
        /// </summary>
        /// <remarks>
        /// When enabled, the assistant will try to load the JSON backup file specified by <see cref="ContextBackupJsonPath"/>
        /// and use it to restore the conversation context (system instructions + previous messages).
        /// </remarks>
        public bool RestoreContextFromBackup
        {
            get => _restoreContextFromBackup;
            set => _restoreContextFromBackup = value;
        }

        /// <summary>
        /// Gets or sets the path to the JSON file used for conversation context backup and restore.
        /// </summary>
        /// <remarks>
        /// If not set or the file doesn't exist, the assistant uses a default JSON context file placed next to its runner.
        /// </remarks>
        public string ContextBackupJsonPath
        {
            get => _contextBackupJsonPath;
            set => _contextBackupJsonPath = value;
        }

        /// <summary>
        /// This is internal readiness state. It is true after construction and changes only through
        /// SetReady.
        /// </summary>
        internal bool CheckIsReady() => _isReady;
        internal void SetReady(bool value)
        {
            _isReady = value;
        }

        /// <summary>
        /// Gets or sets the maximum prompt tokens.
        /// </summary>
        public int? MaxPromptTokens { get => _maxPromptTokens; set => _maxPromptTokens = value; }


        /// <summary>
        /// Creates a new instance of OpenAIChatCopilotOptions.
        /// </summary>
        /// <returns>A new instance of OpenAIChatCopilotOptions.</returns>
        public static OpenAIChatCopilotOptions Create()
        {
            return new OpenAIChatCopilotOptions();
        }

        /// <summary>
        /// Creates a new instance of OpenAIChatCopilotOptions using the specified configuration action.
        /// </summary>
        /// <param name="config">An action to configure the OpenAIChatCopilotOptions instance.</param>
        /// <returns>A new instance of OpenAIChatCopilotOptions.</returns>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            var options = new OpenAIChatCopilotOptions();
            // The callback runs on an instance that is already marked ready. If it throws, the
            // exception propagates and no options object is returned. A null config throws
            // NullReferenceException here.
            config(options);
            return options;
        }

        /// <summary>
        /// Sets the model for the options.
        /// </summary>
        /// <param name="model">The model to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithModel(string model)
        {
            // All With* methods mutate this instance and return it instead of a copy, so chaining
            // on a shared options object changes it for every holder.
            this.Model = model;
            return this;
        }

        /// <summary>
        /// Sets the temperature for the chat options.
        /// </summary>
        /// <param name="temperature">The temperature value to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            this.Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Sets the top-p value for the chat options.
        /// </summary>
        /// <param name="topP">The top-p value to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            this.TopP = topP;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of prompt tokens for the chat options.
        /// </summary>
        /// <param name="maxPromptTokens">The maximum number of prompt tokens.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            // Passing null clears any previously set limit on this instance.
            this.MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of completion tokens for the chat options.
        /// </summary>
        /// <param name="maxCompletionTokens">The maximum number of completion tokens.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            // This sets the completion limit, which is separate from MaxPromptTokens; each can be
            // set or left null independently.
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Sets the instructions for the chat options.
        /// </summary>
        /// <param name="instructions">The instructions to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            // This overwrites any earlier instructions rather than appending to them.
            this.SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Sets the DocumentCollection for the options.
        /// </summary>
        /// <param name="documentCollection">The DocumentCollection to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This replaces the whole collection reference. Items appended earlier through
            // WithDocument or the list overloads stay with the old collection, so call this before
            // any of those appends.
            this.DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Sets the TextDocument for the options.
        /// </summary>
        /// <param name="textDocument">The TextDocument to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // This appends to the current collection rather than replacing it, so repeated calls
            // accumulate. Call it after any WithDocuments(DocumentCollection), which would
            // otherwise swap the collection out.
            this.DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Sets the TextDocuments for the options.
        /// </summary>
        /// <param name="textDocuments">The TextDocuments to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // This appends the whole list to the current collection and keeps earlier entries. A
            // later WithDocuments(DocumentCollection) drops them along with the collection they
            // were added to.
            this.DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Sets the PdfDocument for the options.
        /// </summary>
        /// <param name="pdfDocument">The PdfDocument to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            this.DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Sets the PdfDocuments for the options.
        /// </summary>
        /// <param name="pdfDocuments">The PdfDocuments to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            this.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Sets the DocumentPath for the options.
        /// </summary>
        /// <param name="filePath">The filePath to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            // The path is only stored here, with no check that the file exists.
            this.DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Sets the DocumentPaths for the options.
        /// </summary>
        /// <param name="filePaths">The DocumentPaths to set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            this.DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Sets the assistant name.
        /// </summary>
        /// <param name="assistantName">The assistant name to be set.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            // Passing null or "" makes AssistantName return the resource default.
            this.AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Sets the truncation strategy for automatic context management.
        /// </summary>
        /// <param name="truncationStrategy">Truncation strategy configuration.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            // This replaces the whole strategy object. Nothing here merges it with a previous
            // setting.
            this.TruncationStrategy = truncationStrategy;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of days for vector store expiration.
        /// </summary>
        /// <param name="days">The maximum number of days for vector store expiration.</param>
        /// <returns>The updated OpenAIChatCopilotOptions instance.</returns>
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // This goes through the property setter, so passing 0 stores 0 and the value reads
            // back as 1.
            this.VectorStoreExpireDays = days;
            return this;
        }

        /// <summary>
        /// Enables or disables restoring context from a JSON backup file when the assistant starts.
        /// </summary>
        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            this.RestoreContextFromBackup = restoreContext;
            return this;
        }

        /// <summary>
        /// Sets the path to the JSON file used to keep/restore conversation context.
        /// </summary>
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            // A null path is stored as given; the getter does not substitute a default.
            this.ContextBackupJsonPath = filePath;
            return this;
        }
    }
}
