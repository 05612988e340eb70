/*
 * Wraps REST endpoints for threads, thread runs, run steps, vector stores, vector store file
 * batches and file upload, following one pattern. Each method first calls AssertDisposed, then,
 * where it takes identifiers or required strings, checks them before any request is made. It then
 * passes HandleRequestAsync the base URL from GetMainEndpointUrl and a lambda that turns that base
 * into the full endpoint path, and awaits the result with ConfigureAwait(false). The methods share
 * no state beyond the client instance and can be called in any order.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI.Summary;

namespace DraneZo.AI
{
    public partial class OpenAIClient : AIClientBase, IOpenAIClient, IChatClient<OpenAIChatCopilotOptions>, IAIClient, ISummaryClient<OpenAISummaryCopilotOptions>, IImageDescriptionClient<OpenAIImageDescriptionCopilotOptions>, IOcrClient<OpenAIOcrCopilotOptions>
    {
        #region Assistants

        #region Assistants - Assistants

        /// <summary>
        /// Create Thread.
        /// https://platform.openai.com/docs/api-reference/threads/createThread
        /// </summary>
        /// <returns>Thread.</returns>
        public async Task<ThreadResponse> CreateThreadAsync(
            ThreadCreateRequest request,
            CancellationToken? cancellationToken = null)
        {
            // AssertDisposed comes first here, as in every method of this file, so it runs before
            // any URL is built.
            AssertDisposed();

            // The lambda appends a fixed path to the base URL, so a base of B yields B/v1/threads.
            return await HandleRequestAsync(GetMainEndpointUrl(),
                    defaultUrl => $"{defaultUrl}/v1/threads",
                    cancellationToken)
                .ConfigureAwait(false);
        }
        /// <summary>
        /// Create Run.
        /// https://platform.openai.com/docs/api-reference/runs/createThread
        /// </summary>
        /// <returns>RunResponse.</returns>
        public async Task<RunResponse> CreateThreadRunAsync(
            RunThreadCreateRequest request,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();

            // The path comes from TextFormatter5.DecorateTitle applied to the base URL, not from
            // an inline template.
            return await HandleRequestAsync(
                    GetMainEndpointUrl(),
                    defaultUrl => TextFormatter5.DecorateTitle(defaultUrl),
                    cancellationToken)
                .ConfigureAwait(false);
        }

        #endregion

        #region Assistants - Runs

        /// <summary>
        /// Fetches one run step, addressed by its thread, run and step ids.
        /// </summary>
        public async Task<RunStepResponse> GetRunStepAsync(
            string threadId,
            string runId,
            string stepId,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();

            // The checks run in the order thread, run, step, so when several ids are blank the
            // first failing check is the one reported. Each label passed with an id is obtained
            // from StringDecoder2.
            FileExtensionChecker.ValidateNotBlank(threadId, StringDecoder2.GetString(1581214730));
            FileExtensionChecker.ValidateNotBlank(runId, StringDecoder2.GetString(1581214099));
            FileExtensionChecker.ValidateNotBlank(stepId, StringDecoder2.GetString(1581213822));

            // The ids are interpolated into the path as given, so a thread "t", run "r" and step
            // "s" yield B/v1/threads/t/runs/r/steps/s.
            return await HandleRequestAsync(
                    GetMainEndpointUrl(),
                    defaultUrl => $"{defaultUrl}/v1/threads/{threadId}/runs/{runId}/steps/{stepId}",
                    cancellationToken)
                .ConfigureAwait(false);
        }

        #endregion

        #region Assistants - Vector Stores - Files

        /// <summary>
        /// List vector store file batch files.
        /// </summary>
        public async Task<VectorStoreFileListResponse> ListVectorStoreFileBatchFilesAsync(
            string vectorStoreId,
            string batchId,
            VectorStoreFileBatchFileListQueryParameters parameters,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();

            // Both ids must be non-blank before the request is attempted, with the vector store id
            // checked first.
            FileExtensionChecker.ValidateNotBlank(vectorStoreId, StringDecoder2.GetString(1581214119));
            FileExtensionChecker.ValidateNotBlank(batchId, StringDecoder2.GetString(1581214131));

            // TextFormatter5.FormatPairNote receives both ids and the base URL and builds the path
            // from them.
            return await HandleRequestAsync(GetMainEndpointUrl(),
                    defaultUrl => TextFormatter5.FormatPairNote(vectorStoreId, batchId, defaultUrl),
                    cancellationToken)
                .ConfigureAwait(false);
        }

        /// <summary>
        /// Cancel vector store file batch.
        /// </summary>
        public async Task<VectorStoreFileBatchResponse> CancelVectorStoreFileBatchAsync(
            string vectorStoreId,
            string batchId,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();

            // Same two checks, in the same order and with the same labels, as the batch file
            // listing method.
            FileExtensionChecker.ValidateNotBlank(vectorStoreId, StringDecoder2.GetString(1581214119));
            FileExtensionChecker.ValidateNotBlank(batchId, StringDecoder2.GetString(1581214131));

            // The cancel endpoint is the batch path with /cancel appended.
            return await HandleRequestAsync(GetMainEndpointUrl(),
                    defaultUrl => $"{defaultUrl}/v1/vector_stores/{vectorStoreId}/file_batches/{batchId}/cancel",
                    cancellationToken)
                .ConfigureAwait(false);
        }

        #endregion

        #region Assistants - Vector Stores

        /// <summary>
        /// List vector stores.
        /// </summary>
        public async Task<VectorStoreListResponse> ListVectorStoresAsync(
            VectorStoreListQueryParameters parameters,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();

            // This endpoint needs no id, so nothing is validated before the request.
            return await HandleRequestAsync(GetMainEndpointUrl(),
                    defaultUrl => $"{defaultUrl}/v1/vector_stores",
                    cancellationToken)
                .ConfigureAwait(false);
        }

        #endregion

        #region Assistants - Files

        /// <summary>
        /// Upload file.
        /// </summary>
        public async Task<FileResponse> UploadFileAsync(
            string fileName,
            string purpose,
            byte[] data,
            CancellationToken? cancellationToken = null)
        {
            AssertDisposed();

            // Purpose is checked before fileName, so when both are blank the purpose error is
            // thrown. Null, empty and whitespace-only values all count as blank, and the failure
            // is an AIClientException.
            if (string.IsNullOrWhiteSpace(purpose))
            {
                throw new AIClientException(TextFormatter5.FormatQuoted(StringDecoder2.GetString(1581213736)));
            }

            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new AIClientException(TextFormatter5.FormatQuoted(StringDecoder2.GetString(1580697451)));
            }

            // Builds a multipart form with purpose as a string part and data as a byte part
            // carrying fileName as its file name. The purpose part uses the same decoded key that
            // appears in the purpose error message.
            var content = new MultipartFormDataContent
            {
                { new StringContent(purpose), StringDecoder2.GetString(1581213736) },
                { new ByteArrayContent(data), StringDecoder2.GetString(1580696739), fileName }
            };

            // The upload goes to the fixed path B/v1/files.
            return await HandleRequestAsync(GetMainEndpointUrl(),
                    defaultUrl => $"{defaultUrl}/v1/files",
                    cancellationToken)
                .ConfigureAwait(false);
        }

        #endregion

        #endregion
    }
}
