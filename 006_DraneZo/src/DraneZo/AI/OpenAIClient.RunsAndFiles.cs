/*
 * Wraps the REST endpoints for assistants, completions, thread runs, run steps and files in async
 * methods. Each method builds a relative path with GetUrl, passes the matching executor call to
 * HandleRequestAsync as a deferred lambda, and awaits it with ConfigureAwait(false).
 * RunAndGetAssistantResponseAsync chains these calls. It creates a run, polls it through
 * WaitForRunToCompleteAsync until the run reaches a terminal status, fetches one thread message,
 * rewrites that message's annotations into numbered markers with cited file names, and returns the
 * text.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace DraneZo.AI
{
    public partial class OpenAIClient : AIClientBase, IOpenAIClient, IChatClient<OpenAIChatCopilotOptions>, IAIClient,
        ISummaryClient<OpenAISummaryCopilotOptions>, IImageDescriptionClient<OpenAIImageDescriptionCopilotOptions>,
        IOcrClient<OpenAIOcrCopilotOptions>
    {
        /// <summary>
        /// Sends the modify request as a POST to assistants/{assistantId}, with an empty string
        /// dictionary as the second executor argument and null as the second HandleRequestAsync
        /// argument.
        /// </summary>
        public async Task<AssistantResponse> ModifyAssistantAsync(
            string assistantId,
            AssistantModifyRequest assistantModifyRequest,
            CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                () => executor.PostAsync<AssistantResponse>(
                        GetUrl($"assistants/{assistantId}"),
                        new System.Collections.Generic.Dictionary<string, string>(), assistantModifyRequest),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        /// <summary>
        /// Issues a DELETE on the assistant path and gives HandleRequestAsync a lambda that returns
        /// the status string unchanged, where the POST-based methods pass null.
        /// </summary>
        public async Task<DeleteStatusResponse> DeleteAssistantAsync(
            string assistantId,
            CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.DeleteAsync<DeleteStatusResponse>(
                        GetUrl($"assistants/{assistantId}")), 
                    (statusString) => statusString,
                    cancellationToken)
                .ConfigureAwait(false);
        }

        public async Task<CompletionResponse> CreateCompletionAsync(
            CompletionCreateRequest completionCreateRequest,
            CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                () => executor.PostAsync<CompletionResponse>(GetUrl("completions"),
                    new System.Collections.Generic.Dictionary<string, string>(), completionCreateRequest),
                null,
                cancellationToken)
            .ConfigureAwait(false);
        }
        
        /// <summary>
        /// Starts a run on an existing thread by posting the create request to
        /// threads/{threadId}/runs.
        /// </summary>
        public async Task<RunResponse> CreateRunAsync(string threadId, RunCreateRequest runCreateRequest, CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.PostAsync<RunResponse>(GetUrl($"threads/{threadId}/runs"),
                        new System.Collections.Generic.Dictionary<string, string>(), runCreateRequest),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        /// <summary>
        /// Posts to threads/runs, so no thread id is supplied; the request object carries what the
        /// service needs to create the thread and start the run together.
        /// </summary>
        public async Task<RunResponse> CreateThreadAndRunAsync(RunThreadCreateRequest runCreateRequest, CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.PostAsync<RunResponse>(GetUrl($"threads/runs"),
                        new System.Collections.Generic.Dictionary<string, string>(), runCreateRequest),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        /// <summary>
        /// queryParameters may stay null; it is handed to GetUrl together with the path.
        /// </summary>
        public async Task<RunListResponse> GetRunsAsync(string threadId, RunListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.GetAsync<RunListResponse>(GetUrl($"threads/{threadId}/runs", queryParameters)),
                    (statusString) => statusString,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        public async Task<RunResponse> GetRunAsync(string threadId, string runId, CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.GetAsync<RunResponse>(GetUrl($"threads/{threadId}/runs/{runId}")),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        public async Task<RunResponse> ModifyRunAsync(string threadId, string runId, 
            RunModifyRequest assistantModifyRequest, CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.PostAsync<RunResponse>(
                        GetUrl($"threads/{threadId}/runs/{runId}"),
                        new System.Collections.Generic.Dictionary<string, string>(),
                        assistantModifyRequest),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        /// <summary>
        /// The cancel call is a POST whose body is the literal string "{}", not a request object.
        /// </summary>
        public async Task<RunResponse> CancelRunAsync(string threadId, string runId, CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.PostAsync<RunResponse>(
                        GetUrl($"threads/{threadId}/runs/{runId}/cancel"),
                        new System.Collections.Generic.Dictionary<string, string>(), "{}"),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
                
        /// <summary>
        /// Polls GetRunAsync every 500 ms and returns the first response whose status is Cancelled,
        /// Expired or Completed. Any other status loops again with no attempt limit. The token
        /// reaches only the GetRunAsync calls, not the delay.
        /// </summary>
        public async Task<RunResponse> WaitForRunToCompleteAsync(string threadId, string runId, 
            CancellationToken? cancellationToken = null)
        {
            while (true)
            {
                var assistantResponse = await GetRunAsync(threadId, runId, cancellationToken)
                    .ConfigureAwait(false);
                var completionStatuses = new[] {RunStatuses.Cancelled, RunStatuses.Expired, RunStatuses.Completed};
                if (!completionStatuses.Contains(assistantResponse.Status))
                    await Task.Delay(500).ConfigureAwait(false);
                else
                    return assistantResponse;
            }
        }
        
        /// <summary>
        /// Runs the thread and then reads the reply. The steps must stay in this order: create the
        /// run, wait for a terminal status, read one message, then rewrite its annotations. The
        /// thread must already exist.
        /// </summary>
        public async Task<string> RunAndGetAssistantResponseAsync(
            string threadId, 
            RunCreateRequest runCreateRequest, 
            CancellationToken? cancellationToken)
        {
            var createRunResponse = await CreateRunAsync(threadId, runCreateRequest, cancellationToken)
                .ConfigureAwait(false);

            var status = await WaitForRunToCompleteAsync(threadId, createRunResponse.Id, cancellationToken)
                .ConfigureAwait(false);

            // A run that ends Cancelled or Expired stops here with InvalidOperationException; only
            // Completed goes on to read messages.
            if (status.Status != RunStatuses.Completed)
                throw new InvalidOperationException($"Run status is '{status.Status}' and not completed, the text retrieval failed");

            // Asks for a single message (Limit = 1) and takes data[0] as the reply, so the list
            // must hold at least one message with at least one content part.
            var response = await GetThreadMessagesAsync(
                    threadId,new ThreadMessageListQueryParameters {Limit = 1}, cancellationToken)
                .ConfigureAwait(false);

            var data = response.Data;
            var textResponse = data[0].Content[0].Text;
            // The annotations are rewritten before the wait loop below, and the loop does not
            // touch the text captured in textResponse.
            await ProcessMessageAnnotationsAsync(data[0], cancellationToken)
                .ConfigureAwait(false);
            
            // Re-reads the newest message while it exists and is still from the user. The loop
            // ends once the newest message is not from the user or disappears.
            while (data.Count == 1 && data[0].Role == ThreadMessageRoles.User)
            {
                // Each pass refetches one message with the same query and no delay between
                // requests.
                response = await GetThreadMessagesAsync(
                        threadId,new ThreadMessageListQueryParameters {Limit = 1}, cancellationToken)
                    .ConfigureAwait(false);
                
                data = response.Data;
            }          
            
            // Returns the Value read from the message fetched before the loop, not from any
            // message fetched inside it.
            return textResponse.Value;
        }

        private async Task ProcessMessageAnnotationsAsync(ThreadMessageResponse threadMessage, CancellationToken? cancellationToken)
        {
            // A message with null or empty content is left unchanged.
            if (threadMessage.Content == null || threadMessage.Content.Count == 0)
                return;
            
            var textResponse = threadMessage.Content[0].Text;
            // Without annotations the text keeps its original form and no file list is appended.
            if (textResponse.Annotations.Count == 0) 
                return;
            
            var annotations = textResponse.Annotations;
            var files = new System.Collections.Generic.List<string>();
            var stringBuilder = new StringBuilder(textResponse.Value);
            for (int i = 0; i < annotations.Count; i++)
            {
                var annotation = annotations[i];                               
                // StringBuilder.Replace swaps every occurrence of the annotation text, not just
                // the first. For example, "See x[s]" with annotation 0 having text "[s]" becomes
                // "See x【0】". The marker number is the annotation's index, whether or not it cites
                // a file.
                stringBuilder.Replace(annotation.Text, $"【{i}】");
                
                // Annotations without a file citation keep their marker but add no line to the
                // file list.
                if(annotation.FileCitation == null)
                    continue;
                // Each citation costs one GetFileAsync call, made in sequence, to turn the file id
                // into a file name.
                var file = await GetFileAsync(annotation.FileCitation.FileId, cancellationToken)
                    .ConfigureAwait(false);
                // Continuing the example, a citation of a file named f.pdf adds the line "【0】
                // f.pdf".
                files.Add($"【{i}】 {file.Filename}");
            }

            // Two newlines separate the body from the file list. They are appended even when files
            // is empty, so text whose annotations cite no files still gains trailing blank lines.
            stringBuilder.Append(Environment.NewLine);
            stringBuilder.Append(Environment.NewLine);
            stringBuilder.Append(string.Join(Environment.NewLine, files));
            // The rewritten text replaces Value on the message's first content part, so callers
            // see the markers and the list in place of the raw annotation text.
            textResponse.Value = stringBuilder.ToString();
        }

        /// <summary>
        /// Checks disposal, then lists files with a GET on files using a new default
        /// ListQueryParameters and no status mapping.
        /// </summary>
        private async Task<FileListResponse> GetFilesAsync(
            string purpose,
            CancellationToken? cancellationToken)
        {
            AssertDisposed();
            return await HandleRequestAsync(
                () => executor.GetAsync<FileListResponse>(GetUrl($"files", new ListQueryParameters())),
                null,
                cancellationToken)
                .ConfigureAwait(false);
        }
        
        /// <summary>
        /// Checks disposal, then runs both ids through ValidateNotBlank, so a blank id fails before
        /// any HTTP request is made.
        /// </summary>
        public async Task<RunStepListResponse> GetRunStepsAsync(string threadId, string runId, RunStepListQueryParameters queryParameters = null, CancellationToken? cancellationToken = null)
        {
            AssertDisposed();
            FileExtensionChecker.ValidateNotBlank(threadId, StringDecoder2.GetString(1581214730));
            FileExtensionChecker.ValidateNotBlank(runId, StringDecoder2.GetString(1581214099));
            return await HandleRequestAsync(
                    () => executor.GetAsync<RunStepListResponse>(
                        GetUrl($"threads/{threadId}/runs/{runId}/steps", queryParameters)),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        /// <summary>
        /// Builds the step path directly from the three ids, with no disposal or blank-id checks.
        /// </summary>
        public async Task<RunStepResponse> GetRunStepAsync(string threadId, string runId, string stepId, CancellationToken? cancellationToken = null)
        {
            return await HandleRequestAsync(
                    () => executor.GetAsync<RunStepResponse>(
                        GetUrl($"threads/{threadId}/runs/{runId}/steps/{stepId}")),
                    null,
                    cancellationToken)
                .ConfigureAwait(false);
        }
        
        /// <summary>
        /// Checks disposal and validates fileId with ValidateNotBlank before the DELETE. Its status
        /// lambda passes both the file id and the status string to TextFormatter5.FormatFieldNote.
        /// </summary>
        private async Task<DeleteStatusResponse> DeleteFileAsync(string fileId, CancellationToken? cancellationToken = null)
        {
            AssertDisposed();
            FileExtensionChecker.ValidateNotBlank(fileId, StringDecoder2.GetString(1581213789));
            return await HandleRequestAsync(
                () => executor.DeleteAsync<DeleteStatusResponse>(GetUrl($"files/{fileId}")),
                (status) => TextFormatter5.FormatFieldNote(fileId, status),
                cancellationToken)
                .ConfigureAwait(false);
        }
    }
}
