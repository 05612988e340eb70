/*
 * Wraps the OpenAI thread, run, assistant and vector store endpoints as private helpers of the
 * partial OpenAIClient. Every helper calls AssertDisposed first, and most then check their id
 * arguments with FileExtensionChecker.ValidateNotBlank. Each one passes HandleRequestAsync a
 * lambda that sends the HTTP call on the shared httpClient, along with the matching
 * OpenAIJsonSerializer deserializer and the optional cancellation token. Routes are relative
 * paths, which HttpClient resolves against its BaseAddress. GetResponseOnThreadAsync chains run
 * creation, waiting and message retrieval into one call that returns plain text.
 */
using System;
using System.Net.Http;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.Extensions.DataIngestion;
using Microsoft.Extensions.VectorData;

namespace DraneZo.AI
{
    /// <summary>
    /// Provides a client for interacting with the OpenAI API, offering functionalities for chat, summarization,
    /// image description, and OCR.
    /// </summary>
    public partial class OpenAIClient : AIClientBase, IOpenAIClient
    {
        /// <summary>
        /// Sends a DELETE for the file batch batchId inside the given vector store and deserializes
        /// the reply as a file batch response rather than a delete status.
        /// </summary>
        private async Task<VectorStoreFileBatchResponse> DeleteAllFilesFromVectorStoreAsync(string vectorStoreId, string batchId, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));
            FileExtensionChecker.ValidateNotBlank(batchId, nameof(batchId));

            // The request is built inside a lambda, so nothing is sent until HandleRequestAsync
            // invokes it, and the empty UTF-8 JSON body is created anew on each invocation.
            return await HandleRequestAsync(
                () => this.httpClient.DeleteAsync($"vector_stores/{vectorStoreId}/file_batches/{batchId}", new StringContent(string.Empty, Encoding.UTF8, "application/json")),
                OpenAIJsonSerializer.DeserializeVectorStoreFileBatchResponse,
                cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Deletes a whole thread by id and returns the API's delete status.
        /// </summary>
        private async Task<DeleteStatusResponse> DeleteThreadAsync(string threadId, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));

            return await HandleRequestAsync(
                () => this.httpClient.DeleteAsync($"threads/{threadId}", new StringContent(string.Empty, Encoding.UTF8, "application/json")),
                OpenAIJsonSerializer.DeserializeDeleteStatusResponse,
                cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Same DELETE pattern as the thread helper, applied to the vector store route.
        /// </summary>
        private async Task<DeleteStatusResponse> DeleteVectorStoreAsync(string vectorStoreId, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));

            return await HandleRequestAsync(
                () => this.httpClient.DeleteAsync($"vector_stores/{vectorStoreId}", new StringContent(string.Empty, Encoding.UTF8, "application/json")),
                OpenAIJsonSerializer.DeserializeDeleteStatusResponse,
                cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Updates a vector store with a POST to its own route rather than PUT or PATCH, and
        /// returns the updated store. Only the id is validated here. modifyRequest is serialized by
        /// AsJsonContent inside the lambda, so serialization happens when HandleRequestAsync runs
        /// it.
        /// </summary>
        private async Task<VectorStoreResponse> ModifyVectorStoreAsync(string vectorStoreId, VectorStoreModifyRequest modifyRequest, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));

