using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo.AI
{
    /// <summary>
    /// A client for interacting with OpenAI API.
    /// </summary>
    public partial class OpenAIClient : AIClientBase, IOpenAIClient
    {
        /// <summary>
        /// Creates vector store and waits until its processing is completed.
        /// </summary>
        /// <param name="request">The request with vector store settings.</param>
        /// <param name="cancellationToken">A <see cref="CancellationToken"/> that cancels current operation.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="AIClientException">Exceptions</exception>
        private async Task<VectorStoreResponse> CreateVectorStoreAndWaitToCompleteAsync(
            VectorStoreCreateRequest request,
            CancellationToken? cancellationToken = default)
        {
            // Every entry point checks disposal first, so a disposed client throws before any
            // request is built or sent.
            this.AssertDisposed();
            var vectorStore = await this.CreateVectorStoreAsync(request, cancellationToken).ConfigureAwait(false);
            // An unsuccessful creation is reported before any waiting starts, and the message
            // includes the requested file ids so the failing batch can be identified.
            if (!vectorStore.IsSuccessful)
            {
                throw new AIClientException(
                    TextFormatter5.FormatListNote(request.FileIds, vectorStore.ErrorMessage));
            }

            // Waiting uses the id returned by the service, so the result reflects the store's
            // state once processing is complete rather than its state at creation.
            return await this.WaitForVectorStoreToCompleteAsync(vectorStore.Id, cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Creates a run to perform some actions with the documents.
        /// </summary>
        /// <param name="threadId">The unique thread identifier.</param>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="ArgumentException">Exceptions.</exception>
        /// <exception cref="AIClientException">Exceptions.</exception>
        private async Task<RunResponse> CreateRunAsync(string threadId, RunCreateRequest request,
            CancellationToken? cancellationToken = default)
        {
            this.AssertDisposed();
            FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));

            // A threadId that passed ValidateNotBlank is never blank here, so this branch is a
            // second guard that only matters if the earlier check is changed or removed.
            if (string.IsNullOrWhiteSpace(threadId))
            {
                throw new AIClientException(
                    TextFormatter5.FormatQuoted(nameof(threadId)));
            }

            return await this.HandleRequestAsync(
                async () =>
                {
                    // Tools, Metadata and Additional may be null; each then serializes as a null
                    // field rather than failing.
                    var toolsParams = request.Tools?.ToJson();
                    var metadataParams = request.Metadata?.ToJson();
                    var additionalParams = request.Additional?.ToJson();
                    var instructions = !string.IsNullOrWhiteSpace(request.Instructions)
                        ? request.Instructions
                        : null;
                    // The anonymous object's property names become the JSON field names sent to
                    // the service, so renaming a property changes the request body.
                    var requestJson = new
                    {
                        assistant = request.AssistantId,
                        model = request.ModelName,
                        tools = toolsParams,
                        metadata = metadataParams,
                        additional = additionalParams,
                        instructions = (!string.IsNullOrWhiteSpace(instructions)
                            ? instructions
                            : "Instructions are not provided. "
                              + "You need to read files in attachments.")
                    }.ToJson();

                    // The thread id is placed into the path unencoded, so it must hold only
                    // characters that are valid in a URL path segment.
                    return await this.SubmitAttemptWrapped($"/threads/{threadId}/runs", requestJson, SendPostAsync);
                },
                message => $"Failed to create thread run due to API its error {message}",
                cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Modifies a run.
        /// </summary>
        /// <param name="threadId">The unique thread identifier.</param>
        /// <param name="runId">The unique run identifier.</param>
        /// <param name="request">The request.</param>
        /// <param name="cancellationToken">A cancellation token.</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        /// <exception cref="ArgumentNullException">Exceptions.</exception>
        /// <exception cref="AIClientException">Exceptions.</exception>
        private async Task<RunResponse?> ModifyRunAsync(string threadId, string runId, RunModifyRequest request,
            CancellationToken? cancellationToken = default)
        {
            this.AssertDisposed();
            FileExtensionChecker.ValidateNotBlank(threadId, nameof(threadId));
            FileExtensionChecker.ValidateNotBlank(runId, nameof(runId));

            return await this.HandleRequestAsync(
                async () =>
                {
                    var metadataParams = request.Metadata?.ToJson();

                    // Both a null and an empty Metadata collection send a null value, so an empty
                    // dictionary never goes out as an empty object.
                    var requestJson = new
                    {
                        metadata = request.Metadata is null || request.Metadata.Count == 0
                            ? null
                            : metadataParams
                    }.ToJson();

                    return await this.SubmitAttemptWrapped(
                        $"/threads/{threadId}/runs/{runId}",
                        requestJson,
                        SendPostAsync);
                },
                message =>
                    $"Failed to update thread run information due to API its error {message}",
                cancellationToken).ConfigureAwait(false);
        }
    }
}
