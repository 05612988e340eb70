/*
 * Builds one chat completion request from the summary options, sends it through the Llama client
 * and returns the first reply as the summary text. Each save and document method calls
 * GetSummaryAsync again, so each one makes its own service call, then hands the text to
 * SummaryDocumentBuilder to write a file or build a Document.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo.AI
{
    /// <summary>
    /// Represents an AI-powered copilot that generates summaries from pdf documents using the Llama language model.
    /// </summary>
    public class LlamaSummaryCopilot : ISummaryCopilot, IAICopilot
    {
        private readonly ILlamaClient llamaClient;
        private readonly LlamaSummaryCopilotOptions options;

        /// <summary>
        /// Initializes a new instance of the <see cref="LlamaSummaryCopilot"/> class with the specified Llama client and options.
        /// </summary>
        /// <param name="client">The Llama API client.</param>
        /// <param name="options">The Llama summary copilot options.</param>
        public LlamaSummaryCopilot(ILlamaClient client, ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options)
        {
            this.llamaClient = client;
            // With LlamaSummaryCopilotOptions, GetOptions returns that same instance, so changes
            // made to it after construction show up in later requests.
            this.options = options.GetOptions();
        }

        /// <summary>
        /// Stores only the options; the client field stays unset.
        /// </summary>
        internal LlamaSummaryCopilot(ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options)
        {
            this.options = options.GetOptions();
        }

        public async Task SaveSummaryAsync(string outputFileName, CancellationToken? cancellationToken = default)
        {
            // Defaults the output format to PDF.
            await SaveSummaryAsync(outputFileName, SaveFormat.Pdf, cancellationToken).ConfigureAwait(false);
        }

        public async Task SaveSummaryAsync(string outputFileName, SaveFormat saveFormat, CancellationToken? cancellationToken = default)
        {
            var content = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            await SummaryDocumentBuilder.SaveDocumentAsync(content, outputFileName, saveFormat, cancellationToken).ConfigureAwait(false);
        }

        public async Task<Document> GetSummaryDocumentAsync(CancellationToken? cancellationToken = default)
        {
            var content = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            // Passes null page info to the builder.
            return SummaryDocumentBuilder.CreateDocument(content, null);
        }

        public async Task<Document> GetSummaryDocumentAsync(PageInfo pageInfo, CancellationToken? cancellationToken = default)
        {
            var content = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            return SummaryDocumentBuilder.CreateDocument(content, pageInfo);
        }

        public async Task<string> GetSummaryAsync(CancellationToken? cancellationToken = default)
        {
            var request = new LlamaChatCompletionRequest
            {
                Model = options.Model,
                MaxTokens = options.MaxCompletionTokens,
                Temperature = options.Temperature,
                Messages = new List<ChatMessage>()
            };

            // Only null skips the system message; an empty string is still sent.
            if (options.SystemInstructions != null)
            {
                request.Messages.Add(ChatMessage.FromSystem(options.SystemInstructions));
            }

            // SummaryPrompt falls back to the default template when null or empty, so a user
            // message is always added.
            request.Messages.Add(ChatMessage.FromUser(options.SummaryPrompt));

            // Document text is appended after the prompt, so the order is system, prompt, then
            // documents.
            var documentContext = await DocumentTextExtractor.ExtractMessagesAsync(options.DocumentCollection, cancellationToken).ConfigureAwait(false);
            request.Messages.AddRange(documentContext);

            var response = await llamaClient.CreateCompletionAsync(request, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessful)
            {
                // A failed response becomes an AICopilotException whose message has a header
                // prepended.
                throw new AICopilotException(TextFormatter.PrependHeader(response.ErrorMessage));
            }

            // Only the first choice is used; with no choices the summary is an empty string.
            if (response.Choices != null && response.Choices.Count > 0)
            {
                return response.Choices[0].Message.Content;
            }

            return string.Empty;
        }

        public bool HasContext => false;
    }
}
