/*
 * Builds a summary of a set of documents by sending one chat completion request to an AI client,
 * then returns the first answer as text or turns it into a document or a saved file. An options
 * object holds the model, sampling limits, system instructions, summary prompt and documents, and
 * it is filled through the fluent With methods or a Create callback. The copilot reads the options
 * once through GetOptions in its constructor. For a LlamaSummaryCopilotOptions, GetOptions returns
 * that same object, so later changes still reach later calls. Every summary method goes through
 * GetSummaryAsync.
 */
namespace DraneZo.AI {
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    public  abstract class LlamaCopilotOptionsBase
    {
        private string model;
        private DocumentCollection documentCollection;

        /// <summary>
        /// Falls back to the LlamaModels default whenever the stored value is null or empty, so
        /// assigning an empty string restores the default instead of sending an empty model name.
        /// </summary>
        public virtual string Model
        {
            get
            {
                if (string.IsNullOrEmpty(model))
                {
                    return LlamaModels.Llama13BChat;
                }

                return model;
            }
            set => model = value;
        }

        public double? Temperature { get; set; }

        public double? TopP { get; set; }

        public int? MaxCompletionTokens { get; set; }

        public string SystemInstructions { get; set; }

        /// <summary>
        /// The collection is created lazily on first read, so the WithDocument helpers can add to
        /// it without the caller making one; assigning null makes the next read create a fresh
        /// empty collection.
        /// </summary>
        public DocumentCollection DocumentCollection
        {
            get => documentCollection ??= new DocumentCollection();
            set => documentCollection = value;
        }
    }

    public  static class LlamaModels
    {
        /// <summary>
        /// Expression-bodied, so each access calls the string table again rather than caching the
        /// value.
        /// </summary>
        public  static string Llama13BChat => StringTable.GetString(-567085298);
    }

    /// <summary>
    /// Implementation of ISummaryCopilot as a wrapper for a Copilot interface.
    /// </summary>
    public  class LlamaSummaryCopilot : ISummaryCopilot, IAICopilot {
        private readonly ILlamaClient client;
        private readonly LlamaSummaryCopilotOptions options;

        /// <summary>
        /// Constructor is intended for DI purpose.
        /// </summary>
        /// <param name="client">AI client</param>
        /// <param name="options">Options for configuring AI requests for text summarization</param>
        public LlamaSummaryCopilot(ILlamaClient client, ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options) {
            this.client = client;
            this.options = options.GetOptions();
        }
        internal LlamaSummaryCopilot(ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options) {
            this.options = options.GetOptions();
        }
        /// <summary>
        /// Defaults the format to Pdf. Each call asks the client for a new summary, since nothing
        /// is cached between calls.
        /// </summary>
        public async Task SaveSummaryAsync(string outputFileName, CancellationToken? cancellationToken = null) {
            await SaveSummaryAsync(outputFileName, SaveFormat.Pdf, cancellationToken).ConfigureAwait(false);
        }
        public async Task SaveSummaryAsync(string outputFileName, SaveFormat saveFormat, CancellationToken? cancellationToken = null) {
            var summary = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            await SummaryDocuments.SaveSummaryAsync(summary, outputFileName, saveFormat, cancellationToken).ConfigureAwait(false);
        }
        /// <summary>
        /// Passes null for the page info; the overload below lets the caller supply one.
        /// </summary>
        public async Task<Document> GetSummaryDocumentAsync(CancellationToken? cancellationToken = null) {
            var summary = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            return SummaryDocuments.GetSummaryDocument(summary, null);
        }
        public async Task<Document> GetSummaryDocumentAsync(PageInfo pageInfo, CancellationToken? cancellationToken = null) {
            var summary = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            return SummaryDocuments.GetSummaryDocument(summary, pageInfo);
        }
        public async Task<string> GetSummaryAsync(CancellationToken? cancellationToken = null) {
            // Built fresh on every call from the current options, so option changes made between
            // calls take effect.
            var request = new LlamaChatCompletionRequest {
                Model = options.Model,
                MaxTokens = options.MaxCompletionTokens,
                Temperature = options.Temperature,
                Messages = new List<ChatMessage>()
            };
            // A null value adds no system message, but an empty string still adds one, unlike the
            // model and prompt, which fall back to defaults on empty.
            if (options.SystemInstructions != null) {
                request.Messages.Add(ChatMessage.FromSystem(options.SystemInstructions));
            }
            // SummaryPrompt never yields null or empty, because its getter substitutes the table
            // default, so the user prompt is always present.
            request.Messages.Add(ChatMessage.FromUser(options.SummaryPrompt));

            // Document messages follow the prompt, giving the order system instructions, prompt,
            // then the document messages.
            var documents = await DocumentMessageBuilder.ToMessages(options.DocumentCollection, cancellationToken).ConfigureAwait(false);
            request.Messages.AddRange(documents);

            var response = await client.CreateCompletionAsync(request, cancellationToken).ConfigureAwait(false);
            // An unsuccessful response becomes an AICopilotException carrying the formatted error
            // message, so no partial text is returned.
            if (!response.IsSuccessful) {
                throw new AICopilotException(ErrorFormatter.Format(response.ErrorMessage));
            }

            // A null or empty choice list yields an empty string rather than an error; with
            // several choices, only the first one's content is used.
            var result = string.Empty;
            if (response.Choices != null && response.Choices.Count > 0) {
                result = response.Choices[0].Message.Content;
            }
            return result;
        }
        public bool HasContext => false;
    }

