using System;
using System.Threading;
using System.Threading.Tasks;
using SaveFormat = DraneZo.SaveFormat;

namespace DraneZo.AI
{
    /// <summary>
    /// OpenAI implementation of <see cref="ISummaryCopilot"/> with support for different save formats.
    /// </summary>
    public class OpenAISummaryCopilot : ISummaryCopilot, IAICopilot
    {
        private readonly OpenAISummaryCopilotOptions _options;
        private readonly IOpenAIClient _client;
        /// <summary>
        /// Set only by the internal constructor; when non-null it replaces the OpenAI summarizer,
        /// and the client field stays null.
        /// </summary>
        private readonly IDocumentClassifier _copilotForTest;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenAISummaryCopilot"/> class.
        /// </summary>
        /// <param name="client"> IOpenAIClient.</param>
        /// <param name="options">Summary copilot options.</param>
        public OpenAISummaryCopilot(IOpenAIClient client, ISummaryCopilotOptions<OpenAISummaryCopilotOptions> options)
        {
            // Options are resolved once at construction, so later changes to the source object are
            // seen only if GetOptions returns the same instance.
            _options = options.GetOptions();
            _client = client;
        }

        /// <summary>
        /// This constructor leaves the client null; GetSummaryAsync still builds an uploader and
        /// session from that null client before choosing the injected classifier.
        /// </summary>
        internal OpenAISummaryCopilot(IDocumentClassifier copilot, ISummaryCopilotOptions<OpenAISummaryCopilotOptions> options)
        {
            _options = options.GetOptions();
            _copilotForTest = copilot;
        }

        /// <summary>
        /// Generates summary asynchronously and saves it to the specified file.
        /// </summary>
        /// <param name="outputFileName">Output file path.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>Task.</returns>
        public async Task SaveSummaryAsync(string outputFileName, CancellationToken? cancellationToken = null)
        {
            // With no format given, the summary is saved as PDF.
            await SaveSummaryAsync(outputFileName, SaveFormat.Pdf, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Generates a summary asynchronously with the specified save format.
        /// </summary>
        /// <param name="outputFileName">Output file path</param>
        /// <param name="saveFormat">Desired SaveFormat (Markdown, PDF, etc.)</param>
        /// <param name="cancellationToken">Optional cancellation token</param>
        /// <returns>Task.</returns>
        public async Task SaveSummaryAsync(string outputFileName, SaveFormat saveFormat, CancellationToken? cancellationToken = null)
        {
            var summary = await GetSummaryAsync(cancellationToken).ConfigureAwait(false);
            // The summary is fully generated before anything is written, so a failed or cancelled
            // request leaves no output file.
            await PdfDocumentHelper.SaveAsync2(summary, outputFileName, saveFormat, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Generates summary asynchronously and return Document object.
        /// </summary>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>Task.</returns>
        public async Task<Document> GetSummaryDocumentAsync(CancellationToken? cancellationToken = null)
        {
            var content = await GetSummaryAsync(cancellationToken)
                    .ConfigureAwait(false);
            // A null page info lets the helper use its own page layout.
            return PdfDocumentHelper.LoadFromFile(content, null);
        }

        /// <summary>
        /// Asynchronously retrieves the summary document for the specified page.
        /// </summary>
        /// <param name="pageInfo">The page info to retrieve the summary document for.</param>
        /// <param name="cancellationToken">The optional cancellation token.</param>
        public async Task<Document> GetSummaryDocumentAsync(PageInfo pageInfo, CancellationToken? cancellationToken = null)
        {
            var content = await GetSummaryAsync(cancellationToken)
                .ConfigureAwait(false);
            return PdfDocumentHelper.LoadFromFile(content, pageInfo);
        }

        /// <summary>
        /// Generate summary using OpenAI API.
        /// </summary>
        /// <param name="cancellationToken">Optional cancelation token.</param>
        /// <returns>Task.</returns>
        public async Task<string> GetSummaryAsync(CancellationToken? cancellationToken = null)
        {

            // The uploader and session are created per call, so each summary request starts fresh.
            var fileUploader = new CopilotFileUploader(
                _client, 
                CopilotMessages.GetMessage(CopilotMessages.Messages.SummarySystemMessage), 
                512.0, 
                _options.IsEnabled());
            var assistantSession = new AssistantSession2(_client);
            // The injected classifier, when present, takes precedence over the OpenAI summarizer.
            var chatCopilot = _copilotForTest ?? new OpenAiSummarizer(fileUploader, assistantSession, _options);

            // The document collection is read at call time, so documents added to the options
            // after construction are included.
            return await chatCopilot.ClassifyAsync(_options.DocumentCollection, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public bool HasContext => false;
    }
}
