/*
 * Sends requests to a remote REST API through one HttpClient, which the private constructor
 * configures once with a base address and default headers. Each public method builds a relative
 * path by joining StringDecoder2 fragments with caller IDs, then calls a generic GetAsync,
 * PostAsync or DeleteAsync helper on that HttpClient, which returns the typed response. The
 * methods cover vector stores and their files and file batches, threads and thread messages, run
 * steps, uploaded files and assistants. The Wait methods poll a Get method every 500 ms until a
 * status check ends, and two of them throw after a fixed number of attempts. The Get…Copilot
 * methods hand this same client to copilot objects, so those objects share its HttpClient and
 * headers.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable CS1591

namespace DraneZo.AI
{
    public partial class OpenAIClient : AIClientBase, IOpenAIClient, IChatClient<OpenAIChatCopilotOptions>, IAIClient, ISummaryClient<OpenAISummaryCopilotOptions>, IImageDescriptionClient<OpenAIImageDescriptionCopilotOptions>, IOcrClient<OpenAIOcrCopilotOptions>
    {
#pragma warning restore CS1591
        /// <summary>
        /// Assigned once in the constructor from options.GetTitle() and readonly after that, so it
        /// cannot change for the life of the client.
        /// </summary>
        private readonly ResourceUrlBuilder requestDispatcher;

        /// <summary>
        /// Private, so instances can be created only from inside this class; the public entry point
        /// shown is CreateWithApiKey, which returns a Builder. The optional HttpClient goes to
        /// AIClientBase, and the HttpClient property is then configured. Headers are added to
        /// DefaultRequestHeaders, so they go out on every request any method below sends through
        /// this HttpClient, including requests made by the copilots.
        /// </summary>
        private OpenAIClient(ClientOptionsBuilder options, HttpClient httpClient = null)
            : base(httpClient)
        {
            // Every relative path built below is resolved against this address by standard URI
            // rules, so whether the address ends in a slash changes the final URL. The Uri
            // constructor throws if GetBaseAddress returns null or a string that is not a valid
            // absolute URI.
            HttpClient.BaseAddress = new Uri(options.GetBaseAddress());
            // Both of these headers are always added. Their values go through FormatPrimary and
            // FormatSecondary, not straight from the options.
            HttpClient.DefaultRequestHeaders.Add(
                StringDecoder2.GetString(1581212472),
                MessageFormats.FormatTemplates.FormatPrimary(options.GetValue()));
            HttpClient.DefaultRequestHeaders.Add(
                StringDecoder2.GetString(1581213758),
                MessageFormats.FormatTemplates.FormatSecondary(options.GetAuthor()));
            // This header is optional: a null or empty GetUrl() leaves it off entirely rather than
            // sending an empty value.
            if (!string.IsNullOrEmpty(options.GetUrl()))
            {
                HttpClient.DefaultRequestHeaders.Add(
                    StringDecoder2.GetString(1581213896),
                    options.GetUrl());
            }
            // The same optional rule applies to GetSource(): the header is added only when the
            // value is non-empty.
            if (!string.IsNullOrEmpty(options.GetSource()))
            {
                HttpClient.DefaultRequestHeaders.Add(
                    StringDecoder2.GetString(1581213906),
                    options.GetSource());
            }
            // Built last, after the headers, from the options' title.
            requestDispatcher = new ResourceUrlBuilder(options.GetTitle());
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileBatchResponse> CreateVectorStoreFileBatchAsync(string vectorStoreId, VectorStoreFileBatchCreateRequest vectorStoreFileCreateRequest, CancellationToken? cancellationToken = null)
        {
            // The vector store ID is concatenated as is between two decoded fragments, and the
            // request object is serialized as the POST body.
            return await HttpClient.PostAsync<VectorStoreFileBatchResponse, VectorStoreFileBatchCreateRequest>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581212238), vectorStoreFileCreateRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileBatchResponse> GetVectorStoreFileBatchAsync(string vectorStoreId, string fileBatchId, CancellationToken? cancellationToken = null)
        {
            // The batch ID is appended after a different fragment from the one
            // CreateVectorStoreFileBatchAsync uses, so fetching a batch and creating one hit
            // different paths.
            return await HttpClient.GetAsync<VectorStoreFileBatchResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581212336) + fileBatchId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileBatchResponse> CancelVectorStoreFileBatchAsync(string vectorStoreId, string fileBatchId, CancellationToken? cancellationToken = null)
        {
            // Builds the same batch path as GetVectorStoreFileBatchAsync plus one more fragment.
            // It uses the PostAsync overload that takes no request object, so no body is sent.
            return await HttpClient.PostAsync<VectorStoreFileBatchResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581212336) + fileBatchId + StringDecoder2.GetString(1581211000), cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileListResponse> GetVectorStoreFileBatchFilesAsync(string vectorStoreId, string fileBatchId, VectorStoreFileBatchFileListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            // The batch path plus a further fragment. queryParameters defaults to null and is
            // passed to the GetAsync overload that accepts query parameters.
            return await HttpClient.GetAsync<VectorStoreFileListResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581212336) + fileBatchId + StringDecoder2.GetString(1581214621), queryParameters, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileResponse> CreateVectorStoreFileAsync(string vectorStoreId, VectorStoreFileCreateRequest vectorStoreFileCreateRequest, CancellationToken? cancellationToken = null)
        {
            // Create and list share this exact path and differ only by HTTP method: POST here, GET
            // in GetVectorStoreFilesAsync.
            return await HttpClient.PostAsync<VectorStoreFileResponse, VectorStoreFileCreateRequest>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581212620), vectorStoreFileCreateRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileListResponse> GetVectorStoreFilesAsync(string vectorStoreId, VectorStoreFileListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            // Same path as CreateVectorStoreFileAsync, sent as GET with optional query parameters.
            return await HttpClient.GetAsync<VectorStoreFileListResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581212620), queryParameters, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileResponse> GetVectorStoreFileAsync(string vectorStoreId, string fileId, CancellationToken? cancellationToken = null)
        {
            // Fetching a single file and deleting it share this path; the file ID is appended
            // after its own fragment.
            return await HttpClient.GetAsync<VectorStoreFileResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581213042) + fileId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<DeleteStatusResponse> DeleteVectorStoreFileAsync(string vectorStoreId, string fileId, CancellationToken? cancellationToken = null)
        {
            // The same path as GetVectorStoreFileAsync, sent as DELETE.
            return await HttpClient.DeleteAsync<DeleteStatusResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId + StringDecoder2.GetString(1581213042) + fileId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreFileResponse> WaitForVectorStoreFileToCompleteAsync(string vectorStoreId, string fileId, CancellationToken? cancellationToken = null)
        {
            // The first fetch happens right away, with no delay. That means a file already in a
            // final state returns after one request.
            VectorStoreFileResponse vectorStoreFileResponse1 = await GetVectorStoreFileAsync(vectorStoreId, fileId, cancellationToken);
            // Polling goes on while Status equals either of two decoded values. There is no
            // attempt limit, so the loop ends only when the status leaves both values or a request
            // throws. The loop reads Status without a null check on the response.
            while (string.Equals(vectorStoreFileResponse1.Status, StringDecoder2.GetString(1581213090)) || string.Equals(vectorStoreFileResponse1.Status, StringDecoder2.GetString(1581214020)))
            {
                // The 500 ms delay is not passed the cancellation token; the token reaches only
                // the GetVectorStoreFileAsync calls.
                await Task.Delay(500);
                VectorStoreFileResponse vectorStoreFileResponse2 = await GetVectorStoreFileAsync(vectorStoreId, fileId, cancellationToken);
                vectorStoreFileResponse1 = vectorStoreFileResponse2;
            }
            // Whatever status ended the loop is returned, and the caller has to inspect it.
            return vectorStoreFileResponse1;
        }

        /// <inheritdoc />
        public async Task<VectorStoreResponse> CreateVectorStoreAsync(VectorStoreCreateRequest vectorStoreCreateRequest, CancellationToken? cancellationToken = null)
        {
            // Create and list share this collection path; the single-store methods use another
            // prefix followed by the ID.
            return await HttpClient.PostAsync<VectorStoreResponse, VectorStoreCreateRequest>(StringDecoder2.GetString(1581214043), vectorStoreCreateRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreListResponse> GetVectorStoresAsync(VectorStoreListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            // Same collection path as CreateVectorStoreAsync, sent as GET with optional query
            // parameters.
            return await HttpClient.GetAsync<VectorStoreListResponse>(StringDecoder2.GetString(1581214043), queryParameters, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreResponse> GetVectorStoreAsync(string vectorStoreId, CancellationToken? cancellationToken = null)
        {
            // Get, modify and delete all use this prefix-plus-ID path, and only the HTTP method
            // differs between them.
            return await HttpClient.GetAsync<VectorStoreResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreResponse> ModifyVectorStoreAsync(string vectorStoreId, VectorStoreModifyRequest vectorStoreModifyRequest, CancellationToken? cancellationToken = null)
        {
            // Modify is a POST with a body to the same path as GetVectorStoreAsync.
            return await HttpClient.PostAsync<VectorStoreResponse, VectorStoreModifyRequest>(StringDecoder2.GetString(1581191468) + vectorStoreId, vectorStoreModifyRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<DeleteStatusResponse> DeleteVectorStoreAsync(string vectorStoreId, CancellationToken? cancellationToken = null)
        {
            // The same path as GetVectorStoreAsync, sent as DELETE.
            return await HttpClient.DeleteAsync<DeleteStatusResponse>(StringDecoder2.GetString(1581191468) + vectorStoreId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<VectorStoreResponse> WaitForVectorStoreToCompleteAsync(string vectorStoreId, CancellationToken? cancellationToken = null)
        {
            // Fetches once up front, then repeats every 500 ms while the status matches one
            // decoded value, with no attempt limit.
            VectorStoreResponse vectorStoreResponse = await GetVectorStoreAsync(vectorStoreId, cancellationToken);
            // A null response ends the loop and is returned as null instead of throwing.
            while (vectorStoreResponse != null && string.Equals(vectorStoreResponse.Status, StringDecoder2.GetString(1581213038)))
            {
                await Task.Delay(500);
                vectorStoreResponse = await GetVectorStoreAsync(vectorStoreId, cancellationToken);
            }
            // Returns the last response seen, which may be null.
            return vectorStoreResponse;
        }

        /// <inheritdoc />
        public async Task<VectorStoreResponse> CreateVectorStoreAndWaitToCompleteAsync(VectorStoreCreateRequest vectorStoreCreateRequest, CancellationToken? cancellationToken = null)
        {
            // The first status check uses the create response itself, so no extra GET is made when
            // creation already reports a final state.
            VectorStoreResponse vectorStoreResponse = await CreateVectorStoreAsync(vectorStoreCreateRequest, cancellationToken);
            while ((vectorStoreResponse != null) && string.Equals(vectorStoreResponse.Status, StringDecoder2.GetString(1581213038)))
            {
                await Task.Delay(500);
                // Re-fetches by the Id of the latest response; the loop condition has already
                // ensured that response is not null.
                vectorStoreResponse = await GetVectorStoreAsync(vectorStoreResponse.Id, cancellationToken);
            }
            return vectorStoreResponse;
        }

        // Copilot

        /// <inheritdoc />
        public ISummaryCopilot GetSummaryCopilot(ISummaryCopilotOptions<OpenAISummaryCopilotOptions> options)
        {
            // This client is passed in, so the copilot sends its requests over the same configured
            // HttpClient.
            return new OpenAISummaryCopilot(this, options);
        }

        /// <inheritdoc />
        public IImageDescriptionCopilot GetImageDescriptionCopilot(IImageDescriptionCopilotOptions<OpenAIImageDescriptionCopilotOptions> options)
        {
            // Same pattern as GetSummaryCopilot: the copilot receives this client instance.
            return new OpenAIImageDescriptionCopilot(this, options);
        }

        /// <inheritdoc />
        public IChatCopilot GetChatCopilot(IChatCopilotOptions<OpenAIChatCopilotOptions> options)
        {
            // Same pattern as GetSummaryCopilot: the copilot receives this client instance.
            return new OpenAIChatCopilot(this, options);
        }

        /// <inheritdoc />
        public IOcrCopilot GetOcrCopilot(IOcrCopilotOptions<OpenAIOcrCopilotOptions> options)
        {
            // Same pattern as GetSummaryCopilot: the copilot receives this client instance.
            return new OpenAIOcrCopilot(this, options);
        }

        /// <summary>
        /// Create OpenAI API Builder with API key
        /// </summary>
        /// <param name="apiKey"> OpenAI API key </param>
        /// <returns> OpenAI API Builder with API key </returns>
        public static Builder CreateWithApiKey(string apiKey)
        {
            // Creates a new Builder around the key on each call; nothing is cached on this class.
            return new Builder(apiKey);
        }

        /// <inheritdoc />
        public async Task<RunStepListResponse> GetRunStepsAsync(string threadId, string runId, RunStepListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            // The path has three parts: the thread ID after the shared prefix, the run ID after a
            // second fragment, and a closing fragment. Optional query parameters are passed to
            // GetAsync.
            return await HttpClient.GetAsync<RunStepListResponse>(StringDecoder2.GetString(1581191468) + threadId + StringDecoder2.GetString(1581191561) + runId + StringDecoder2.GetString(1581215763), queryParameters, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<RunStepResponse> GetRunStepAsync(string threadId, string runId, string runStepId, CancellationToken? cancellationToken = null)
        {
            // The same path as GetRunStepsAsync with the step ID appended.
            return await HttpClient.GetAsync<RunStepResponse>(StringDecoder2.GetString(1581191468) + threadId + StringDecoder2.GetString(1581191561) + runId + StringDecoder2.GetString(1581215763) + runStepId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<FileResponse> UploadFileAsync(string purpose, string fileName, byte[] fileBytes, CancellationToken? cancellationToken = null)
        {
            // Builds a multipart body with two parts. The first is the raw bytes under a decoded
            // field name, tagged with fileName; the second is purpose as a string under another
            // decoded field name.
            MultipartFormDataContent multipartFormDataContent = new MultipartFormDataContent();
            multipartFormDataContent.Add(new ByteArrayContent(fileBytes), StringDecoder2.GetString(1581193781), fileName);
            multipartFormDataContent.Add(new StringContent(purpose), StringDecoder2.GetString(1581211599));
            // Posts the multipart body to the files path, the same path that listing, get and
            // delete build on.
            return await HttpClient.PostAsync<FileResponse>(StringDecoder2.GetString(1581193689), multipartFormDataContent, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<FileListResponse> GetFilesAsync(string purpose = null, CancellationToken? cancellationToken = null)
        {
            // Sent as GET to the files path with no query parameters.
            return await HttpClient.GetAsync<FileListResponse>(StringDecoder2.GetString(1581193689), cancellationToken);
        }

        /// <inheritdoc />
        public async Task<FileResponse> GetFileAsync(string fileId, CancellationToken? cancellationToken = null)
        {
            // The file ID is appended directly to the files path, and delete uses that same path.
            return await HttpClient.GetAsync<FileResponse>(StringDecoder2.GetString(1581193689) + fileId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<DeleteStatusResponse> DeleteFileAsync(string fileId, CancellationToken? cancellationToken = null)
        {
            return await HttpClient.DeleteAsync<DeleteStatusResponse>(StringDecoder2.GetString(1581193689) + fileId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<ThreadMessageResponse> CreateThreadMessageAsync(string threadId, ThreadMessageCreateRequest threadMessageRequest, CancellationToken? cancellationToken = null)
        {
            // Messages for a thread share one path: prefix, thread ID, then a messages fragment.
            // Create is a POST with a body.
            return await HttpClient.PostAsync<ThreadMessageResponse, ThreadMessageCreateRequest>(StringDecoder2.GetString(1581191468) + threadId + StringDecoder2.GetString(1581195634), threadMessageRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<ThreadMessageListResponse> GetThreadMessagesAsync(string threadId, ThreadMessageListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            // Same path as CreateThreadMessageAsync, sent as GET with optional query parameters.
            return await HttpClient.GetAsync<ThreadMessageListResponse>(StringDecoder2.GetString(1581191468) + threadId + StringDecoder2.GetString(1581195634), queryParameters, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<ThreadMessageResponse> GetThreadMessageAsync(string threadId, string threadMessageId, CancellationToken? cancellationToken = null)
        {
            // The message ID is appended to the thread's messages path. Modify and delete reuse
            // this exact path.
            return await HttpClient.GetAsync<ThreadMessageResponse>(StringDecoder2.GetString(1581191468) + threadId + StringDecoder2.GetString(1581195634) + threadMessageId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<ThreadMessageResponse> ModifyThreadMessageAsync(string threadId, string threadMessageId, ThreadMessageModifyRequest threadMessageModifyRequest, CancellationToken? cancellationToken = null)
        {
            // Modify is a POST with a body to the single-message path.
            return await HttpClient.PostAsync<ThreadMessageResponse, ThreadMessageModifyRequest>(StringDecoder2.GetString(1581191468) + threadId + StringDecoder2.GetString(1581195634) + threadMessageId, threadMessageModifyRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<DeleteStatusResponse> DeleteThreadMessageAsync(string threadId, string threadMessageId, CancellationToken? cancellationToken = null)
        {
            // Delete sends DELETE to the single-message path.
            return await HttpClient.DeleteAsync<DeleteStatusResponse>(StringDecoder2.GetString(1581191468) + threadId + StringDecoder2.GetString(1581195634) + threadMessageId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<ThreadMessageResponse> WaitForThreadMessageToCompleteAsync(string threadId, string threadMessageId, CancellationToken? cancellationToken = null)
        {
            // Counts completed fetches. The check at the top of the loop allows values 0 through
            // 30, so at most 31 fetches run.
            var retryCount = 0;
            ThreadMessageResponse threadMessageResponse;
            do
            {
                // Example: after the 31st fetch retryCount is 31; if the status still matches, the
                // loop runs again and 31 > 30 throws. That is about 15.5 s of delays before the
                // exception.
                if (retryCount > 30)
                {
                    throw new Exception(StringDecoder2.GetString(1581192254));
                }
                // Unlike the vector-store waits, this one delays before even the first fetch, so
                // it always takes at least 500 ms.
                await Task.Delay(500);
                threadMessageResponse = await GetThreadMessageAsync(threadId, threadMessageId, cancellationToken);
                ++retryCount;
            }
            while (string.Equals(threadMessageResponse.Status, StringDecoder2.GetString(1581197956)));
            return threadMessageResponse;
        }

        /// <inheritdoc />
        public async Task<ThreadMessageResponse> WaitForAssistantMessageAsync(string threadId, ThreadMessageListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            // Allows retryCount 0 through 30, so there are 31 delayed list requests before the
            // exception below.
            int retryCount = 0;
            while (retryCount <= 30)
            {
                await Task.Delay(500);
                // The same queryParameters object is reused on every attempt.
                ThreadMessageListResponse threadMessageListResponse = await GetThreadMessagesAsync(threadId, queryParameters, cancellationToken);
                // The null-conditional on the response together with the null check in
                // FirstMessageIsAssistant means a null response or null Data counts as not found,
                // and the loop does not throw.
                if (FirstMessageIsAssistant(threadMessageListResponse?.Data))
                {
                    // Returns the first item as the server ordered it under queryParameters; other
                    // messages in the list are ignored.
                    return threadMessageListResponse.Data[0];
                }
                ++retryCount;
            }
            // Reached only after all 31 attempts fail to find a matching first message.
            throw new Exception(StringDecoder2.GetString(1581195988));
        }

        /// <summary>
        /// The null and Count checks come first, so a missing or empty list returns false instead of
        /// indexing past the end.
        /// </summary>
        private bool FirstMessageIsAssistant(List<ThreadMessageResponse> messages) => messages != null && messages.Count > 0 && string.Equals(messages[0].Role, StringDecoder2.GetString(1581191572));

        /// <inheritdoc />
        public async Task<ThreadResponse> CreateThreadAsync(ThreadCreateRequest threadCreateRequest, CancellationToken? cancellationToken = null)
        {
            // Creating a thread uses its own decoded path. Get, modify and delete use the shared
            // prefix followed by the thread ID.
            return await HttpClient.PostAsync<ThreadResponse, ThreadCreateRequest>(StringDecoder2.GetString(1581195450), threadCreateRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<ThreadResponse> GetThreadAsync(string threadId, CancellationToken? cancellationToken = null)
        {
            // GET on the prefix-plus-ID path, which modify and delete share.
            return await HttpClient.GetAsync<ThreadResponse>(StringDecoder2.GetString(1581191468) + threadId, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<ThreadResponse> ModifyThreadAsync(string threadId, ThreadModifyRequest threadModifyRequest, CancellationToken? cancellationToken = null)
        {
            // Modify is a POST with a body to the same path as GetThreadAsync.
            return await HttpClient.PostAsync<ThreadResponse, ThreadModifyRequest>(StringDecoder2.GetString(1581191468) + threadId, threadModifyRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<DeleteStatusResponse> DeleteThreadAsync(string threadId, CancellationToken? cancellationToken = null)
        {
            // Delete sends DELETE to the same path as GetThreadAsync.
            return await HttpClient.DeleteAsync<DeleteStatusResponse>(StringDecoder2.GetString(1581191468) + threadId, cancellationToken);
        }

        // Assistants
        /// <inheritdoc />
        public async Task<AssistantResponse> CreateAssistantAsync(AssistantCreateRequest assistantCreateRequest, CancellationToken? cancellationToken = null)
        {
            // Create, list and get for assistants all use one collection fragment. Create is a
            // POST with a body.
            return await HttpClient.PostAsync<AssistantResponse, AssistantCreateRequest>(StringDecoder2.GetString(1581196080), assistantCreateRequest, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<AssistantListResponse> GetAssistantsAsync(AssistantListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            // The same collection path as create, sent as GET with optional query parameters.
            return await HttpClient.GetAsync<AssistantListResponse>(StringDecoder2.GetString(1581196080), queryParameters, cancellationToken);
        }

        /// <inheritdoc />
        public async Task<AssistantResponse> GetAssistantAsync(string assistantId, CancellationToken? cancellationToken = null)
        {
            // Appends the assistant ID directly to the collection fragment, without the separate
            // prefix that threads and vector stores use.
            return await HttpClient.GetAsync<AssistantResponse>(StringDecoder2.GetString(1581196080) + assistantId, cancellationToken);
        }
    }
}