    public class LlamaSummaryCopilotOptions : LlamaCopilotOptionsBase, ISummaryCopilotOptions<LlamaSummaryCopilotOptions> {
        private string summaryPrompt;

        public string SummaryPrompt {
            // Uses the same fallback as Model: a null or empty value returns the table default.
            get => string.IsNullOrEmpty(summaryPrompt) ? StringTable.GetString(-567085285) : summaryPrompt;
            set => summaryPrompt = value;
        }
        /// <summary>
        /// Returns this instance itself, which is why the copilot and the caller share one options
        /// object.
        /// </summary>
        public LlamaSummaryCopilotOptions GetOptions() {
            return this;
        }
        public static LlamaSummaryCopilotOptions Create() {
            return new LlamaSummaryCopilotOptions();
        }
        /// <summary>
        /// Runs the callback on a new instance before returning it; a null callback throws
        /// NullReferenceException at Invoke.
        /// </summary>
        public static LlamaSummaryCopilotOptions Create(System.Action<LlamaSummaryCopilotOptions> config) {
            var options = new LlamaSummaryCopilotOptions();
            config.Invoke(options);
            return options;
        }
        public LlamaSummaryCopilotOptions WithModel(string model) {
            Model = model;
            return this;
        }
        public LlamaSummaryCopilotOptions WithTemperature(double? temperature) {
            Temperature = temperature;
            return this;
        }
        public LlamaSummaryCopilotOptions WithTopP(double? topP) {
            TopP = topP;
            return this;
        }
        public LlamaSummaryCopilotOptions WithMaxCompletionTokens(int? maxCompletionTokens) {
            MaxCompletionTokens = maxCompletionTokens;
            return this;
        }
        public LlamaSummaryCopilotOptions WithInstructions(string instructions) {
            SystemInstructions = instructions;
            return this;
        }
        public LlamaSummaryCopilotOptions WithSummaryPrompt(string summaryPrompt) {
            SummaryPrompt = summaryPrompt;
            return this;
        }
        /// <summary>
        /// Replaces the whole collection, dropping any documents added earlier through the
        /// single-item or list methods, so call it before them.
        /// </summary>
        public LlamaSummaryCopilotOptions WithDocuments(DocumentCollection documentCollection) {
            DocumentCollection = documentCollection;
            return this;
        }
        /// <summary>
        /// Appends to the lazily created collection, so text, PDF and path documents accumulate
        /// across calls.
        /// </summary>
        public LlamaSummaryCopilotOptions WithDocument(TextDocument textDocument) {
            DocumentCollection.TextDocuments.Add(textDocument);
            return this;
        }
        public LlamaSummaryCopilotOptions WithDocuments(List<TextDocument> textDocuments) {
            DocumentCollection.TextDocuments.AddRange(textDocuments);
            return this;
        }
        public LlamaSummaryCopilotOptions WithDocument(PdfDocument pdfDocument) {
            DocumentCollection.PdfDocuments.Add(pdfDocument);
            return this;
        }
        public LlamaSummaryCopilotOptions WithDocuments(List<PdfDocument> pdfDocuments) {
            DocumentCollection.PdfDocuments.AddRange(pdfDocuments);
            return this;
        }
        public LlamaSummaryCopilotOptions WithDocument(string filePath) {
            DocumentCollection.DocumentPaths.Add(filePath);
            return this;
        }
        public LlamaSummaryCopilotOptions WithDocuments(List<string> filePaths) {
            DocumentCollection.DocumentPaths.AddRange(filePaths);
            return this;
        }
    }
}
