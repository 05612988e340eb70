using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

/// <summary>
/// OpenAI context lifecycle: validate context, restore the remote vector store,
/// delete remote artifacts, and save <see cref="OpenAIContext"/>.
/// </summary>
internal sealed partial class OpenAiResourceManager : IOpenAiClient
{
    private readonly IOpenAIClient m_client;
    private OpenAIContext m_openAIContext;

    /// <summary>
    /// Initializes a new instance of the <see cref="OpenAiResourceManager"/> class.
    /// </summary>
    /// <param name="client">The client.</param>
    internal OpenAiResourceManager(IOpenAIClient client)
    {
        this.m_client = client;
        // The instance starts with an empty context. It is replaced only after a successful
        // Verify.
        this.m_openAIContext = new OpenAIContext();
    }

    /// <summary>
    /// Get OpenAIContext.
    /// </summary>
    /// <returns>OpenAIContext.</returns>
    public OpenAIContext GetContext()
    {
        return m_openAIContext;
    }

    /// <summary>
    /// Saves runtime context to disk as JSON.
    /// </summary>
    /// <param name="filePath">Target file path.</param>
    /// <param name="context">Context.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>A task that completes when the file is written.</returns>
    public async Task Save(string filePath, OpenAIContext context, CancellationToken? cancellationToken)
    {
        // The second argument is passed as true to the JSON serializer.
        var content = CommonHelpers.SerializeToJson(context, true);
        // The synchronous file write runs on the thread pool. The token only stops the work from
        // being scheduled and cannot interrupt a write that has started. A null token counts as
        // none.
        await Task.Run(() => System.IO.File.WriteAllText(filePath, content), CancellationTokenExtensions.NoneIfNull(cancellationToken)).ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes the remote resources referenced by the given context.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>A task that completes when the resources are deleted.</returns>
    public async Task SetContext(OpenAIContext context, CancellationToken? cancellationToken = default)
    {
        // Despite the method name, this only deletes the remote resources the context references
        // and does not change m_openAIContext.
        await RemoveOpenAiAssistant(context, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Deletes the remote resources referenced by the context with the given id.
    /// </summary>
    /// <param name="contextId">The context id.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>A task that completes when the resources are deleted.</returns>
    public async Task SetContext(string contextId, CancellationToken? cancellationToken = default)
    {
        // The context is loaded by id and then handled exactly as in the overload that takes a
        // context.
        var context = LoadContext(contextId);
        await RemoveOpenAiAssistant(context, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Validates runtime context against the Assistant v2 API.
    /// The assistant, thread, vector store and its file list must exist and match the context.
    /// An expired vector store is recreated and attached to the assistant.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>true if the context is valid.</returns>
    /// <exception cref="ArgumentException">Thrown when <paramref name="context"/> is null or required remote identifiers are missing.</exception>
    /// <exception cref="AICopilotException">Thrown when referenced remote OpenAI resources are missing or inconsistent.</exception>
    private async Task<bool> Verify(OpenAIContext context, CancellationToken? cancellationToken)
    {
        if (context == null)
        {
            throw new ArgumentException("OpenAIContext is null.");
        }

        if (string.IsNullOrWhiteSpace(context.AssistantId))
        {
            throw new ArgumentException($"The {nameof(OpenAIContext.AssistantId)} field is empty.");
        }

        if (string.IsNullOrWhiteSpace(context.ThreadId))
        {
            throw new ArgumentException($"The {nameof(OpenAIContext.ThreadId)} field is empty.");
        }

        var AssistantStatus = await m_client.GetAssistantAsync(context.AssistantId, cancellationToken).ConfigureAwait(false);
        if (!AssistantStatus.IsSuccessful)
        {
            throw new AICopilotException($"The assistant '{context.AssistantId}' does not appear to be valid. a valid OpenAI openAiAssistantRiD is required (see https://platform.openai.com/docs/assistants/deep-dive/creating-assistants). For this operation the 'GET Assistant' was utilised. Reason: {AssistantStatus.ErrorMessage}");
        }

        var threadResponse = await m_client.GetThreadAsync(context.ThreadId, cancellationToken).ConfigureAwait(false);
        if (!threadResponse.IsSuccessful)
        {
            throw new AICopilotException($"The thread '{context.ThreadId}' does not appear to be valid. a valid OpenAI openAiAssistantThreadId is required (see https://platform.openai.com/docs/assistants/deep-dive/creating-assistants). For this operation the 'GET Thread' was utilised. Reason: {threadResponse.ErrorMessage}");
        }

        // Only the first vector store id on the assistant's file-search resources is compared. Any
        // further ids are ignored.
        var vectorStoreId = GetVectorStoreId(AssistantStatus.ToolResources);

        // No store in the context and none on the assistant counts as valid. The store and file
        // checks are skipped and nothing is restored.
        if (string.IsNullOrWhiteSpace(context.VectorStoreId) && string.IsNullOrWhiteSpace(vectorStoreId))
        {
            m_openAIContext = context;
            return true;
        }

        // If only one side has a store id, the ids differ and this throws. A null context id never
        // equals the empty string that GetVectorStoreId returns.
        if (!string.Equals(context.VectorStoreId, vectorStoreId))
        {
            throw new AICopilotException($"OpenAI vectorStoreId '{context.VectorStoreId}' is not equal to a assistant API property '{vectorStoreId}' which does not appear to be valid.");
        }

        var vectorStore = await m_client.GetVectorStoreAsync(context.VectorStoreId, cancellationToken).ConfigureAwait(false);
        if (!vectorStore.IsSuccessful)
        {
            throw new AICopilotException($"The vector store '{context.VectorStoreId}' Does not appear to be valid. Reason: {vectorStore.ErrorMessage}");
        }

        var vectorStoreFiles = await m_client.GetVectorStoreFilesAsync(context.VectorStoreId, null, cancellationToken).ConfigureAwait(false);
        if (!vectorStoreFiles.IsSuccessful)
        {
            throw new AICopilotException($"The vector store '{context.VectorStoreId}' file list Does not appear to be valid. Reason: {vectorStoreFiles.ErrorMessage}");
        }

        // The file ids in the context must match the ids listed for the vector store. When they
        // differ, the message shows a null context list as empty.
        if (!CommonHelpers.ListsEqual<string>(context.FileIds, vectorStoreFiles.GetFileIdList()))
        {
            throw new AICopilotException($"OpenAI FileIds '{(context.FileIds == null ? string.Empty : string.Join(",", context.FileIds))}' is not equal to a vectorStore files API property '{string.Join(",", vectorStoreFiles.GetFileIdList())} which does not appear to be valid");
        }

        // This is assigned before the restore step because RestoreVectorStore works on
        // m_openAIContext. If the restore throws, the context has still been adopted.
        m_openAIContext = context;
        await RestoreVectorStore(vectorStore, cancellationToken).ConfigureAwait(false);
        return true;
    }

    private string GetVectorStoreId(ToolResources toolResources)
    {
        // A missing tool-resources object, no file search, a null list or an empty list all give
        // the empty string rather than null.
        if (toolResources?.FileSearch?.VectorStoreIds == null || toolResources.FileSearch.VectorStoreIds.Count == 0)
        {
            return string.Empty;
        }

        return toolResources.FileSearch.VectorStoreIds[0];
    }

    /// <summary>
    /// Restores vector store.
    /// </summary>
    /// <param name="vectorStore">vector store.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>A task that completes when restore finishes.</returns>
    private async Task RestoreVectorStore(VectorStoreResponse vectorStore, CancellationToken? cancellationToken)
    {
        // Only an expired store is replaced; any other status leaves the store and the assistant
        // untouched. Callers set m_openAIContext first, because the delete, the new store's file
        // list and the relink all read it.
        if (string.Equals(vectorStore.Status, OpenAIConstants.expired))
        {
            // The delete result is not checked, so a failed delete of the expired store still goes
            // on to create the replacement.
            var result = await m_client.DeleteVectorStoreAsync(m_openAIContext.VectorStoreId, cancellationToken).ConfigureAwait(false);

            // The new store keeps the old store's name, expiry policy and metadata, so it can
            // expire again on the same terms. Its files come from the context, which Verify has
            // already matched against the old store's file list.
            var response = await m_client.CreateVectorStoreAndWaitToCompleteAsync(new VectorStoreCreateRequest
            {
                FileIds = m_openAIContext.FileIds,
                Name = vectorStore.Name,
                ExpiresAfter = vectorStore.ExpiresAfter,
                Metadata = vectorStore.Metadata,
            }, cancellationToken).ConfigureAwait(false);

            if (!response.IsSuccessful)
            {
                throw new AICopilotException($"The vector store creation failed. FileIds: {(m_openAIContext.FileIds == null ? string.Empty : string.Join(",", m_openAIContext.FileIds))}. Reason: {response.ErrorMessage}");
            }

            // The context now holds the new store id before the assistant is relinked. If the
            // modify call below fails, the context and the assistant disagree, and a later Verify
            // throws on the id mismatch.
            m_openAIContext.VectorStoreId = response.Id;

            // The tool list is set to file search only, and its store list is set to the single
            // new id. Any other tools or store ids on the assistant are not kept by this request.
            var modifyResponse = await m_client.ModifyAssistantAsync(m_openAIContext.AssistantId, new AssistantModifyRequest
            {
                Tools = new List<Tool>() { Tool.FileSearch },
                ToolResources = new ToolResources
                {
                    FileSearch = new FileSearch
                    {
                        VectorStoreIds = new List<string>()
                        {
                            m_openAIContext.VectorStoreId
                        }
                    }
                }
            }, cancellationToken).ConfigureAwait(false);

            if (!modifyResponse.IsSuccessful)
            {
                throw new AICopilotException($"The assistant modify failed. Reason: {modifyResponse.ErrorMessage}");
            }
        }
    }

    /// <summary>
    /// Deletes the thread, assistant, vector store and files referenced by the context.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>System.Threading.Tasks.Task.</returns>
    private async Task RemoveOpenAiAssistant(OpenAIContext context, CancellationToken? cancellationToken)
    {
        // Each delete is started only when its id is present, and all of them run concurrently. If
        // any task faults, Task.WhenAll rethrows after every task has finished, so one failure
        // does not stop the other deletes.
        var tasks = new List<Task>();

        if(!string.IsNullOrWhiteSpace(context.ThreadId))
        {
            tasks.Add(m_client.DeleteThreadAsync(context.ThreadId, cancellationToken));
        }

        if(!string.IsNullOrWhiteSpace(context.AssistantId))
        {
            tasks.Add(m_client.DeleteAssistantAsync(context.AssistantId, cancellationToken));
        }

        if (!string.IsNullOrWhiteSpace(context.VectorStoreId))
        {
            tasks.Add(m_client.DeleteVectorStoreAsync(context.VectorStoreId, cancellationToken));
        }

        if (context.FileIds != null)
        {
            tasks.AddRange(BuildDeleteFileTasks(context.FileIds, cancellationToken));
        }

        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    /// <summary>
    /// Builds delete tasks for files uploaded for an assistant session.
    /// </summary>
    /// <returns>List of file delete tasks.</returns>
    private List<Task> BuildDeleteFileTasks(List<string> fileIds, CancellationToken? cancellationToken)
    {
        var tasks = new List<Task>();
        foreach (var fileId in fileIds)
        {
            // Blank entries are skipped so that no delete request goes out with an empty id.
            // Duplicate ids each get their own request.
            if (string.IsNullOrWhiteSpace(fileId))
            {
                continue;
            }

            tasks.Add(m_client.DeleteFileAsync(fileId, cancellationToken));
        }

        return tasks;
    }
}
