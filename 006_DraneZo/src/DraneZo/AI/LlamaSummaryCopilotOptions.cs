/*
 * Holds the settings LlamaSummaryCopilot reads when building a request: model, sampling values,
 * token limit, system instructions, summary prompt and the documents to summarize. Every With
 * method changes this instance and returns it, so calls can be chained. GetOptions also returns
 * this same instance, so the copilot shares the object rather than a copy, and later changes show
 * up on its next request.
 */
using System.Collections.Generic;

namespace DraneZo.AI
{
    public class LlamaSummaryCopilotOptions
        : LlamaCopilotOptionsBase, ISummaryCopilotOptions<LlamaSummaryCopilotOptions>
    {
        /// <summary>
        /// Null or empty means unset, in which case the getter supplies a default.
        /// </summary>
        string? _summaryPrompt;

        public string SummaryPrompt
        {
            // An empty string counts as unset, so assigning "" does not give an empty prompt; the
            // getter returns the StringDecoder2 value for a fixed key instead.
            get => string.IsNullOrEmpty(_summaryPrompt) ? StringDecoder2.GetString(1581212659) : _summaryPrompt;
            set => _summaryPrompt = value;
        }

        public LlamaSummaryCopilotOptions GetOptions() => this;

        public static LlamaSummaryCopilotOptions Create() => new LlamaSummaryCopilotOptions();

        /// <summary>
        /// Runs config on the new instance before returning it; if config throws, the exception
        /// propagates and no instance is returned.
        /// </summary>
        public static LlamaSummaryCopilotOptions Create(System.Action<LlamaSummaryCopilotOptions> config)
        {
            var options = new LlamaSummaryCopilotOptions();
            config(options);
            return options;
        }

        public LlamaSummaryCopilotOptions WithModel(string model)
        {
            Model = model;
            return this;
        }

        public LlamaSummaryCopilotOptions WithTemperature(double? temperature)
        {
            Temperature = temperature;
            return this;
        }

        public LlamaSummaryCopilotOptions WithTopP(double? topP)
        {
            TopP = topP;
            return this;
        }

        public LlamaSummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens)
        {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }

        public LlamaSummaryCopilotOptions WithInstructions(string? instructions)
        {
            SystemInstructions = instructions;
            return this;
        }

        public LlamaSummaryCopilotOptions WithSummaryPrompt(string summaryPrompt)
        {
            SummaryPrompt = summaryPrompt;
            return this;
        }

        /// <summary>
        /// Assigns DocumentCollection itself, while the single-item and list overloads below add to
        /// whichever collection is assigned at that moment. Calling this after them therefore
        /// points the options at a different collection than the one those additions went into,
        /// unless the same object is passed.
        /// </summary>
        public LlamaSummaryCopilotOptions WithDocuments(DocumentCollection documentCollection)
        {
            DocumentCollection = documentCollection;
            return this; 
        }

        /// <summary>
        /// Text documents, PDF documents and file paths go into three separate lists of the
        /// collection, and nothing here stops the same item from being added twice.
        /// </summary>
        public LlamaSummaryCopilotOptions WithDocument(TextDocument textDocument)
        {
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }

        public LlamaSummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments)
        {
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }

        public LlamaSummaryCopilotOptions WithDocument(PdfDocument pdfDocument)
        {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }

        public LlamaSummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments)
        {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }

        public LlamaSummaryCopilotOptions WithDocument(string filePath)
        {
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }

        public LlamaSummaryCopilotOptions WithDocuments(List<string> filePaths)
        {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }
    }
}