            return await HandleRequestAsync(
                () => this.httpClient.PostAsync($"vector_stores/{vectorStoreId}", modifyRequest.AsJsonContent()),
                OpenAIJsonSerializer.DeserializeVectorStoreResponse,
                cancellationToken)
                .ConfigureAwait(false);
        }

        private async Task<ThreadMessageResponse> WaitForThreadMessageAsync(string threadId, string runId, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
            FileExtensionChecker.ValidateNotBlank(runId, nameof(runId));

            // PollForCompletionAsync repeatedly calls the status lambda until it reports
            // completion, and the same token is shared by each status call and by the polling
            // loop.
            var status = await PollForCompletionAsync(
                () => GetThreadMessageStatusAsync(threadId, runId, cancellationToken),
                cancellationToken)
                .ConfigureAwait(false);

            // An explicit cast, so a polled result of any other runtime type throws
            // InvalidCastException.
            return (ThreadMessageResponse)status;
        }

        /// <summary>
        /// Steps must run in this order. First a run is created, then the helper waits for that run
        /// to finish, fetches the assistant's reply, and processes its annotations before the text
        /// is read.
        /// </summary>
        private async Task<string> GetResponseOnThreadAsync(string threadId, RunCreateRequest runRequest, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            var runResponse = await CreateRunAsync(threadId, runRequest, cancellationToken).ConfigureAwait(false);

            // A failed run creation stops the flow here, and the exception carries the thread id
            // and the API error message.
            if (!runResponse.IsSuccessful)
            {
                throw new AIClientException(string.Format("Failed creating run in thread '{0}': {1}", threadId, runResponse.ErrorMessage));
            }

            await WaitForRunToCompleteAsync(threadId, runResponse.Id, cancellationToken)
                    .ConfigureAwait(false);

            // The second argument is null, so the helper waits on the thread itself rather than on
            // a particular run.
            var response = await WaitForAssistantMessageAsync(threadId, null, cancellationToken)
                .ConfigureAwait(false);

            await ProcessMessageAnnotationsAsync(response, cancellationToken)
                .ConfigureAwait(false);

            // Only the first content part is returned. A part without text yields an empty string
            // instead of null.
            return response.Content[0].Text == null
                ? string.Empty
                : response.Content[0].Text.Value;
        }

        /// <summary>
        /// Lists a thread's runs. Routes.WithQuery builds the runs path from the query object, so
        /// paging and ordering come from the caller's parameters.
        /// </summary>
        private async Task<RunListResponse> RetrieveRunsAsync(string threadId, RunListQueryParameters query, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));

            return await HandleRequestAsync(
                () => this.httpClient.GetAsync(Routes.WithQuery($"threads/{threadId}/runs", query)),
                OpenAIJsonSerializer.DeserializeRunListResponse,
                cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Takes no id, so the only precondition checked before the request is the disposed state.
        /// </summary>
        private async Task<AssistantListResponse> RetrieveAssistantsAsync(AssistantListQueryParameters query, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            return await HandleRequestAsync(
                () => this.httpClient.GetAsync(Routes.WithQuery("assistants", query)),
                OpenAIJsonSerializer.DeserializeAssistantListResponse,
                cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Asynchronously deletes a vector store file from a vector store identified by the specified ID.
        /// </summary>
        /// <param name="vectorStoreId">The unique identifier of the vector store from which to delete the vector store file.</param>
        /// <param name="fileId">The unique identifier of the vector store file to delete.</param>
        /// <param name="cancellationToken">Optional cancellation token to cancel the operation.</param>
        private async Task<DeleteStatusResponse> DeleteVectorStoreFileAsync(string vectorStoreId, string fileId, CancellationToken? cancellationToken)
        {
            // Both ids are validated before the route is formed. The file is removed from this
            // vector store only, through the vector store's files route.
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(vectorStoreId, nameof(vectorStoreId));
            FileExtensionChecker.ValidateNotBlank(fileId, nameof(fileId));

            return await HandleRequestAsync(
                () => this.httpClient.DeleteAsync($"vector_stores/{vectorStoreId}/files/{fileId}", new StringContent(string.Empty, Encoding.UTF8, "application/json")),
                OpenAIJsonSerializer.DeserializeDeleteStatusResponse,
                cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Fetches a single step of a run. All three ids are validated in path order before the
        /// nested route is built.
        /// </summary>
        private async Task<RunStepResponse> RetrieveRunStepAsync(string threadId, string runId, string stepId, CancellationToken? cancellationToken)
        {
            AssertDisposed();

            FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
            FileExtensionChecker.ValidateNotBlank(runId, nameof(runId));
            FileExtensionChecker.ValidateNotBlank(stepId, nameof(stepId));

            return await HandleRequestAsync(
                    () => this.httpClient.GetAsync($"threads/{threadId}/runs/{runId}/steps/{stepId}"),
                    OpenAIJsonSerializer.DeserializeRunStepResponse,
                    cancellationToken)
                    .ConfigureAwait(false);
        }
    }
}
