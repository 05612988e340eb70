using System;
using System.Collections.Generic;
using System.Text;

namespace DraneZo.AI
{
    /// <summary>
    /// OpenAI summarization Copilot options.
    /// </summary>
    public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
    {
        #region --- Private fields ---

        /// <summary>
        /// Null or empty in either field counts as unset, so the matching property getter returns
        /// its default instead.
        /// </summary>
        private string assistantName, summaryPrompt;
        private bool initialized;

        #endregion

        #region --- Ctor ---

        /// <summary>Initializes a new instance of the <see cref="OpenAISummaryCopilotOptions"/> class.</summary>
        private OpenAISummaryCopilotOptions()
        {
            // The constructor is private, so instances come only from the Create overloads and are
            // always marked initialized.
            SetInitialized(true);
        }

        #endregion

        #region --- Properties ---

        internal bool IsInitialized() => initialized;
        internal void SetInitialized(bool value) => initialized = value;

        /// <summary>Gets or sets the prompt to generate document summary.</summary>
        public string SummaryPrompt 
        {
            // Setting null or empty makes the getter fall back to the built-in default prompt.
            get => !string.IsNullOrEmpty(summaryPrompt) ? summaryPrompt : StringLookup.GetString(392072222);
            set => summaryPrompt = value;
        }

        /// <summary>Gets or sets the AI-Assistant name to be accessed via this options.</summary>
        public string AssistantName
        {
            // An empty name counts as unset. For example, WithAssistantName("") still yields
            // "Summary-Assistant".
            get => !string.IsNullOrEmpty(assistantName) ? assistantName : "Summary-Assistant";
            set => assistantName = value;
        }
        #endregion

        /// <inheritdoc/>
        public OpenAISummaryCopilotOptions GetOptions() => this;

        /// <summary>Creates an instance of the <see cref="OpenAISummaryCopilotOptions"/> class with the default configuration.</summary>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class with the default configuration.</returns>
        public static OpenAISummaryCopilotOptions Create() => new OpenAISummaryCopilotOptions();

        /// <summary>Creates an instance of the <see cref="OpenAISummaryCopilotOptions"/> class using the specified <paramref name="config">configuration function</paramref>.</summary>
        /// <param name="config">Action to configure an instance of the <see cref="OpenAISummaryCopilotOptions"/> class.</param>
        /// <returns>An instance of the <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
        {
            OpenAISummaryCopilotOptions result = new OpenAISummaryCopilotOptions();
            // The callback runs on the new instance before it is returned. A null config throws
            // NullReferenceException here.
            config(result);
            return result;
        }

        /// <summary>Specifies the machine learning model that should be used.</summary>
        /// <param name="model">OpenAI model to be used.</param>
        /// <returns>Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance updated with specified model.</returns>
        public OpenAISummaryCopilotOptions WithModel(string model)
        {
            // Every With* setter returns this so calls can be chained, and it stores the value as
            // given.
            Model = model;
            return this;
        }

        /// <summary>Specifies the temperature that should be used.</summary>
        /// <param name="temperature">Temperature to be used.</param>
        /// <returns>Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance updated with specified temperature.</returns>
        public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
        {
            // Passing null clears the temperature, leaving it unset rather than zero.
            Temperature = temperature;
            return this;
        }

        /// <summary>Specifies the topP that should be used.</summary>
        /// <param name="topP">TopP to be used.</param>
        /// <returns>Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance updated with specified topP.</returns>
        public OpenAISummaryCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>Specifies the prompt tokens that should be used.</summary>
        /// <param name="maxPromptTokens">MaxPromptTokens to be used.</param>
        /// <returns>Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance updated with specified max prompt tokens.</returns>
        public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            // Null leaves the prompt token limit unset.
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        /// <summary>Specifies the completion tokens that should be used.</summary>
        /// <param name="maxCompletionTokens">MaxCompletionTokens to be used.</param>
        /// <returns>Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance updated with specified max completion tokens.</returns>
        public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>Specifies the instructions that the assistant uses as its system instructions.</summary>
        /// <param name="instructions">System instructions to be used.</param>
        /// <returns>Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance updated with specified instructions.</returns>
        public OpenAISummaryCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>Specifies the summary prompt that the assistant uses as its user instructions.</summary>
        /// <param name="summaryPrompt">summary prompt to be used.</param>
        /// <returns>Returns the current <see cref="OpenAISummaryCopilotOptions"/> instance updated with specified summary prompt.</returns>
        public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
        {
            SummaryPrompt = summaryPrompt;
            return this;
        }

        /// <summary>
        /// Sets the document collection to the current instance.
        /// </summary>
        /// <param name="documentCollection">Document collection</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This replaces the whole collection, so documents added earlier through the
            // per-document adders are dropped. Call it before them.
            this.DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Adds the specified <see cref="TextDocument"/> to the document collection of the current instance.
        /// </summary>
        /// <param name="textDocument">The <see cref="TextDocument"/> to add to the document collection.</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            // Appends to the existing DocumentCollection, which must already be set. The same
            // document added twice is kept twice.
            this.DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Extends the list of documents in the current instance by adding all the specified text documents.
        /// </summary>
        /// <param name="textDocuments">Text documents to add.</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // AddRange throws ArgumentNullException for a null list, and an empty list changes
            // nothing.
            this.DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Adds the specified <see cref="PdfDocument"/> to the document collection of the current instance.
        /// </summary>
        /// <param name="pdfDocument">The <see cref="PdfDocument"/> to add to the document collection.</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            // Appends to PdfDocuments in the existing collection, with the same rules as for text
            // documents.
            this.DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Extends the list of documents in the current instance by adding all the specified PDF documents.
        /// </summary>
        /// <param name="pdfDocuments">PDF documents to add.</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            this.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds the specified <see cref="String"/> containing document path to the document collection of the current instance.
        /// </summary>
        /// <param name="filePath">The <see cref="String"/> containing document path to add to the document collection.</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithDocument(string filePath)
        {
            // The path is stored as given and is not checked for existence here.
            this.DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Extends the list of documents in the current instance by adding all the specified document paths.
        /// </summary>
        /// <param name="filePaths">The <see cref="String"/> collection containing document paths to add.</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            // Paths are appended in list order, and duplicates are kept.
            this.DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Sets the AI-Assistant name to be accessed via this options.
        /// </summary>
        /// <param name="assistantName">The prepared AI-Assistant name.</param>
        /// <returns>An instance of <see cref="OpenAISummaryCopilotOptions"/> class.</returns>
        public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
        {
            AssistantName = assistantName;
            return this;
        }
    }
}
