/*
 * Configures a summarizing assistant through a fluent builder. Instances come only from the two
 * Create factories because the constructor is private, and each With method stores its value and
 * returns the same instance so calls can chain. The constructor turns the cleanup flag on, and
 * GetEnabled and SetEnabled read and write that flag. SummaryPrompt and AssistantName fall back to
 * texts from ResourceStrings whenever their fields are null or empty. The document methods either
 * swap out the inherited DocumentCollection or append to its text, PDF and path lists.
 */
using System;
using System.Collections.Generic;

namespace DraneZo.AI
{
    public class OpenAISummaryCopilotOptions : OpenAIAssistantCopilotOptionsBase, ISummaryCopilotOptions<OpenAISummaryCopilotOptions>
    {
        private string _assistantName;

        private string _summaryPrompt;

        private bool _shouldCleanupAssistant;

        /// <summary>
        /// Null means unset, and nothing in this class checks the value's range or sign.
        /// </summary>
        private int? _maxPromptTokens;

        /// <summary>
        /// Returns _shouldCleanupAssistant, the cleanup flag, which the constructor sets to true.
        /// </summary>
        internal bool GetEnabled()
        {
            return _shouldCleanupAssistant;
        }

        internal void SetEnabled(bool shouldCleanup)
        {
            _shouldCleanupAssistant = shouldCleanup;
        }

        public int? MaxPromptTokens
        {
            get
            {
                return _maxPromptTokens;
            }
            set
            {
                _maxPromptTokens = value;
            }
        }

        public string SummaryPrompt
        {
            get
            {
                // Reading never yields null or empty. An unset or empty prompt is replaced by a
                // ResourceStrings text on every read while the field stays empty, so assigning an
                // empty string brings the fallback back.
                return string.IsNullOrEmpty(_summaryPrompt) ? ResourceStrings.GetText(-924283369) : _summaryPrompt;
            }
            set
            {
                _summaryPrompt = value;
            }
        }

        public string AssistantName
        {
            get
            {
                // Uses the same fallback rule as SummaryPrompt, with its own ResourceStrings text.
                return string.IsNullOrEmpty(_assistantName) ? ResourceStrings.GetText(-924280652) : _assistantName;
            }
            set
            {
                _assistantName = value;
            }
        }

        /// <summary>
        /// The constructor is private, so callers must go through Create; the cleanup flag starts
        /// true here.
        /// </summary>
        private OpenAISummaryCopilotOptions()
        {
            SetEnabled(true);
        }

        public OpenAISummaryCopilotOptions GetOptions()
        {
            return this;
        }

        public static OpenAISummaryCopilotOptions Create()
        {
            return new OpenAISummaryCopilotOptions();
        }

        /// <summary>
        /// config is invoked directly on the new instance before it is returned, so a null delegate
        /// throws NullReferenceException.
        /// </summary>
        public static OpenAISummaryCopilotOptions Create(Action<OpenAISummaryCopilotOptions> config)
        {
            OpenAISummaryCopilotOptions openAISummaryCopilotOptions = new OpenAISummaryCopilotOptions();
            config(openAISummaryCopilotOptions);
            return openAISummaryCopilotOptions;
        }

        /// <summary>
        /// The new modifier hides the inherited member, so the chain keeps returning this derived
        /// type instead of the base type.
        /// </summary>
        public new OpenAISummaryCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        public new OpenAISummaryCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        public new OpenAISummaryCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        public new OpenAISummaryCopilotOptions WithMaxPromptTokens(int? maxPromptTokens)
        {
            MaxPromptTokens = maxPromptTokens;
            return this;
        }

        public new OpenAISummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        public new OpenAISummaryCopilotOptions WithInstructions(string instructions)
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
        /// Replaces the whole inherited collection, so documents added earlier through the other
        /// With methods are lost unless documentCollection already holds them. Call this one before
        /// any of the adding methods.
        /// </summary>
        public new OpenAISummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            base.DocumentCollection = documentCollection;
            return this;
        }

        /// <summary>
        /// Appends to the current collection's list with no duplicate check, so adding the same
        /// document twice stores it twice.
        /// </summary>
        public new OpenAISummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            base.DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            base.DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            base.DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        public new OpenAISummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            base.DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        /// <summary>
        /// Only the path string is recorded; nothing here opens or checks the file.
        /// </summary>
        public OpenAISummaryCopilotOptions WithDocument(string filePath)
        {
            base.DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        public OpenAISummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            base.DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }

        public OpenAISummaryCopilotOptions WithAssistantName(string assistantName)
        {
            AssistantName = assistantName;
            return this;
        }
    }
}
