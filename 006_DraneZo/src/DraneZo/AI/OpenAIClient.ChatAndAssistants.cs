using System.Text.Json;
using System.Web;
using DraneZo.AI.OpenAIModels;

namespace DraneZo.AI;

/// <summary>
/// Implementation of <see cref="IOpenAIClient"/> for OpenAI API integration.
/// </summary>
/// <remarks>
/// OpenAI API uses Bearer Authorization: Authorization: Bearer $OPENAI_API_KEY
/// Content-Type: application/json (for JSON payloads)
/// OpenAI-Beta: assistants=v2 (required for Assistants API v2)
/// </remarks>
public partial class OpenAIClient : AIClientBase, IOpenAIClient
{
    #region Chat

    /// <summary>
    /// Sends chat completion request to OpenAI API.
    /// </summary>
    /// <param name="options">Request options.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Response containing chat completion result.</returns>
    /// <exception cref="ObjectDisposedException">Client has been disposed.</exception>
    /// <exception cref="ArgumentNullException">Required parameters are missing.</exception>
    /// <exception cref="AIServiceException">API error occurred.</exception>
    public async Task<ChatCopilotResponse> ChatAsync(
        OpenAIChatCopilotOptions options,
        CancellationToken? cancellationToken = null)
    {
        // Each public method checks for disposal first, before any argument validation, so a
        // disposed client throws ObjectDisposedException even when the arguments are also invalid.
        AssertDisposed();
        ValidateRequest(options, nameof(options));
        // Messages are checked here, after ValidateRequest has checked options, so that a null
        // options object is reported before its members are read.
        FileExtensionChecker.ValidateNotBlank(options.Messages, nameof(options.Messages));

        // Chat, summary, image description and OCR all post to the same "chat/completions"
        // endpoint. Only the options type, the response type and the error text differ between
        // them.
        return await HandleRequestAsync(
            () => SendJsonAsync<ChatCopilotResponse>("chat/completions", options, cancellationToken),
            status => $"OpenAI chat completion error: {status}",
            cancellationToken);
    }

    #endregion

    #region Summary

    /// <summary>
    /// Summarizes text using the chat completions API.
    /// </summary>
    /// <param name="options">Summary request options.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Response containing summarized text.</returns>
    /// <exception cref="ObjectDisposedException">Client has been disposed.</exception>
    /// <exception cref="ArgumentNullException">Required parameters are missing.</exception>
    /// <exception cref="AIServiceException">API error occurred.</exception>
    public async Task<SummaryCopilotResponse> SummaryAsync(
        OpenAISummaryCopilotOptions options,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        ValidateRequest(options, nameof(options));

        return await HandleRequestAsync(
            () => SendJsonAsync<SummaryCopilotResponse>("chat/completions", options, cancellationToken),
            status => $"OpenAI summary error: {status}",
            cancellationToken);
    }

    #endregion

    #region Image Description

    /// <summary>
    /// Describes an image using the chat completions API.
    /// </summary>
    /// <param name="options">Image description request options.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Response containing image description text.</returns>
    /// <exception cref="ObjectDisposedException">Client has been disposed.</exception>
    /// <exception cref="ArgumentNullException">Required parameters are missing.</exception>
    /// <exception cref="AIServiceException">API error occurred.</exception>
    public async Task<ImageDescriptionCopilotResponse> DescribeImageAsync(
        OpenAIImageDescriptionCopilotOptions options,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        ValidateRequest(options, nameof(options));
        // The session is required for image description, and it is checked only after options
        // itself has been validated.
        FileExtensionChecker.ValidateNotBlank(options.Session, nameof(options.Session));

        return await HandleRequestAsync(
            () => SendJsonAsync<ImageDescriptionCopilotResponse>("chat/completions", options, cancellationToken),
            status => $"OpenAI image description error: {status}",
            cancellationToken);
    }

    #endregion

    #region OCR

