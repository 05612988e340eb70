/*
 * Holds the settings for an OpenAI chat copilot and lets callers build them fluently. Instances
 * come only from the static Create overloads, because the constructor is private. Each With method
 * sets one value, or appends to the document collection, and returns the same instance so calls
 * can be chained. Two getters substitute defaults for unset fields: a fixed name for an empty
 * assistant name, and one day for a zero expiry. A caching flag is set to true at construction and
 * is read and changed only through the internal IsInitialized and SetInitialized pair.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    public class OpenAIChatCopilotOptions : OpenAIAssistantCopilotOptionsBase, IChatCopilotOptions<OpenAIChatCopilotOptions>
    {
        private string _assistantName;
        private int _vectorStoreExpireDays;
        private TruncationStrategy _truncationStrategy;
        private bool _restoreContextFromCache;
        private string _contextBackupJsonPath;

        /// <summary>
        /// Caching flag reported by IsInitialized; it starts true because the constructor calls
        /// SetInitialized with true.
        /// </summary>
        private bool _isCopilotUsingCache;
        /// <summary>
        /// Private so that every instance is built through Create, which leaves the caching flag
        /// set.
        /// </summary>
        private OpenAIChatCopilotOptions()
        {
            SetInitialized(isCachingEnabled:true);
        }

        public string AssistantName
        {
            get
            {
                // Both null and empty count as unset, so assigning an empty string makes the
                // getter return the default name again.
                if(string.IsNullOrEmpty(_assistantName))
                {
                    return "DraneZo AI Copilot";
                }
                return _assistantName;
            }
            set { _assistantName = value; }
        }

        public int VectorStoreExpireDays
        {
            get
            {
                // Zero, the field's default when never assigned, is read as one day; any other
                // value, negative included, is returned as stored. For example,
                // WithVectorStoreExpireDays(0) reads back 1 and WithVectorStoreExpireDays(7) reads
                // back 7.
                if(_vectorStoreExpireDays == 0)
                {
                    return 1;
                }
                return _vectorStoreExpireDays;
            }
            set { _vectorStoreExpireDays = value; }
        }
        public TruncationStrategy TruncationStrategy
        {
            get{ return _truncationStrategy;}
            set{ _truncationStrategy = value;}
        }

        /// <summary>
        /// Returns this same instance, not a copy, so changes made through the result affect this
        /// object.
        /// </summary>
        public OpenAIChatCopilotOptions GetOptions()
        {

            return this;
        }

        public bool RestoreContextFromBackup
        {
            get { return _restoreContextFromCache; }
            set { _restoreContextFromCache = value; }
        }
        public string ContextBackupJsonPath
        {
            get { return _contextBackupJsonPath; }
            set { _contextBackupJsonPath = value; }
        }

        public static OpenAIChatCopilotOptions Create()
        {
            return new OpenAIChatCopilotOptions();
        }

        /// <summary>
        /// Runs the callback on the new instance before returning it, so the callback sees the
        /// caching flag already set; a null callback throws NullReferenceException when invoked.
        /// </summary>
        public static OpenAIChatCopilotOptions Create(Action<OpenAIChatCopilotOptions> config)
        {
            var instance = new OpenAIChatCopilotOptions();
            config(instance);
            return instance;
        }

        public OpenAIChatCopilotOptions WithModel(string model)
        {
            this.Model = model;
            return this;
        }

        public OpenAIChatCopilotOptions WithTemperature(double? temperature)
        {
            this.Temperature = temperature;
            return this;
        }

        public OpenAIChatCopilotOptions WithTopP(double? topP)
        {
            this.TopP = topP;
            return this;
        }

        public OpenAIChatCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            this.MaxPromptTokens = maxPromptTokens;
            return this;
        }

        public OpenAIChatCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            this.MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        public OpenAIChatCopilotOptions WithInstructions(string instructions)
        {
            this.SystemInstructions = instructions;
            return this;
        }
        /// <summary>
        /// Replaces the whole collection, dropping documents added earlier by the single-item and
        /// list overloads, so call it before them when mixing both.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            this.DocumentCollection = documentCollection;
            return this;
        }

        public OpenAIChatCopilotOptions WithDocument(TextDocument textDocument)
        {
            // Appends to the existing collection, so DocumentCollection must already be non-null
            // when this runs.
            this.DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        public OpenAIChatCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // Same requirement as the single-document overload; the items go after any already
            // present.
            this.DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }
        public OpenAIChatCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            this.DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        public OpenAIChatCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            this.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Stores only the path string; nothing here checks that the file exists.
        /// </summary>
        public OpenAIChatCopilotOptions WithDocument(string filePath)
        {
            this.DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        public OpenAIChatCopilotOptions WithDocuments(List<string> filePaths)
        {
            this.DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }
       
        public OpenAIChatCopilotOptions WithAssistantName(string assistantName)
        {
            // Goes through the property setter, so an empty name later reads back as the default.
            AssistantName = assistantName;
            return this;
        }

        public OpenAIChatCopilotOptions WithTruncationStrategy(TruncationStrategy truncationStrategy)
        {
            this.TruncationStrategy = truncationStrategy;
            return this;
        }
        public OpenAIChatCopilotOptions WithVectorStoreExpireDays(int days)
        {
            // Goes through the property, so passing 0 later reads back as 1.
            VectorStoreExpireDays = days;
            return this;
        }

        public OpenAIChatCopilotOptions WithRestoreContextFromBackup(bool restoreContext)
        {
            RestoreContextFromBackup = restoreContext;
            return this;
        }
        public OpenAIChatCopilotOptions WithContextBackupJsonPath(string filePath)
        {
            ContextBackupJsonPath = filePath;
            return this;
        }
        /// <summary>
        /// Returns the caching flag rather than a separate initialization state; it is true for
        /// instances from Create unless SetInitialized(false) is called afterwards.
        /// </summary>
        internal bool IsInitialized()
        {
            return _isCopilotUsingCache;
        }
        internal void SetInitialized(bool isCachingEnabled)
        {
            _isCopilotUsingCache = isCachingEnabled;
        }
    }
}
