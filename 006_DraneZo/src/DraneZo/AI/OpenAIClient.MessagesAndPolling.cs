namespace DraneZo.AI;

using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using DraneZo.AI.Models.Responses;
using DraneZo.AI.Models.Requests;
using DraneZo.AI.Models.Requests.MethodSpecific;
using DraneZo.AI.Models.Requests.MethodSpecific.SummarizeCopilot;

/// <summary>
/// OpenAI API client implementation
/// </summary>
public partial class OpenAIClient : AIClientBase, IOpenAIClient, IChatClient<OpenAIChatCopilotOptions>, IAIClient, ISummaryClient<OpenAISummaryCopilotOptions>, IImageDescriptionClient<OpenAIImageDescriptionCopilotOptions>, IOcrClient<OpenAIOcrCopilotOptions>
{
	// Message operations

	/// <summary>
	/// Modify a message in a thread asynchronously
	/// </summary>
	/// <param name="threadId">Thread ID</param>
	/// <param name="messageId">Message ID</param>
	/// <param name="request">Message modification request</param>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <returns>Modified message</returns>
	public async Task<ThreadMessageResponse> ModifyMessageAsync(string threadId, string messageId, ThreadMessageModifyRequest request, CancellationToken? cancellationToken = null)
	{
		// Disposal is checked before argument validation, so a disposed client reports that first
		// even when the IDs are blank.
		AssertDisposed();
		// Both IDs are interpolated into the URL path unescaped, so blank values are rejected
		// before any request is built.
		FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
		FileExtensionChecker.ValidateNotBlank(messageId, nameof(messageId));
		// The same path shape is used for delete; here a POST with the request body modifies the
		// message rather than replacing the thread.
		return await HandleRequestAsync(
			() => this._apiService.SendPostRequestAsync<ThreadMessageResponse>($"threads/{threadId}/messages/{messageId}", request, cancellationToken),
			errorMessage => $"Failed to modify message '{messageId}' in thread '{threadId}': {errorMessage}",
			cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Delete a message in a thread asynchronously
	/// </summary>
	/// <param name="threadId">Thread ID</param>
	/// <param name="messageId">Message ID</param>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <returns>Deletion status</returns>
	public async Task<DeleteStatusResponse> DeleteMessageAsync(string threadId, string messageId, CancellationToken? cancellationToken = null)
	{
		AssertDisposed();
		FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
		FileExtensionChecker.ValidateNotBlank(messageId, nameof(messageId));
		// Errors from the service are wrapped with both IDs so a failed deletion names the exact
		// message and thread.
		return await HandleRequestAsync(
			() => this._apiService.SendDeleteRequestAsync<DeleteStatusResponse>($"threads/{threadId}/messages/{messageId}", cancellationToken),
			errorMessage => $"Failed to delete message '{messageId}' in thread '{threadId}': {errorMessage}",
			cancellationToken).ConfigureAwait(false);
	}

	// Run operations

	/// <summary>
	/// Cancel a run asynchronously
	/// </summary>
	/// <param name="threadId">Thread ID</param>
	/// <param name="runId">Run ID</param>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <returns>Run details</returns>
	public async Task<RunResponse> CancelRunAsync(string threadId, string runId, CancellationToken? cancellationToken = null)
	{
		AssertDisposed();
		FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
		FileExtensionChecker.ValidateNotBlank(runId, nameof(runId));
		// Cancelling sends a POST with a null body; the run ID goes in the path, and the response
		// carries the run's details after the request.
		return await HandleRequestAsync(
			() => this._apiService.SendPostRequestAsync<RunResponse>($"threads/{threadId}/runs/{runId}/cancel", null, cancellationToken),
			errorMessage => $"Failed to cancel run '{runId}' in thread '{threadId}': {errorMessage}",
			cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Wait until a run has finished processing
	/// </summary>
	/// <param name="threadId">Thread ID</param>
	/// <param name="runId">Run ID</param>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <returns>Run details</returns>
	public async Task<RunResponse> PollRunAsync(string threadId, string runId, CancellationToken? cancellationToken = null)
	{
		AssertDisposed();
		FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
		FileExtensionChecker.ValidateNotBlank(runId, nameof(runId));
		// The delegate is typed to the shared polling helper's return, so the result is cast back
		// to RunResponse; the same run is fetched repeatedly with the caller's token until the
		// helper sees a finished state.
		return (RunResponse)await PollForCompletionAsync(
			async () => await this.GetRunAsync(threadId, runId, cancellationToken),
			cancellationToken).ConfigureAwait(false);
	}

	// Vector store file operations

	/// <summary>
	/// Wait until a vector store file has finished processing
	/// </summary>
	/// <param name="vectorStoreId">Vector store ID</param>
	/// <param name="fileId">File ID</param>
	/// <param name="cancellationToken">Cancellation token</param>
	/// <returns>Vector store file details</returns>
	public async Task<VectorStoreFileResponse> PollVectorStoreFileAsync(string vectorStoreId, string fileId, CancellationToken? cancellationToken = null)
	{
		AssertDisposed();
		FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));
		FileExtensionChecker.ValidateNotBlank(fileId, nameof(fileId));
		// Same pattern as PollRunAsync: the helper's result is cast back to
		// VectorStoreFileResponse, and each poll re-reads the file with the same store and file
		// IDs.
		return (VectorStoreFileResponse)await PollForCompletionAsync(
			async () => await this.GetVectorStoreFileAsync(vectorStoreId, fileId, cancellationToken),
			cancellationToken).ConfigureAwait(false);
	}
}