    /// <summary>
    /// Performs OCR on images using the chat completions API.
    /// </summary>
    /// <param name="options">OCR request options.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>Response containing OCR results.</returns>
    /// <exception cref="ObjectDisposedException">Client has been disposed.</exception>
    /// <exception cref="ArgumentNullException">Required parameters are missing.</exception>
    /// <exception cref="AIServiceException">API error occurred.</exception>
    public async Task<OcrCopilotResponse> OcrAsync(
        OpenAIOcrCopilotOptions options,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        ValidateRequest(options, nameof(options));

        return await HandleRequestAsync(
            () => SendJsonAsync<OcrCopilotResponse>("chat/completions", options, cancellationToken),
            status => $"OpenAI OCR error: {status}",
            cancellationToken);
    }

    #region Assistants API (v2)

    /// <summary>
    /// Creates a new assistant.
    /// </summary>
    public async Task<AssistantResponse> CreateAssistantAsync(
        AssistantCreateRequest request,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        ValidateRequest(request, nameof(request));

        return await HandleRequestAsync(
            () => SendJsonAsync<AssistantResponse>("assistants", request, cancellationToken),
            status => $"Assistants: create assistant failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Retrieves an assistant.
    /// </summary>
    public async Task<AssistantResponse> RetrieveAssistantAsync(
        string assistantId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(assistantId, nameof(assistantId));

        // A null body together with GET means no JSON payload is sent. The assistant ID is checked
        // for being non-blank but is not escaped before it goes into the path.
        return await HandleRequestAsync(
            () => SendJsonAsync<AssistantResponse>($"assistants/{assistantId}", null, cancellationToken, HttpMethod.Get),
            status => $"Assistants: retrieve assistant failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Modifies an existing assistant.
    /// </summary>
    public async Task<AssistantResponse> ModifyAssistantAsync(
        string assistantId,
        AssistantModifyRequest request,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(assistantId, nameof(assistantId));
        ValidateRequest(request, nameof(request));

        // The modify call uses POST to the same path as retrieve. The HTTP method and the presence
        // of a body are the only things that tell the two operations apart.
        return await HandleRequestAsync(
            () => SendJsonAsync<AssistantResponse>($"assistants/{assistantId}", request, cancellationToken, HttpMethod.Post),
            status => $"Assistants: modify assistant failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Deletes an assistant.
    /// </summary>
    public async Task DeleteAssistantAsync(
        string assistantId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(assistantId, nameof(assistantId));

        // Use SendJsonAsync<object?> to ignore body content; server returns {"deleted":true}
        await HandleRequestAsync(
            () => SendJsonAsync<object?>($"assistants/{assistantId}", null, cancellationToken, HttpMethod.Delete),
            status => $"Assistants: delete assistant failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Lists assistants.
    /// </summary>
    public async Task<AssistantListResponse> ListAssistantsAsync(
        AssistantListQueryParameters? parameters,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();

        // A null parameters object becomes an empty one, so the request is still sent, with only
        // the bare path and "?".
        var relative = GetListQueryString("assistants", parameters ?? new AssistantListQueryParameters());

        return await HandleRequestAsync(
            () => SendJsonAsync<AssistantListResponse>(relative, null, cancellationToken, HttpMethod.Get),
            status => $"Assistants: list assistants failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Lists messages inside a thread.
    /// </summary>
    public async Task<ThreadMessageListResponse> ListMessagesAsync(
        string threadId,
        ThreadMessageListQueryParameters? parameters,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));

        // The thread ID is placed into the path as given, without escaping. It is only checked for
        // being non-blank.
        var relative = GetListQueryString($"threads/{threadId}/messages", parameters ?? new ThreadMessageListQueryParameters());

        return await HandleRequestAsync(
            () => SendJsonAsync<ThreadMessageListResponse>(relative, null, cancellationToken, HttpMethod.Get),
            status => $"Assistants: list messages failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Adds a message to a thread.
    /// </summary>
    public async Task<ThreadMessageResponse> AddMessageAsync(
        string threadId,
        string role,
        string content,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
        FileExtensionChecker.ValidateNotBlank(role, nameof(role));

        // Only the role is checked for blank. Content is passed through as given, including null
        // or empty.
        var request = new ThreadMessageRequest { Role = role, Content = content };

        return await HandleRequestAsync(
            () => SendJsonAsync<ThreadMessageResponse>($"threads/{threadId}/messages", request, cancellationToken),
            status => $"Assistants: add message failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Retrieves a message of a thread.
    /// </summary>
    public async Task<ThreadMessageResponse> RetrieveMessageAsync(
        string threadId,
        string messageId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
        FileExtensionChecker.ValidateNotBlank(messageId, nameof(messageId));

        return await HandleRequestAsync(
            () => SendJsonAsync<ThreadMessageResponse>($"threads/{threadId}/messages/{messageId}", null, cancellationToken, HttpMethod.Get),
            status => $"Assistants: retrieve message failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Creates a run for a thread using the specified assistant.
    /// </summary>
    public async Task<RunResponse> CreateRunAsync(
        string threadId,
        RunCreateRequest request,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
        ValidateRequest(request, nameof(request));

        // The error text here comes from TextFormatter5 and includes the thread ID, unlike the
        // fixed-prefix messages used elsewhere.
        return await HandleRequestAsync(
            () => SendJsonAsync<RunResponse>($"threads/{threadId}/runs", request, cancellationToken),
            status => TextFormatter5.FormatFooterNote(threadId, status),
            cancellationToken);
    }

    /// <summary>
    /// Retrieves a run.
    /// </summary>
    public async Task<RunResponse> RetrieveRunAsync(
        string threadId,
        string runId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
        FileExtensionChecker.ValidateNotBlank(runId, nameof(runId));

        return await HandleRequestAsync(
            () => SendJsonAsync<RunResponse>($"threads/{threadId}/runs/{runId}", null, cancellationToken, HttpMethod.Get),
            status => $"Assistants: retrieve run failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Lists runs for a thread.
    /// </summary>
    public async Task<RunListResponse> ListRunsAsync(
        string threadId,
        RunListQueryParameters? parameters,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));

        // A null parameters object becomes an empty one, so the runs list is requested with
        // default server paging.
        var relative = GetListQueryString($"threads/{threadId}/runs", parameters ?? new RunListQueryParameters());

        return await HandleRequestAsync(
            () => SendJsonAsync<RunListResponse>(relative, null, cancellationToken, HttpMethod.Get),
            status => TextFormatter5.FormatTitleNote(threadId, status),
            cancellationToken);
    }

    #endregion

    #region Vector Stores (v2)

    /// <summary>
    /// Creates a vector store.
    /// </summary>
    public async Task<VectorStoreResponse> CreateVectorStoreAsync(
        VectorStoreCreateRequest request,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        ValidateRequest(request, nameof(request));

        return await HandleRequestAsync(
            () => SendJsonAsync<VectorStoreResponse>("vector_stores", request, cancellationToken),
            status => $"VectorStores: create failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Retrieves a vector store.
    /// </summary>
    public async Task<VectorStoreResponse> RetrieveVectorStoreAsync(
        string vectorStoreId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));

        return await HandleRequestAsync(
            () => SendJsonAsync<VectorStoreResponse>($"vector_stores/{vectorStoreId}", null, cancellationToken, HttpMethod.Get),
            status => TextFormatter5.FormatRowNote(vectorStoreId, status),
            cancellationToken);
    }

    /// <summary>
    /// Waits until vector store processing completes by polling the status endpoint.
    /// </summary>
    public async Task<VectorStoreResponse> WaitForVectorStoreProcessingAsync(
        string vectorStoreId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));

        // Unlike RetrieveVectorStoreAsync, each poll calls SendJsonAsync directly without
        // HandleRequestAsync, so errors from a single poll reach PollForCompletionAsync unwrapped.
        // The cast assumes the poller hands back the delegate's own result.
        return (VectorStoreResponse)await PollForCompletionAsync(
            async () => await SendJsonAsync<VectorStoreResponse>($"vector_stores/{vectorStoreId}", null, cancellationToken, HttpMethod.Get),
            cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Creates a vector store file batch to attach one or more files (by file_id) to a vector store.
    /// </summary>
    public async Task<VectorStoreFileBatchResponse> CreateVectorStoreFileBatchAsync(
        VectorStoreFileBatchCreateRequest request,
        CancellationToken? cancellationToken = null)
    {
        // This method skips AssertDisposed, unlike every other public method here. The path is
        // built straight from request.VectorStoreId, which is not checked for blank here.
        ValidateRequest(request, nameof(request));

        // The vector store ID goes into the path, and the whole request is also sent as the JSON
        // body.
        var relative = $"vector_stores/{request.VectorStoreId}/file_batches";
        return await HandleRequestAsync(
            () => SendJsonAsync<VectorStoreFileBatchResponse>(relative, request, cancellationToken, HttpMethod.Post),
            status => $"VectorStores: create file batch failed: {status}",
            cancellationToken);
    }

    /// <summary>
    /// Retrieves a vector store file batch by ID.
    /// </summary>
    public async Task<VectorStoreFileBatchResponse> RetrieveVectorStoreFileBatchAsync(
        string vectorStoreId,
        string batchId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));
        FileExtensionChecker.ValidateNotBlank(batchId, nameof(batchId));

        var relative = $"vector_stores/{vectorStoreId}/file_batches/{batchId}";
        return await HandleRequestAsync(
            () => SendJsonAsync<VectorStoreFileBatchResponse>(relative, null, cancellationToken, HttpMethod.Get),
            status => TextFormatter5.FormatStampNote(vectorStoreId, batchId, status),
            cancellationToken);
    }

    /// <summary>
    /// Cancels a vector store file batch by ID.
    /// </summary>
    public async Task<VectorStoreFileBatchResponse> CancelVectorStoreFileBatchAsync(
        string vectorStoreId,
        string batchId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));
        FileExtensionChecker.ValidateNotBlank(batchId, nameof(batchId));

        var relative = $"vector_stores/{vectorStoreId}/file_batches/{batchId}/cancel";
        // Cancel is sent as a POST with no body to the "/cancel" sub-path, and it returns the
        // batch in whatever state the server reports.
        return await HandleRequestAsync(
            () => SendJsonAsync<VectorStoreFileBatchResponse>(relative, null, cancellationToken, HttpMethod.Post),
            status => TextFormatter5.FormatStubNote(vectorStoreId, batchId, status),
            cancellationToken);
    }

    /// <summary>
    /// Polls until a file batch reaches a terminal status (completed, failed, cancelled, canceled) or times out.
    /// </summary>
    public async Task<VectorStoreFileBatchResponse> WaitForVectorStoreFileBatchProcessingAsync(
        string vectorStoreId,
        string batchId,
        CancellationToken? cancellationToken = null)
    {
        AssertDisposed();
        FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));
        FileExtensionChecker.ValidateNotBlank(batchId, nameof(batchId));

        // Each poll goes through RetrieveVectorStoreFileBatchAsync, so it repeats the disposed and
        // blank checks. A failed poll is reported with that method's error text. The cast assumes
        // PollForCompletionAsync returns the object produced by the delegate.
        return (VectorStoreFileBatchResponse)await PollForCompletionAsync(
            async () => await RetrieveVectorStoreFileBatchAsync(vectorStoreId, batchId, cancellationToken),
            cancellationToken).ConfigureAwait(false);
    }

    #endregion
    // ---------------- Helpers ----------------
    private static string GetListQueryString(string relativePath, IListQueryParameters p)
    {
        // Keys are added only when the parameter holds a usable value, so a limit of null, zero or
        // less and blank order, after and before values never reach the URL. With no keys set the
        // result still ends in "?", for example "assistants?". With limit 20 and order "desc" it
        // becomes "assistants?limit=20&order=desc", and the collection's string form URL-encodes
        // each value.
        var qs = HttpUtility.ParseQueryString(string.Empty);
        if (p.Limit is > 0) qs["limit"] = p.Limit.Value.ToString();
        if (!string.IsNullOrWhiteSpace(p.Order)) qs["order"] = p.Order;
        if (!string.IsNullOrWhiteSpace(p.After)) qs["after"] = p.After;
        if (!string.IsNullOrWhiteSpace(p.Before)) qs["before"] = p.Before;
        return $"{relativePath}?{qs}";
    }
    #endregion
}
