/*
 * Holds the settings for a summary copilot and builds them fluently. Instances come only from the
 * Create factories, since the constructor is private. Each With method writes one setting and
 * returns the same instance, so a chain of calls edits a single shared object. The prompt and
 * assistant name fall back to built-in text whenever they are unset or empty. The document methods
 * either swap in a whole DocumentCollection or add items to the one already held.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DraneZo.AI
{
    public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
    {
        private string? _assistantName;
        private string? _summaryPrompt;

        /// <summary>
        /// Set to true in the constructor; the internal accessors let other library code read or
        /// reset it later.
        /// </summary>
        private bool _isInitialized;
        private int? _maxPromptTokens;

        /// <summary>
        /// Private, so callers must use Create, which always yields an instance already marked
        /// initialized.
        /// </summary>
        private OpenAISummaryCopilotOptions() 
        {
            SetInitialized(true);
        }

        internal bool IsInitialized()
        {
            return this._isInitialized;
        }

        internal void SetInitialized(bool value)
        {
            _isInitialized = value;
        }

        public int? MaxPromptTokens
        {
            get => _maxPromptTokens;
            set => _maxPromptTokens = value;
        }

        public string SummaryPrompt
        {
            // Both null and "" return the default prompt, so assigning an empty string restores
            // the default rather than clearing it.
            get => string.IsNullOrEmpty(_summaryPrompt) ? "Summarise the following document" : _summaryPrompt;
            set => _summaryPrompt = value;
        }

        public string AssistantName
        {
            get => string.IsNullOrEmpty(_assistantName) ? "Summary Copilot: DraneZo" : _assistantName;
            set => _assistantName = value;
        }

        /// <summary>
        /// Hides the base GetOptions and returns this same instance with its concrete type, not a
        /// copy.
        /// </summary>
        public new OpenAISummaryCopilotOptions GetOptions()
        {
            return this;
        }

        public static OpenAISummaryCopilotOptions Create()
        {
            return new OpenAISummaryCopilotOptions();
        }

        public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
        {
            var options = new OpenAISummaryCopilotOptions();
            // The callback mutates the new instance before it is returned; if it throws, the
            // exception propagates and no options are returned.
            config(options);

            return options;
        }

        /// <summary>
        /// Returns this, so WithModel("x").WithTopP(0.9) sets both values on one object.
        /// </summary>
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

        public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            // Replaces the whole collection, so any documents added earlier through the other
            // overloads are dropped from these options.
            DocumentCollection = documentCollection;
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            // Appends to whatever collection is current without checking for duplicates; adding
            // the same document twice stores it twice.
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocument(string filePath)
        {
            // Only the path string is stored here; the file is not opened or checked at this
            // point.
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
        {
            AssistantName = assistantName;
            return this;
        }
    }
}
