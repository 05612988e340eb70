using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Settings for a chat copilot on a hosted assistant. Every With method changes this same
    /// instance and returns it, so calls can be chained.
    /// </summary>
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        private string assistantName;

        private int vectorStoreExpireDays;

        private TruncationStrategy truncationStrategy;

        private bool restoreContextFromBackup;

        private string contextBackupJsonPath;

        private bool isAutoConfigured;

        private int? maxPromptTokens;

        /// <summary>
        /// The constructor is private, so instances come only from Create. Each new instance starts
        /// flagged as auto-configured.
        /// </summary>
        private OpenAIChatCopilotOptions()
        {
            SetAutoConfigured(true);
        }

        /// <inheritdoc />
        public string AssistantName
        {
            get
            {
                // A null or empty name falls back to a built-in default, so setting "" reads the
                // same as never setting it.
                if (string.IsNullOrEmpty(assistantName))
                {
                    return LlamaStrings.gjzz(1336350569);
                }

                return assistantName;
            }
            set
            {
                assistantName = value;
            }
        }

        /// <inheritdoc />
        public int VectorStoreExpireDays
        {
            get
            {
                // Zero is both the unset default and an explicit 0, and both read back as 1 day.
                // Negative values are returned unchanged.
                if (vectorStoreExpireDays == 0)
                {
                    return 1;
                }

                return vectorStoreExpireDays;
            }
            set
            {
                vectorStoreExpireDays = value;
            }
        }

        /// <inheritdoc />
        public TruncationStrategy TruncationStrategy
        {
            get
            {
                return truncationStrategy;
            }
            set
            {
                truncationStrategy = value;
            }
        }


        /// <inheritdoc />
        public OpenAIChatCopilotOptions GetOptions()
        {
            // Returns this instance, not a copy, so changes made through the result also change
            // these options.
            return this;
        }

        /// <inheritdoc />
        public bool RestoreContextFromBackup
        {
            get
            {
                return restoreContextFromBackup;
            }
            set
            {
                restoreContextFromBackup = value;
            }
        }

        /// <inheritdoc />
        public string ContextBackupJsonPath
        {
            get
            {
                return contextBackupJsonPath;
            }
            set
            {
                contextBackupJsonPath = value;
            }
        }

        /// <summary>
        /// Internal flag that is true from construction until SetAutoConfigured(false) is called.
        /// </summary>
        internal bool IsAutoConfigured()
        {
            return isAutoConfigured;
        }

        internal void SetAutoConfigured(bool value)
        {
            isAutoConfigured = value;
        }

        /// <inheritdoc />
        public int? MaxPromptTokens
        {
            get
            {
                return maxPromptTokens;
            }
            set
            {
                maxPromptTokens = value;
            }
        }

        /// <summary>
        /// Creates a new instance of <see cref="OpenAIChatCopilotOptions"/>.
        /// </summary>
        /// <returns>A new <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public static OpenAIChatCopilotOptions Create()
        {
            return new OpenAIChatCopilotOptions();
        }

        /// <summary>
        /// Creates a new instance of <see cref="OpenAIChatCopilotOptions"/> with a configuration action.
        /// </summary>
        /// <param name="config">The action to configure the options.</param>
        /// <returns>A new <see cref="OpenAIChatCopilotOptions"/> instance.</returns>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            // The config action runs on the new instance before it is returned. If the action
            // throws, the instance is discarded. A null action throws NullReferenceException.
            var options = new OpenAIChatCopilotOptions();
            config(options);
            return options;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This replaces the whole collection, so any documents added earlier through
            // WithDocument are dropped. Call it before the single-document methods, not after.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // Appends to the current DocumentCollection instead of replacing it. Nothing here
            // checks for duplicates, so adding the same document twice adds it twice.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            // Only the path string is stored here. Nothing in this method checks that the file
            // exists.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            AssistantName = assistantName;
            return this;
        }

        /// <summary>
        /// Configuration commands for parameters
        /// </summary>
        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            TruncationStrategy = truncationStrategy;
            return this;
        }

        /// <summary>
        /// Sets the number of days after which the vector store embedding storage will be expired.
        /// </summary>
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // Passing 0 does not disable expiry, because the getter reports it as 1.
            VectorStoreExpireDays = days;
            return this;
        }

        /// <summary>
        /// Controls whether the copilot should restore its context from backup.
        /// </summary>
        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            // This only sets a flag. The path comes from ContextBackupJsonPath, which is set
            // separately and is not checked against this flag.
            RestoreContextFromBackup = restoreContext;
            return this;
        }

        /// <summary>
        /// Path to the JSON file for storing or backing up copilot context.
        /// </summary>
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            ContextBackupJsonPath = filePath;
            return this;
        }
    }
}
