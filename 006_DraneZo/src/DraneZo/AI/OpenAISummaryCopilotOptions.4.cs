/*
 * Builds the settings for a summarizing assistant. Instances come only from the static Create
 * factories, which can run a configuration callback. They are then refined by chained With
 * methods, each of which changes this same object and returns it. SummaryPrompt and AssistantName
 * fall back to StringsStore defaults whenever their stored value is null or empty. The document
 * methods add text documents, PDF documents or file paths to the DocumentCollection member that
 * this class uses but does not declare.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
    {
        private string assistantName;
        private string summaryPrompt;
        private bool deleteOnFinished = true;
        private int? maxPromptTokens;

        private OpenAISummaryCopilotOptions() { }

        /// <summary>
        /// Both methods read and write the deleteOnFinished field, which starts as true, so a new
        /// instance reports enabled until SetEnabled(false) is called.
        /// </summary>
        internal bool IsEnabled() => this.deleteOnFinished;
        internal void SetEnabled(bool value) => deleteOnFinished = value;
        public int? MaxPromptTokens { get => maxPromptTokens; set { maxPromptTokens = value; } }
        /// <summary>
        /// Gets or sets summary prompt.
        /// </summary>
        public string SummaryPrompt { get => !string.IsNullOrEmpty(summaryPrompt) ? summaryPrompt : StringsStore.DefaultRequestPrompt; set => summaryPrompt = value; }
        /// <summary>
        /// Gets or sets name of summarizing assistant.
        /// </summary>
        public string AssistantName { get => !string.IsNullOrEmpty(assistantName) ? assistantName : StringsStore.DefaultAssistantName; set => assistantName = value; }


        /// <summary>
        /// Returns this same instance rather than a copy, so changes made through either reference
        /// are shared.
        /// </summary>
        public OpenAISummaryCopilotOptions GetOptions()
        {
            return this;
        }

        public static OpenAISummaryCopilotOptions Create()
        {
            return new OpenAISummaryCopilotOptions();
        }

        /// <summary>
        /// The callback runs on the new instance before it is returned, so With calls chained
        /// afterwards override what the callback set.
        /// </summary>
        public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
        {
            var options = new OpenAISummaryCopilotOptions();
            config.Invoke(options);
            return options;
        }

        #region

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
            this.MaxPromptTokens = maxPromptTokens;
            return this;
        }
        public OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            this.MaxCompletionTokens = maxCompletionTokens;
            return this;
        }
        public OpenAISummaryCopilotOptions WithInstructions(string instructions)
        {
            this.SystemInstructions = instructions;
            return this;
        }

        public OpenAISummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
        {
            this.SummaryPrompt = summaryPrompt;
            return this;
        }

        /// <summary>
        /// Replaces the collection reference, so anything added earlier through the WithDocument
        /// overloads is no longer held by these options.
        /// </summary>
        public OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            this.DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// This overload and the ones below append to the current collection instead of replacing
        /// it, and they do not check for duplicates.
        /// </summary>
        public OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            this.DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            this.DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            this.DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            this.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// The path is stored as given, and nothing here checks that the file exists.
        /// </summary>
        public OpenAISummaryCopilotOptions WithDocument(string filePath)
        {
            this.DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            this.DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        /// <summary>
        /// Passing null or an empty string makes AssistantName return the default name on the next
        /// read.
        /// </summary>
        public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
        {
            this.AssistantName = assistantName;
            return this;
        }


        #endregion
    }
}
