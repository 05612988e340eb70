using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Configuration options for OpenAI chat completion copilot.
    /// Inherits all OpenAIAssistantCopilotOptionsBase properties and adds chat-specific settings.
    /// </summary>
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        private string? _assistantName;
        private int _vectorStoreExpireDays;
        private TruncationStrategy _truncationStrategy;
        private bool _restoreContextFromBackup;
        private string? _contextBackupJsonPath;
        private bool _contextRestoreEnabled;
        private int? _maxPromptTokens;

        /// <summary>
        /// The constructor is private, so instances come only from Create. That keeps the
        /// context-restore default applied.
        /// </summary>
        private OpenAIChatCopilotOptions()
        {
            // Internal context restore starts enabled for every instance. It is separate from the
            // public RestoreContextFromBackup flag, which starts false.
            SetContextRestoreEnabled(true);
        }

        /// <summary>
        /// Optional human-readable assistant name.
        /// If null or empty, a default name is returned.
        /// </summary>
        public string? AssistantName
        {
            // Both null and an empty string fall back to the resource text, so this getter never
            // returns null. A whitespace-only name is kept as given.
            get => string.IsNullOrEmpty(_assistantName) ? ResourceStrings.GetText(-924285911) : _assistantName;
            set => _assistantName = value;
        }

        /// <summary>
        /// Number of days after which the vector store will expire.
        /// If set to 0 (default), vector store will expire after 1 day.
        /// </summary>
        public int VectorStoreExpireDays
        {
            // A stored 0 reads back as 1, so the getter never returns 0. Other values pass through
            // unchanged: 7 reads as 7 and -3 reads as -3.
            get => _vectorStoreExpireDays == 0 ? 1 : _vectorStoreExpireDays;
            set => _vectorStoreExpireDays = value;
        }

        /// <summary>
        /// Strategy for truncating conversation history.
        /// </summary>
        public TruncationStrategy TruncationStrategy
        {
            get => _truncationStrategy;
            set => _truncationStrategy = value;
        }

        /// <summary>
        /// Returns this instance of OpenAIChatCopilotOptions.
        /// </summary>
        public OpenAIChatCopilotOptions GetOptions() => this;

        /// <summary>
        /// Controls whether the context will be restored from a JSON backup.
        /// </summary>
        public bool RestoreContextFromBackup
        {
            get => _restoreContextFromBackup;
            set => _restoreContextFromBackup = value;
        }

        /// <summary>
        /// The path to the JSON backup file to be restored.
        /// </summary>
        public string? ContextBackupJsonPath
        {
            get => _contextBackupJsonPath;
            set => _contextBackupJsonPath = value;
        }

        /// <summary>
        /// Maximum number of prompt tokens to use.
        /// </summary>
        public int? MaxPromptTokens
        {
            get => _maxPromptTokens;
            set => _maxPromptTokens = value;
        }

        /// <summary>
        /// This internal switch is independent of RestoreContextFromBackup. Code in the assembly
        /// can read or change it without touching the public setting.
        /// </summary>
        internal bool IsContextRestoreEnabled() => _contextRestoreEnabled;

        internal void SetContextRestoreEnabled(bool enabled)
            => _contextRestoreEnabled = enabled;

        /// <summary>
        /// Creates a new instance of OpenAIChatCopilotOptions with default configuration.
        /// </summary>
        public static OpenAIChatCopilotOptions Create() => new OpenAIChatCopilotOptions();

        /// <summary>
        /// Creates a new instance of OpenAIChatCopilotOptions with custom configuration.
        /// </summary>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            var options = new OpenAIChatCopilotOptions();
            // The callback runs after the constructor defaults, so anything it sets overrides
            // them. A null callback throws NullReferenceException, and an exception from the
            // callback propagates with no instance returned.
            config(options);
            return options;
        }

        /// <summary>
        /// Sets the default model to use for OpenAI requests.
        /// </summary>
        public OpenAIChatCopilotOptions WithModel(string model)
        {
            // Each With method changes this instance and returns it, so chained calls all act on
            // one shared options object.
            Model = model;
            return this;
        }

        /// <summary>
        /// Sets the sampling temperature. Higher values -> more random.
        /// </summary>
        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Sets the nucleus sampling parameter. Lower values -> more focused.
        /// </summary>
        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of prompt tokens to use.
        /// </summary>
        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Sets the maximum number of completion tokens to generate.
        /// </summary>
        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Sets the system instructions that define the assistant's behavior and capabilities.
        /// </summary>
        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Sets the document collection explicitly.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This replaces the whole collection. Documents added earlier through the single-item
            // or list adders go into the previous collection, so call this first if both are used.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Adds a text document to be processed.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // Adds to whichever collection is current and does not check for duplicates. The same
            // document added twice appears twice.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Adds a list of text documents to be processed.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // List.AddRange throws ArgumentNullException for a null list. The same holds for the
            // PDF and path overloads.
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Adds a PDF document to be processed.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Adds a list of PDF documents to be processed.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds a document path to be processed.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Adds a list of document paths to be processed.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Sets the assistant name.
        /// </summary>
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            // This goes through the property, so an empty name still reads back as the default.
            AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Sets the truncation strategy for the assistant requests.
        /// </summary>
        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            TruncationStrategy = truncationStrategy;
            return this;
        }

        /// <summary>
        /// Sets the number of days documents should be alive in the vector store.
        /// </summary>
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // Stored as given. Passing 0 gives an expiry of 1 day when read.
            VectorStoreExpireDays = days;
            return this;
        }

        /// <summary>
        /// Restore context from backup on initialization.
        /// </summary>
        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            RestoreContextFromBackup = restoreContext;
            return this;
        }

        /// <summary>
        /// Path to the context backup JSON.
        /// </summary>
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            ContextBackupJsonPath = filePath;
            return this;
        }
    }
}
