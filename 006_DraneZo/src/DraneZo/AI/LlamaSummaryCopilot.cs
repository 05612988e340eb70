/*
 * Builds a single chat-completion request from the options and the document context, sends it
 * through ILlamaClient, and returns the text of the reply's first choice as the summary. The save
 * and document-returning methods each call GetSummaryAsync first and then pass the text to
 * PdfDocumentHelper. As a result, every call makes a fresh request and nothing is cached between
 * calls. Options are fetched once in the constructor, and their values are read again on each
 * request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

namespace DraneZo.AI
{
    public class LlamaSummaryCopilot : ISummaryCopilot, IAICopilot
    {
        readonly ILlamaClient _client;
        readonly LlamaSummaryCopilotOptions _options;

        public LlamaSummaryCopilot(ILlamaClient client, ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options)
        {
            _client = client;
            _options = options.GetOptions();
        }

        internal LlamaSummaryCopilot(ISummaryCopilotOptions<LlamaSummaryCopilotOptions> options)
        {
            _options = options.GetOptions();
        }

        /// <summary>
        /// Uses SaveFormat.Pdf by delegating to the overload that takes a format.
        /// </summary>
        public async Task SaveSummaryAsync(
            string outputFileName,
            System.Threading.CancellationToken? cancellationToken = null)
        {
            await SaveSummaryAsync(outputFileName, SaveFormat.Pdf, cancellationToken).ConfigureAwait(false);
        }

        public async Task SaveSummaryAsync(
                string outputFileName,
            SaveFormat saveFormat,
            System.Threading.CancellationToken? cancellationToken = null)
        {
            var content = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            await PdfDocumentHelper.SaveAsync2(content, outputFileName, saveFormat, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Passes null page info to LoadFromFile; the overload below lets the caller supply one.
        /// </summary>
        public async Task<Document> GetSummaryDocumentAsync(System.Threading.CancellationToken? cancellationToken = null)
        {
            var content = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            return PdfDocumentHelper.LoadFromFile(content, null);
        }
        
        public async Task<Document> GetSummaryDocumentAsync(PageInfo pageInfo, System.Threading.CancellationToken? cancellationToken = null)
        {
            var content = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            return PdfDocumentHelper.LoadFromFile(content, pageInfo);
        }
        
        public async Task<string> GetSummaryAsync(System.Threading.CancellationToken? cancellationToken = null)
        {
            // Each call starts a new message list, so no messages from earlier requests carry
            // over.
            var request = new LlamaChatCompletionRequest
            {
                Model = _options.Model,
                MaxTokens = _options.MaxCompletionTokens,
                Temperature = _options.Temperature,
                Messages = new List<ChatMessage>(),
            };

            // Message order is the system instructions (only when set), then the summary prompt as
            // a user message, then the document context after the prompt.
            if (_options.SystemInstructions != null)
                request.Messages.Add(ChatMessage.FromSystem(_options.SystemInstructions));

            request.Messages.Add(ChatMessage.FromUser(_options.SummaryPrompt));
            // Context messages are loaded from the options' DocumentCollection on every call, so
            // documents added to the options after construction are included.
            var context = await DocumentLoader6.GetChatMessagesAsync(_options.DocumentCollection, cancellationToken)
                .ConfigureAwait(false);
            request.Messages.AddRange(context);

            var response = await _client.CreateCompletionAsync(request, cancellationToken).ConfigureAwait(false);
            // A failed response throws AICopilotException carrying the error message passed
            // through TextFormatter5.DecorateText. A successful response with a null or empty
            // choice list returns an empty string instead of throwing.
            if (!response.IsSuccessful)
                throw new AICopilotException(TextFormatter5.DecorateText(response.ErrorMessage));
            // Only the first choice is used; any further choices are ignored.
            if (response.Choices != null && response.Choices.Count > 0)
                return response.Choices[0].Message.Content;

            return string.Empty;
        }

        /// <summary>
        /// Reports false because each GetSummaryAsync builds its message list anew and keeps
        /// nothing between calls.
        /// </summary>
        public bool HasContext => false;
    }
}
