/*
 * Holds the settings for a summarizing assistant copilot and exposes fluent With* methods, each of
 * which assigns one value and returns the same instance so calls can be chained. Instances come
 * only from the static Create factories because the constructor is private, and that constructor
 * marks every new instance as initialized. SummaryPrompt and AssistantName fall back to values
 * from StringTable2 whenever the stored value is null or empty. The single-document and list With*
 * methods add to the inherited DocumentCollection, so they need it to be non-null, and
 * WithDocuments(DocumentCollection) replaces that collection outright.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
    {
        private string assistantName;
        private string summaryPrompt;

        private bool initialized;

        /// <summary>
        /// Private so that callers must use Create; the initialized flag starts as true rather than
        /// the field's default of false.
        /// </summary>
        private OpenAISummaryCopilotOptions()
        {
            SetInitialized(true);
        }

        internal bool IsInitialized()
        {
            return initialized;
        }

        internal void SetInitialized(bool initialized)
        {
            this.initialized = initialized;
        }

        /// <summary>
        /// Declared with new, so code holding a base-type reference reads the base member, not this
        /// defaulting version.
        /// </summary>
        public new string SummaryPrompt { get
            {
                // Assigning null or an empty string does not clear the prompt; the next read
                // returns the StringTable2 default again.
                return string.IsNullOrEmpty(summaryPrompt) ? StringTable2.eqpa(734278665) : summaryPrompt;
            } set
            {
                summaryPrompt = value;
            } }

        public new string AssistantName { get
            {
                return string.IsNullOrEmpty(assistantName) ? StringTable2.eqpa(734277021) : assistantName;
            } set
            {
                assistantName = value;
            } }

        /// <summary>
        /// Returns this instance itself rather than a copy, so changes made through the result show
        /// up here too.
        /// </summary>
        public new OpenAISummaryCopilotOptions GetOptions()
        {
            return this;
        }

        public static OpenAISummaryCopilotOptions Create()
        {
            return new OpenAISummaryCopilotOptions();
        }

        /// <summary>
        /// config runs on the new instance before it is returned, so whatever it sets is in place
        /// for the caller; a null config throws when invoked.
        /// </summary>
        public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
        {
            var options = new OpenAISummaryCopilotOptions();
            config(options);
            return options;
        }

        public OpenAISummaryCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        public OpenAISummaryCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        public OpenAISummaryCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        public OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        public OpenAISummaryCopilotOptions WithInstructions(string instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
        {
            SummaryPrompt = summaryPrompt;
            return this;
        }

        /// <summary>
        /// Replaces the whole collection, so documents added earlier through WithDocument are
        /// dropped unless the new collection holds them; call this before the adding methods.
        /// </summary>
        public new OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Appends to the inherited collection's TextDocuments without checking for duplicates, so
        /// adding the same document twice keeps both.
        /// </summary>
        public new OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Only the path string is stored; nothing here opens or checks the file.
        /// </summary>
        public new OpenAISummaryCopilotOptions WithDocument(string filePath)
        {
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
        {
            AssistantName = assistantName;
            return this;
        }
    }
}
