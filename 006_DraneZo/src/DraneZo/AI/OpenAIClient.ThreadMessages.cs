using System.Net.Http;
using DraneZo.AI.Common;
using DraneZo.AI.Models.Content;
using DraneZo.AI.Models.Embeddings;
using DraneZo.AI.Models.Files;
using DraneZo.AI.Models.VectorStores;
using DraneZo.AI.Utils;
using DraneZo.AI.Validation;
using DraneZo.Facades;

namespace DraneZo.AI;

/// <summary>
/// OpenAI Client implementation for chat interactions with OpenAI GPT models.
/// </summary>
public partial class OpenAIClient : AIClientBase, IOpenAIClient, IChatClient<OpenAIChatCopilotOptions>, IAIClient, ISummaryClient<OpenAISummaryCopilotOptions>, IImageDescriptionClient<OpenAIImageDescriptionCopilotOptions>, IOcrClient<OpenAIOcrCopilotOptions>
{
	/// <summary>
	/// Attaches multiple files to a vector store in a batch operation.
	/// </summary>
	/// <param name="vectorStoreId">The ID of the vector store to which files are attached.</param>
	/// <param name="request">The batch upload request containing file IDs.</param>
	/// <param name="cancellationToken">Optional cancellation token.</param>
	/// <returns>
	/// Upload session information, including:
	/// <list type="bullet">
	/// <item><description><see cref="VectorStoreFileBatchResponse.Status"/> — Current status of the operation</description></item>
	/// <item><description><see cref="VectorStoreFileBatchResponse.CreatedAt"/> — UNIX timestamp of creation</description></item>
	/// <item><description><see cref="VectorStoreFileBatchResponse.VectorStoreId"/> — ID of the target store</description></item>
	/// </list>
	/// </returns>
	/// <exception cref="DraneZo.AI.Common.AIException">Invalid Api Key or Organization Id provided.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Authorization failed for OpenAI service.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Resource not found (404).</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">General handled API errors from OpenAI.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Unexpected internal errors during request processing.</exception>
	public async Task<VectorStoreFileBatchResponse> CreateVectorStoreFileBatchAsync(string vectorStoreId, VectorStoreFileBatchCreateRequest request, CancellationToken? cancellationToken = null)
	{
		// The context captures the arguments before the disposal and blank checks run. Its methods
		// are passed as delegates so HandleRequestAsync can build the path and send the request
		// without further parameters from this method.
		VectorStoreFileBatchCreateContext context = new VectorStoreFileBatchCreateContext
		{
			Client = this,
			VectorStoreId = vectorStoreId,
			Request = request,
			CancellationToken = cancellationToken
		};
		// Checked before validation, so a disposed client fails with the disposal error even when
		// the store ID is blank.
		AssertDisposed();
		// A blank vector store ID is rejected here, before any request is built, because the ID
		// becomes part of the request path.
		FileExtensionChecker.ValidateNotBlank(context.VectorStoreId, StringDecoder2.GetString(1581214119));
		// HandleRequestAsync receives the send step and the path builder separately; the returned
		// batch response reflects the state at creation, not the finished attachment.
		return await HandleRequestAsync(context.CreateVectorStoreFileBatchAsync2, context.BuildFileBatchPath, context.CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
	}

	/// <summary>
	/// Updates an existing thread resource with new data.
	/// </summary>
	/// <param name="id">Unique ID of the target thread.</param>
	/// <param name="request">Fields to modify - metadata changes.</param>
	/// <param name="cancellationToken">Optional cancellation token for aborting the operation.</param>
	/// <returns>
	/// Updated <see cref="ThreadResponse"/> containing the new thread metadata.
	/// </returns>
	/// <exception cref="DraneZo.AI.Common.AIException">Invalid Api Key or Organization Id provided.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Authorization failed for OpenAI service.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Resource not found (404).</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">General handled API errors from OpenAI.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Unexpected internal errors during request processing.</exception>
	public async Task<ThreadResponse> UpdateThreadAsync(string id, ThreadModifyRequest request, CancellationToken? cancellationToken = null)
	{
		ThreadModifyContext context = new ThreadModifyContext
		{
			Client = this,
			ThreadId = id,
			Request = request,
			CancellationToken = cancellationToken
		};
		// Disposal is checked first, so a disposed client reports that before any argument error.
		AssertDisposed();
		// The thread ID is part of the request path, so a blank value is rejected before any call
		// is made.
		FileExtensionChecker.ValidateNotBlank(context.ThreadId, StringDecoder2.GetString(1581214730));
		return await HandleRequestAsync(context.ModifyThreadAsync2, context.BuildThreadPath, context.CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
	}

	/// <summary>
	/// Retrieves a single run of a conversation thread.
	/// </summary>
	/// <param name="threadId">The ID of the thread the run belongs to.</param>
	/// <param name="runId">The ID of the run to retrieve.</param>
	/// <param name="cancellationToken">Optional cancellation token.</param>
	/// <returns>
	/// The requested <see cref="RunResponse"/>.
	/// </returns>
	/// <exception cref="DraneZo.AI.Common.AIException">Invalid Api Key or Organization Id provided.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Authorization failed for OpenAI service.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Resource not found (404).</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">General handled API errors from OpenAI.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Unexpected internal errors during request processing.</exception>
	public async Task<RunResponse> GetRunAsync(string threadId, string runId, CancellationToken? cancellationToken = null)
	{
		RunRetrievalContext context = new RunRetrievalContext
		{
			Client = this,
			ThreadId = threadId,
			RunId = runId,
			CancellationToken = cancellationToken
		};
		// Disposal is checked before either ID is validated.
		AssertDisposed();
		// The thread ID is checked before the run ID; when both are blank, only the thread ID
		// error is reported.
		FileExtensionChecker.ValidateNotBlank(context.ThreadId, StringDecoder2.GetString(1581214730));
		// A run can only be addressed inside its thread, so both IDs must be non-blank to form the
		// path.
		FileExtensionChecker.ValidateNotBlank(context.RunId, StringDecoder2.GetString(1581214099));
		return await HandleRequestAsync(context.GetRunAsync2, context.BuildRunPath, context.CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
	}

	/// <summary>
	/// Polls the messages of a conversation thread until the first message is from the assistant
	/// and returns that message.
	/// </summary>
	/// <param name="threadId">The ID of the thread whose messages to list.</param>
	/// <param name="queryParameters">Optional query parameters controlling pagination and filtering.</param>
	/// <param name="cancellationToken">Optional cancellation token.</param>
	/// <returns>
	/// The first <see cref="ThreadMessageResponse"/> of the thread once it is from the assistant.
	/// </returns>
	/// <exception cref="DraneZo.AI.Common.AIException">Invalid Api Key or Organization Id provided.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Authorization failed for OpenAI service.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Resource not found (404).</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">General handled API errors from OpenAI.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Unexpected internal errors during request processing.</exception>
	public async Task<ThreadMessageResponse> ListThreadMessagesAsync(string threadId, ThreadMessageListQueryParameters? queryParameters = null, CancellationToken? cancellationToken = null)
	{
		// Checked before the thread ID and before polling starts, so a disposed client never
		// issues a request.
		AssertDisposed();
		// Validated once up front; the polling delegate reuses this same ID on every attempt.
		FileExtensionChecker.ValidateNotBlank(threadId, StringDecoder2.GetString(1581214730));
		// Polls until the first entry of Data is from the assistant, then returns Data[0]. The
		// predicate must only pass when Data holds at least one message, or the index fails. Each
		// poll fetches a fresh page with the same query parameters, so ordering or limit settings
		// decide which message counts as first. Cancellation is the only way out of the loop shown
		// here; a thread with no assistant answer keeps polling.
		return (await PollForCompletionAsync(async delegate
		{
			// Each attempt issues a new request rather than reusing an earlier response, so the
			// predicate always sees the latest state of the thread.
			return await GetThreadMessagesAsync(threadId, queryParameters, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
		}, (ThreadMessageListResponse response) => FirstMessageIsAssistant(response.Data), cancellationToken).ConfigureAwait(continueOnCapturedContext: false)).Data[0];
	}

	/// <summary>
	/// Adds a new message to the specified conversation thread.
	/// </summary>
	/// <param name="threadId">Unique ID of the conversation thread.</param>
	/// <param name="modifyRequest">Content of the message and metadata.</param>
	/// <param name="cancellationToken">Optional cancellation token.</param>
	/// <returns>
	/// Newly created <see cref="ThreadMessageResponse"/>.
	/// </returns>
	/// <exception cref="DraneZo.AI.Common.AIException">Invalid Api Key or Organization Id provided.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Authorization failed for OpenAI service.</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Resource not found (404).</exception>
	/// <exception cref="DraneZo.AI.Common.AIException">Unexpected internal errors during request processing.</exception>
	public async Task<ThreadMessageResponse> CreateThreadMessageAsync(string threadId, ThreadMessageCreateRequest modifyRequest, CancellationToken? cancellationToken = null)
	{
		ThreadMessageCreateContext context = new ThreadMessageCreateContext
		{
			Client = this,
			ThreadId = threadId,
			Request = modifyRequest,
			CancellationToken = cancellationToken
		};
		// Disposal is checked before validating the thread ID.
		AssertDisposed();
		// Only the thread ID is validated here; the message request is passed to the context
		// unchecked.
		FileExtensionChecker.ValidateNotBlank(context.ThreadId, StringDecoder2.GetString(1581214730));
		return await HandleRequestAsync(context.CreateThreadMessageAsync2, context.BuildThreadMessagePath, context.CancellationToken).ConfigureAwait(continueOnCapturedContext: false);
	}
}
