using DraneZo;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo.AI
{
    /// <summary>
    /// Implements an OpenAI-based chat copilot that returns LLM responses as text
    /// or saves them as PDF or text files.
    /// </summary>
    public class OpenAIChatCopilot : IChatCopilot, IAICopilot
    {
        private readonly IThreadClient _assistantCopilot;

        /// <summary>
        /// Initializes a new instance of the OpenAIChatCopilot class
        /// using the specified OpenAI client and copilot options.
        /// </summary>
        /// <param name="client">
        /// The OpenAI client used to communicate with the LLM.
        /// </param>
        /// <param name="options">
        /// Configuration options for the copilot.
        /// </param>
        /// <example>
        /// <code>
        /// IChatCopilot copilot = new OpenAIChatCopilot(
        ///     client,
        ///     new OpenAIChatCopilotOptions()
        /// );
        /// </code>
        /// </example>
        public OpenAIChatCopilot(IOpenAIClient client, IChatCopilotOptions<OpenAIChatCopilotOptions> options)
        {
            var coreOptions = options.GetOptions();
            // 512d and the IsInitialized result are passed straight through to the uploader; the
            // looked-up string is used as given and should not be reinterpreted here.
            var assistantCreateRequest = new CopilotFileUploader(client, MessageLookup.GetString(1581214178), 512d, coreOptions.IsInitialized());
            var filesApiFacade = new AssistantSession2(client);
            var vectorStoreApiFacade = new OpenAiResourceManager(client);
            // The session receives the uploader, resource manager and the AssistantSession2
            // instance in that order; keep the argument order, since the local names do not match
            // the types they hold.
            _assistantCopilot = new AssistantSession(assistantCreateRequest, vectorStoreApiFacade, filesApiFacade, coreOptions);
        }

        /// <summary>
        /// Lets callers supply an already-built thread client instead of the one the public
        /// constructor wires up from an OpenAI client.
        /// </summary>
        internal OpenAIChatCopilot(IThreadClient assistantCopilot)
        {
            _assistantCopilot = assistantCopilot;
        }

        /// <summary>
        /// Sends a single message to the LLM and returns the response.
        /// </summary>
        /// <param name="message">User message.</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        /// <returns>The text content of the LLM response.</returns>
        public async Task<string> GetResponseAsync(string message, CancellationToken? cancellationToken = null)
        {
            // Wraps the single message in a one-element list so both overloads share the same
            // request path.
            return await GetResponseAsync(new List<string> { message }, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends multiple messages as a single thread message (each becomes a text content part) and returns the response.
        /// </summary>
        /// <param name="messages">User messages.</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        /// <returns>The text content of the LLM response.</returns>
        public async Task<string> GetResponseAsync(List<string> messages, CancellationToken? cancellationToken = null)
        {
            // One content part is built per input string, kept in input order. An empty list still
            // produces a single user message, just with no content parts.
            List<MessageContentRequest> contentList = new List<MessageContentRequest>();
            foreach (var m in messages)
                contentList.Add(MessageContentRequest.CreateTextContent(m));

            var request = ThreadMessageCreateRequest.FromUser().WithContents(contentList);
            // All parts go out as one user thread message, so three strings give one message with
            // three text parts, not three separate messages.
            return await _assistantCopilot.CreateRunAsync(new List<ThreadMessageCreateRequest> { request }, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a single message and saves the response as a PDF file.
        /// </summary>
        /// <param name="message">User message.</param>
        /// <param name="outputFileName">Path for the output PDF.</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        public async Task SaveResponseAsync(string message, string outputFileName, CancellationToken? cancellationToken = null)
        {
            // The response is fully received before any file is written; a failed or cancelled
            // request leaves no output file from this call.
            var response = await GetResponseAsync(message, cancellationToken).ConfigureAwait(false);
            // The format is fixed to Pdf here; the overload taking a SaveFormat is the only way to
            // get Text output for a single message.
            await PdfDocumentHelper.SaveAsync2(response, outputFileName, SaveFormat.Pdf, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends a single message and saves the response in the specified format.
        /// </summary>
        /// <param name="message">User message.</param>
        /// <param name="outputFileName">Path for the output file.</param>
        /// <param name="saveFormat">Output format (Text or Pdf).</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        public async Task SaveResponseAsync(string message, string outputFileName, SaveFormat saveFormat, CancellationToken? cancellationToken = null)
        {
            var response = await GetResponseAsync(message, cancellationToken).ConfigureAwait(false);
            await PdfDocumentHelper.SaveAsync2(response, outputFileName, saveFormat, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends multiple messages and saves the response as a PDF file.
        /// </summary>
        /// <param name="messages">User messages.</param>
        /// <param name="outputFileName">Path for the output PDF.</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        public async Task SaveResponseAsync(List<string> messages, string outputFileName, CancellationToken? cancellationToken = null)
        {
            // Same flow as the single-message PDF overload, but all messages travel in one thread
            // message.
            var response = await GetResponseAsync(messages, cancellationToken).ConfigureAwait(false);
            await PdfDocumentHelper.SaveAsync2(response, outputFileName, SaveFormat.Pdf, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Sends multiple messages and saves the response in the specified format.
        /// </summary>
        /// <param name="messages">User messages.</param>
        /// <param name="outputFileName">Path for the output file.</param>
        /// <param name="saveFormat">Output format (Text or Pdf).</param>
        /// <param name="cancellationToken">An optional cancellation token.</param>
        public async Task SaveResponseAsync(List<string> messages, string outputFileName, SaveFormat saveFormat, CancellationToken? cancellationToken = null)
        {
            var response = await GetResponseAsync(messages, cancellationToken).ConfigureAwait(false);
            await PdfDocumentHelper.SaveAsync2(response, outputFileName, saveFormat, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Saves the current chat context to disk, so the conversation can be resumed later.
        /// </summary>
        /// <param name="jsonFilePath">
        /// The path where the context file will be saved (JSON format).
        /// </param>
        /// <param name="cancellationToken">
        /// An optional cancellation token that can be used to cancel the operation.
        /// </param>
        public async Task SaveContextAsync(string jsonFilePath, CancellationToken? cancellationToken)
        {
            // Persists the context through the thread client so a later session can resume the
            // same conversation.
            await _assistantCopilot.SaveChatContextAsync(jsonFilePath, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes the current chat context.
        /// </summary>
        /// <param name="cancellationToken">
        /// An optional cancellation token that can be used to cancel the operation.
        /// </param>
        public async Task DeleteContextAsync(CancellationToken? cancellationToken)
        {
            // Deleting the context is done by cancelling the run on the thread client; no file or
            // stored context is removed by this method itself.
            await _assistantCopilot.CancelRunAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets whether this copilot maintains chat context between requests. Always <c>true</c>.
        /// </summary>
        public bool HasContext => true;
    }
}
