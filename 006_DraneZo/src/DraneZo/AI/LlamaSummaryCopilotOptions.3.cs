using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    /// <summary>
    /// Llama summary copilot options.
    /// </summary>
    public class LlamaSummaryCopilotOptions : LlamaCopilotOptionsBase, ISummaryCopilotOptions<LlamaSummaryCopilotOptions>
    {
        private string summaryPrompt;

        /// <summary>
        /// Gets or sets the prompt used for generating summaries.
        /// </summary>
        public string SummaryPrompt
        {
            // Null and empty both fall back to PromptTemplates.DefaultSummaryPrompt, so clearing
            // the prompt restores the default instead of sending a blank user message.
            get => string.IsNullOrEmpty(summaryPrompt) ? PromptTemplates.DefaultSummaryPrompt : summaryPrompt;
            set => summaryPrompt = value;
        }

        /// <summary>
        /// Sets the options to the instance.
        /// </summary>
        /// <returns>The configured options.</returns>
        public LlamaSummaryCopilotOptions GetOptions()
        {
            // This returns this instance, not a copy. A copilot built from it sees later edits,
            // and two copilots given the same instance share every setting and document.
            return this;
        }

        /// <summary>
        /// Creates a new instance of <see cref="LlamaSummaryCopilotOptions"/>.
        /// </summary>
        /// <returns>The new instance.</returns>
        public static LlamaSummaryCopilotOptions Create()
        {
            return new LlamaSummaryCopilotOptions();
        }

        /// <summary>
        /// Creates a new instance of <see cref="LlamaSummaryCopilotOptions"/> and allows to set Llama summary copilot option parameters in a callback function.
        /// </summary>
        /// <param name="config">The configuration function.</param>
        /// <returns>The created instance.</returns>
        public static LlamaSummaryCopilotOptions Create(Action<LlamaSummaryCopilotOptions> config)
        {
            var options = new LlamaSummaryCopilotOptions();
            // The callback runs on the new instance before it is returned. A null callback throws
            // NullReferenceException here.
            config(options);
            return options;
        }

        /// <summary>
        /// Defines AI model that is used to create chat instance.
        /// </summary>
        /// <param name="model">AI model.</param>
        public LlamaSummaryCopilotOptions WithModel(string model)
        {
            // Each With method changes this instance and returns it, so calls can be chained. The
            // order of the calls only matters for the document methods.
            Model = model;
            return this;
        }

        /// <summary>
        /// Defines temperature.
        /// </summary>
        /// <param name="temperature">Temperature value.</param>
        public LlamaSummaryCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        /// <summary>
        /// Defines nucleus sampling value.
        /// </summary>
        /// <param name="topP">A nucleus sampling value.</param>
        public LlamaSummaryCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        /// <summary>
        /// Defines maximum count of completion tokens that AI can answer.
        /// </summary>
        /// <param name="maxCompletionTokens">The number of tokens.</param>
        public LlamaSummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        /// <summary>
        /// Defines system instructions for all conversation.
        /// </summary>
        /// <param name="instructions">The system instructions.</param>
        public LlamaSummaryCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        /// <summary>
        /// Defines summary prompt.
        /// </summary>
        /// <param name="summaryPrompt">A summary prompt.</param>
        public LlamaSummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
        {
            SummaryPrompt = summaryPrompt;
            return this;
        }

        /// <summary>
        /// Defines documents for AI chat appended in all requests.
        /// </summary>
        /// <param name="documentCollection">A collection of source documents that inform AI responses.</param>
        /// <returns>The current instance.</returns>
        public LlamaSummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // This replaces the whole collection and drops documents added earlier by WithDocument
            // or the list overloads. Call it before those methods, not after them. Passing null
            // leaves an empty collection on the next access.
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Adds a text document for AI chat appended in all requests.
        /// </summary>
        /// <param name="textDocument">A text document that contains relevant information.</param>
        /// <returns>The current instance.</returns>
        public LlamaSummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            // This goes through the base getter, which creates an empty collection first if none
            // exists.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        /// <summary>
        /// Adds collection of text documents for AI chat appended in all requests.
        /// </summary>
        /// <param name="textDocuments">A list of text documents.</param>
        /// <returns>The current instance.</returns>
        public LlamaSummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            // The list is appended to the current collection rather than replacing it, unlike
            // WithDocuments(DocumentCollection).
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        /// <summary>
        /// Adds a PDF document for AI chat appended in all requests.
        /// </summary>
        /// <param name="pdfDocument">A PDF document.</param>
        public LlamaSummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        /// <summary>
        /// Adds collection of PDF documents for AI chat appended in all requests.
        /// </summary>
        public LlamaSummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Adds a document path for AI chat appended in all requests.
        /// </summary>
        /// <param name="filePath">A file path.</param>
        /// <returns>The current instance.</returns>
        public LlamaSummaryCopilotOptions WithDocument(string filePath)
        {
            // The path is only recorded here. Nothing checks that the file exists until a summary
            // is requested.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        /// <summary>
        /// Adds a collection of document paths for AI chat appended in all requests.
        /// </summary>
        /// <param name="filePaths">A list of file paths.</param>
        /// <returns>The current instance.</returns>
        public LlamaSummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }
    }
}
