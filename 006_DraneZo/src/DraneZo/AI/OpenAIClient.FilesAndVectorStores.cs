using System;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace DraneZo.AI
{
    /// <summary>
    ///     Client for working with the OpenAI API. Provides methods for managing files, assistants, completions, chat,
    ///     runs, vector stores, and threads via the official REST API.
    /// </summary>
    public partial class OpenAIClient : AIClientBase, IOpenAIClient, IChatClient<OpenAIChatCopilotOptions>, IAIClient,
        ISummaryClient<OpenAISummaryCopilotOptions>, IImageDescriptionClient<OpenAIImageDescriptionCopilotOptions>,
        IOcrClient<OpenAIOcrCopilotOptions>
    {
        /// <summary>
        ///     Retrieves information about a file by its identifier asynchronously.
        /// </summary>
        /// <param name="fileId">The identifier of the file.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the file information.</returns>
        public async Task<FileResponse> GetFileInfoAsync(string fileId, CancellationToken? cancellationToken = null)
        {
            FileCallContext context = new FileCallContext();
            context.client = this;
            context.fileId = fileId;
            context.cancellationToken = cancellationToken;
            // The disposal check runs before validation, so a disposed client fails the same way
            // whatever the arguments.
            AssertDisposed();
            FileExtensionChecker.ValidateNotBlank(context.fileId, StringDecoder2.GetString(1581213789));
            return await HandleRequestAsync<FileResponse>(context.GetFileAsync2, context.ResolveFileUrl, context.cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        ///     Deletes an assistant by its identifier asynchronously.
        /// </summary>
        /// <param name="assistantId">The identifier of the assistant to delete.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the deletion status.</returns>
        public async Task<DeleteStatusResponse> DeleteAssistantAsync(string assistantId, CancellationToken? cancellationToken = null)
        {
            DeleteStatusCallContext context = new DeleteStatusCallContext();
            context.client = this;
            context.statusId = assistantId;
            context.cancellationToken = cancellationToken;
            AssertDisposed();
            FileExtensionChecker.ValidateNotBlank(context.statusId, StringDecoder2.GetString(1581214840));
            return await HandleRequestAsync<DeleteStatusResponse>(context.DeleteStatusAsync, context.ResolveDeleteTarget, context.cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        ///     Generates a completion using the specified model and prompt asynchronously.
        ///     See <see href="https://platform.openai.com/docs/api-reference/completions/create">OpenAI API</see>.
        /// </summary>
        /// <param name="request">The completion create request.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the completion response.</returns>
        public async Task<CompletionResponse> CreateCompletionAsync(CompletionCreateRequest request, CancellationToken? cancellationToken = null)
        {
            CompletionCreateContext context = new CompletionCreateContext();
            context.Client = this;
            context.Request = request;
            context.CancellationToken = cancellationToken;
            AssertDisposed();
            // Checked here rather than by a shared validator so the exception names the request
            // parameter itself.
            if (context.Request == null)
                throw new AIClientException(TextFormatter5.FormatQuoted(nameof(request)));
            // The path builder comes from a shared cached delegate, since completions are not tied
            // to any per-call identifier.
            return await HandleRequestAsync<CompletionResponse>(
                context.CreateCompletionAsync2, DelegateCache.Instance.EncodeMessageId, context.CancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        ///     Creates a new assistant with the specified parameters asynchronously.
        /// </summary>
        /// <param name="request">The assistant creation request containing model and configuration.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the created assistant.</returns>
        public Task<AssistantResponse> CreateAssistantAsync(AssistantCreateRequest request,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();
            // No argument checks are made here; a null request reaches the REST call as is, and
            // failures carry no extra context.
            return HandleRequestAsync(async () => await AiRestApi.CreateAssistantAsync(Credentials, request, cancellationToken).ConfigureAwait(false));
        }

        /// <summary>
        ///     Creates a file batch in a vector store asynchronously.
        /// </summary>
        /// <param name="vectorStoreId">The identifier of the vector store.</param>
        /// <param name="request">The file batch creation request.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the file batch response.</returns>
        public Task<VectorStoreFileBatchResponse> CreateVectorStoreFileBatchAsync(string vectorStoreId, VectorStoreFileBatchCreateRequest request,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();
            PdfContracts.Contract.Requires(vectorStoreId);
            PdfContracts.Contract.Requires(request);
            // The formatter closes over vectorStoreId so any service error names the vector store
            // it concerns.
            return HandleRequestAsync(async () =>
                await AiRestApi.CreateVectorStoreFileBatchAsync(Credentials, vectorStoreId, request, cancellationToken).ConfigureAwait(false),
                message => TextFormatter5.FormatCodeNote(vectorStoreId, message), cancellationToken);
        }

        /// <summary>
        ///     Modifies a thread's metadata asynchronously.
        /// </summary>
        /// <param name="threadId">The identifier of the thread.</param>
        /// <param name="modifyRequest">The thread modification request containing updated metadata.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the modified thread.</returns>
        public Task<ThreadResponse> ModifyThreadAsync(string threadId, ThreadModifyRequest modifyRequest,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();
            // Only the thread id is required; a null modifyRequest is passed through to the REST
            // call unchanged.
            PdfContracts.Contract.Requires(threadId);
            // The thread id is attached to failure messages so errors from concurrent thread
            // updates can be told apart.
            return HandleRequestAsync(async () =>
                await AiRestApi.ModifyThreadAsync(Credentials, threadId, modifyRequest, cancellationToken).ConfigureAwait(false),
                message => TextFormatter5.FormatSegmentNote(threadId, message), cancellationToken);
        }

        /// <summary>
        ///     Lists files in a vector store asynchronously with optional query parameters.
        /// </summary>
        /// <param name="vectorStoreId">The identifier of the vector store.</param>
        /// <param name="queryParameters">Optional query parameters for pagination and filtering.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the list of vector store files.</returns>
        public async Task<VectorStoreFileListResponse> ListVectorStoreFilesAsync(string vectorStoreId, VectorStoreFileListQueryParameters queryParameters = null,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();
            FileExtensionChecker.ValidateNotBlank(vectorStoreId, StringDecoder2.GetString(1581214119));
            // queryParameters may be null, in which case the listing uses the service defaults for
            // paging and filtering.
            return await HandleRequestAsync(async () =>
                await AiRestApi.ListVectorStoreFilesAsync(Credentials, vectorStoreId, queryParameters, cancellationToken).ConfigureAwait(false),
                message => TextFormatter5.FormatPrefixNote(vectorStoreId, message), cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        ///     Retrieves a vector store by its identifier asynchronously.
        /// </summary>
        /// <param name="vectorStoreId">The identifier of the vector store.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the vector store.</returns>
        public async Task<VectorStoreResponse> GetVectorStoreAsync(string vectorStoreId,
            CancellationToken? cancellationToken = null)
        {
            // The operation object holds the id and token so the request and path delegates can
            // read them without capturing locals.
            VectorStoreGetOperation context = new VectorStoreGetOperation();
            context.Client = this;
            context.VectorStoreId = vectorStoreId;
            context.CancellationToken = cancellationToken;
            AssertDisposed();
            // A blank id is rejected before any network traffic.
            FileExtensionChecker.ValidateNotBlank(context.VectorStoreId, StringDecoder2.GetString(1581214119));
            return await HandleRequestAsync<VectorStoreResponse>(context.GetAsync, context.BuildGetPath, context.CancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        ///     Creates a new vector store with the specified parameters asynchronously.
        /// </summary>
        /// <param name="createRequest">The vector store creation request.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the created vector store.</returns>
        public Task<VectorStoreResponse> CreateVectorStoreAsync(VectorStoreCreateRequest createRequest,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();
            // The error formatter reads createRequest.FileIds only when a failure message is
            // built, so a null createRequest is not rejected up front and surfaces only through
            // the call or the formatter.
            return HandleRequestAsync(async () =>
                await AiRestApi.CreateVectorStoreAsync(Credentials, createRequest, cancellationToken).ConfigureAwait(false),
                message => TextFormatter5.FormatListNote(createRequest.FileIds, message), cancellationToken);
        }

        /// <summary>
        ///     Uploads a vector store file asynchronously.
        /// </summary>
        /// <param name="vectorStoreId">The identifier of the vector store.</param>
        /// <param name="fileId">The identifier of the file to upload.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A task representing the asynchronous operation and returning the vector store file response.</returns>
        public async Task<VectorStoreFileResponse> UploadVectorStoreFileAsync(string vectorStoreId, string fileId,
            CancellationToken? cancellationToken = null)
        {
            // The context carries the ids and token into the request delegates, so it is filled
            // before any check runs; a failed check still leaves it unused.
            VectorStoreFileCreateContext2 context = new VectorStoreFileCreateContext2();
            context.Client = this;
            context.VectorStoreId = vectorStoreId;
            context.FileId = fileId;
            context.CancellationToken = cancellationToken;
            AssertDisposed();
            // Both ids are checked before any request is sent, vector store first, so a blank
            // vector store id is reported even when the file id is also blank.
            FileExtensionChecker.ValidateNotBlank(context.VectorStoreId, StringDecoder2.GetString(1581214119));
            FileExtensionChecker.ValidateNotBlank(context.FileId, StringDecoder2.GetString(1581213789));
            // Despite the method name, the delegates passed here retrieve a vector store file by
            // path rather than upload content; the file must already exist for the service to
            // attach it.
            return await HandleRequestAsync<VectorStoreFileResponse>(
                context.GetVectorStoreFileAsync2, context.BuildVectorStoreFileRetrievalPath, context.CancellationToken).ConfigureAwait(false);
        }
    }
}
