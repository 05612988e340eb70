using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Provides configuration options for initializing and managing an OpenAI chat copilot assistant.
    /// Includes support for tools, files, instructions, vector stores, and advanced assistant behavior.
    /// </summary>
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        private string assistantName;
        private int vectorStoreExpireDays;
        private TruncationStrategy truncationStrategy;
        /// <summary>
        /// False by default, so context is restored only when this is set explicitly.
        /// </summary>
        private bool restoreContextFromBackup;
        private string contextBackupJsonPath;
        private bool usesDefaults;
        private int? maxPromptTokens;

        private OpenAIChatCopilotOptions()
        {
            // Every instance starts with the defaults flag set, because the Create factories are
            // the only way to construct one. Only internal callers can clear it through
            // SetUsesDefaults.
            SetUsesDefaults(true);
        }

        /// <summary>
        /// Gets or sets the name of the assistant. If not set, a default name will be used.
        /// </summary>
        public string AssistantName
        {
            // Null and empty both fall back to the class name via nameof, so assigning "" reads
            // back as that name and never as an empty string. The fallback follows any rename of
            // OpenAIChatCopilot.
            get => string.IsNullOrEmpty(assistantName) ? nameof(OpenAIChatCopilot) : assistantName;
            set => assistantName = value;
        }

        /// <summary>
        /// Gets or sets the number of days after which the vector store expires.
        /// A value of 0 is treated as 1.
        /// </summary>
        public int VectorStoreExpireDays
        {
            // Only exactly 0 is mapped to 1, and the unset field is 0, so the default reads as 1
            // day. Negative values are returned unchanged, e.g. -3 reads back as -3.
            get => vectorStoreExpireDays == 0 ? 1 : vectorStoreExpireDays;
            set => vectorStoreExpireDays = value;
        }

        /// <summary>
        /// Gets or sets the truncation strategy for the assistant's conversation management.
        /// </summary>
        public TruncationStrategy TruncationStrategy
        {
            get => truncationStrategy;
            set => truncationStrategy = value;
        }

        /// <summary>
        /// Returns the current instance of chat assistant options.
        /// </summary>
        /// <returns>The <see cref="OpenAIChatCopilotOptions"/> object.</returns>
        public OpenAIChatCopilotOptions GetOptions()
        {
            OpenAIChatCopilotOptions options;
            {
                // This returns this same instance rather than a copy, so changes made through the
                // result also change these options.
                options = this;
            }

            return options;
        }

        /// <summary>
        /// If a backup exists at <see cref="ContextBackupJsonPath"/>,
        /// restore the saved context rather than re-uploading.
        /// Default: false.
        /// </summary>
        public bool RestoreContextFromBackup
        {
            get => restoreContextFromBackup;
            set => restoreContextFromBackup = value;
        }

        /// <summary>
        /// Filesystem path for the JSON backup on disk.
        /// </summary>
        public string ContextBackupJsonPath
        {
            get => contextBackupJsonPath;
            set => contextBackupJsonPath = value;
        }

        internal bool GetUsesDefaults() => usesDefaults;

        internal void SetUsesDefaults(bool value) => usesDefaults = value;

        /// <summary>
        /// Gets or sets the maximum number of prompt tokens allowed for each run session.
        /// </summary>
        public int? MaxPromptTokens
        {
            get => maxPromptTokens;
            set => maxPromptTokens = value;
        }

        /// <summary>
        /// Creates a new instance of <see cref="OpenAIChatCopilotOptions"/> with default settings.
        /// </summary>
        /// <returns>A new <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public static OpenAIChatCopilotOptions Create()
        {
            return new OpenAIChatCopilotOptions();
        }

        /// <summary>
        /// Creates a new <see cref="OpenAIChatCopilotOptions"/> instance using an inline configuration action.
        /// </summary>
        /// <param name="config">Action to configure the new options object.</param>
        /// <returns>A configured <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            var options = new OpenAIChatCopilotOptions();
            // The action runs on the new instance before it is returned. A null action throws, and
            // if the action throws, the half-configured instance is discarded.
            config(options);
            return options;
        }

        /// <summary>
        /// Sets the OpenAI model to be used by the assistant.
        /// Example: "gpt-4o".
        /// </summary>
        /// <param name="model">The model name.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        /// <summary>
        /// Sets the temperature parameter, which controls randomness in responses.
        /// </summary>
        /// <param name="temperature">A temperature value between 0.0 and 1.0.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            // No range check here, so values outside 0.0–1.0 are stored as given. Null is stored
            // too.
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Sets the Top-P parameter, which limits response diversity while preserving quality.
        /// </summary>
        /// <param name="topP">A value between 0.0 and 1.0.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            // No range check here either, so values outside 0.0–1.0 are stored as given. Null is
            // stored too.
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Sets the constraints for the prompt tokens.
        /// </summary>
        /// <param name="maxPromptTokens">The value of the prompt tokens constraint.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            // The value is stored without checks, so zero and negative limits are kept as given.
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Sets the limit for completion tokens in a single response.
        /// </summary>
        /// <param name="maxCompletionTokens">The number of tokens allowed.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Sets the default system instructions for the assistant.
        /// These describe how the assistant should behave.
        /// </summary>
        /// <param name="instructions">Textual instructions for the assistant.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Sets a <see cref="DocumentCollection"/> with multiple documents.
        /// </summary>
        /// <param name="documentCollection">A collection of documents from text input or file paths.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This assigns the collection itself rather than adding to it. Items added earlier by
            // the per-item overloads went into the previously held collection, so call this before
            // them.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Adds a single document to the <see cref="DocumentCollection"/>.
        /// </summary>
        /// <param name="textDocument">A text document instance to include.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // This adds to whatever collection DocumentCollection holds at this point. A null item
            // is accepted by List.Add and stored.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Adds multiple text documents to the <see cref="DocumentCollection"/>.
        /// </summary>
        /// <param name="textDocuments">A list of <see cref="TextDocument"/> instances.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // List.AddRange throws ArgumentNullException for a null list. Duplicates are not
            // filtered out.
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Adds a single <see cref="PdfDocument"/> to the <see cref="DocumentCollection"/>.
        /// </summary>
        /// <param name="pdfDocument">The PDF document instance to include.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Adds multiple <see cref="PdfDocument"/> instances to the <see cref="DocumentCollection"/>.
        /// </summary>
        /// <param name="pdfDocuments">A list of PDF documents.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds a file to the <see cref="DocumentCollection"/> from a file path.
        /// </summary>
        /// <param name="filePath">The path to the file.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            // The path is stored as given, and nothing here checks that it exists.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Adds multiple documents by path to the <see cref="DocumentCollection"/>.
        /// </summary>
        /// <param name="filePaths">A list of file paths.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Sets a custom name for the assistant.
        /// </summary>
        /// <param name="assistantName">The custom assistant name.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            // Passing null or "" restores the default name, because the AssistantName getter falls
            // back for both.
            AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Configures how conversation history is truncated during long interactions.
        /// </summary>
        /// <param name="truncationStrategy">The desired truncation strategy.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            TruncationStrategy = truncationStrategy;
            return this;
        }

        /// <summary>
        /// Configures how long the vector store remains active before expiring.
        /// A value of 0 is treated as 1.
        /// </summary>
        /// <param name="days">The number of days before expiration.</param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // No validation here, so 0 reads back as 1 and negatives are kept as given.
            VectorStoreExpireDays = days;
            return this;
        }

        /// <summary>
        /// Configures whether to restore context from a backup during copilot initialization.
        /// </summary>
        /// <param name="restoreContext">
        /// If <c>true</c>, copilot will reload the entire context from the JSON backup provided in <c>WithContextBackupJsonPath()</c> instead of reloading the documents.
        /// The chat context should be preserved in this case.
        /// </param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            // Only the flag is stored, without checking ContextBackupJsonPath. This call and
            // WithContextBackupJsonPath can therefore come in either order.
            RestoreContextFromBackup = restoreContext;
            return this;
        }

        /// <summary>
        /// Specifies the filesystem path for the JSON backup on disk.
        /// </summary>
        /// <param name="filePath">
        /// The filesystem path for the JSON backup.
        /// </param>
        /// <returns>The updated options.</returns>
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            ContextBackupJsonPath = filePath;
            return this;
        }
    }
}
