/*
 * Keeps the state of one assistant session on an AI client: the assistant, vector store, main
 * thread, uploaded file ids, and extra threads created for single runs. State comes either from
 * SetContext, which takes existing ids, or from the Create methods, which store the client's
 * response and throw AICopilotException if it reports failure. CreateRunAsync needs a main thread
 * with an id, while CreateThreadAndRunAsync makes a new thread on every call and records it.
 * ReleaseAsync then deletes everything recorded, all at once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal sealed class AssistantSession2 : IAssistantService
{
    private readonly IOpenAIClient client;
    private List<string> fileIds;
    /// <summary>
    /// Ids of the threads made by CreateThreadAndRunAsync, kept apart from the main thread so that
    /// ReleaseAsync can delete them as well; created lazily by GetCreatedThreadIds.
    /// </summary>
    private ConcurrentBag<string> createdThreadIds;
    private AssistantResponse assistant;
    private VectorStoreResponse vectorStore;
    private ThreadResponse thread;

    internal AssistantSession2(IOpenAIClient client)
    {
        this.client = client;
    }

    public AssistantResponse GetAssistant()
    {
        return assistant;
    }

    public void SetAssistant(AssistantResponse value)
    {
        assistant = value;
    }

    public VectorStoreResponse GetVectorStore()
    {
        return vectorStore;
    }

    public void SetVectorStore(VectorStoreResponse value)
    {
        vectorStore = value;
    }

    public ThreadResponse GetThread()
    {
        return thread;
    }

    public void SetThread(ThreadResponse value)
    {
        thread = value;
    }

    /// <summary>
    /// Only the assistant and thread ids are checked; the vector store id and file ids are copied
    /// as given, even when null or blank. Objects that are already set are reused and get only
    /// their Id overwritten.
    /// </summary>
    public void SetContext(OpenAIContext context)
    {
        if (context == null)
        {
            throw new AICopilotException(StringDecoder2.GetString(1581215221));
        }
        if (string.IsNullOrWhiteSpace(context.AssistantId))
        {
            throw new AICopilotException(StringDecoder2.GetString(1581215131));
        }
        if (string.IsNullOrWhiteSpace(context.ThreadId))
        {
            throw new AICopilotException(StringDecoder2.GetString(1581214797));
        }
        if (GetAssistant() == null)
        {
            SetAssistant(new AssistantResponse());
        }
        GetAssistant().Id = context.AssistantId;
        if (GetThread() == null)
        {
            SetThread(new ThreadResponse());
        }
        GetThread().Id = context.ThreadId;
        if (GetVectorStore() == null)
        {
            SetVectorStore(new VectorStoreResponse());
        }
        GetVectorStore().Id = context.VectorStoreId;
        // A null list is allowed here, because GetFileIds swaps it for an empty list when it is
        // read.
        SetFileIds(context.FileIds);
    }

    public List<string> GetFileIds()
    {
        // Creating the list lazily means the loop in ReleaseAsync never gets null, even when no
        // file ids were ever set.
        if (fileIds == null)
        {
            fileIds = new List<string>();
        }
        return fileIds;
    }

    private void SetFileIds(List<string> value)
    {
        fileIds = value;
    }

    public async Task CreateAssistantAsync(AssistantCreateRequest request, CancellationToken? cancellationToken)
    {
        AssistantResponse response = await client.CreateAssistantAsync(request, cancellationToken).ConfigureAwait(false);
        // The response is stored before the success check, so a failed one stays in place and
        // ReleaseAsync still passes its Id to DeleteAssistantAsync.
        SetAssistant(response);
        if (!GetAssistant().IsSuccessful)
        {
            throw new AICopilotException(TextFormatter5.DecorateLabel(GetAssistant().ErrorMessage));
        }
    }

    public async Task CreateThreadAsync(ThreadCreateRequest request, CancellationToken? cancellationToken)
    {
        ThreadResponse response = await client.CreateThreadAsync(request, cancellationToken).ConfigureAwait(false);
        SetThread(response);
        if (!GetThread().IsSuccessful)
        {
            throw new AICopilotException(TextFormatter5.DecorateKey(GetThread().ErrorMessage));
        }
    }

    public async Task CreateVectorStoreAsync(VectorStoreCreateRequest request, CancellationToken? cancellationToken)
    {
        // The ids are recorded before the remote call, so ReleaseAsync deletes those files even if
        // creating the store fails or throws.
        SetFileIds(request.FileIds);
        VectorStoreResponse response = await client.CreateVectorStoreAndWaitToCompleteAsync(request, cancellationToken).ConfigureAwait(false);
        SetVectorStore(response);
        if (!GetVectorStore().IsSuccessful)
        {
            throw new AICopilotException(TextFormatter5.FormatListNote(request.FileIds, GetVectorStore().ErrorMessage));
        }
    }

    public async Task<string> CreateRunAsync(RunCreateRequest request, CancellationToken? cancellationToken)
    {
        // Precondition: a main thread with an id must first be set by CreateThreadAsync or
        // SetContext.
        if (GetThread() == null || string.IsNullOrWhiteSpace(GetThread().Id))
        {
            throw new AICopilotException(StringDecoder2.GetString(1581215180));
        }
        return await client.RunAndGetAssistantResponseAsync(GetThread().Id, request, cancellationToken).ConfigureAwait(false);
    }

    public async Task<string> CreateThreadAndRunAsync(ThreadCreateRequest threadRequest, RunCreateRequest runRequest, CancellationToken? cancellationToken)
    {
        // The new thread does not replace the main thread; each call creates and later deletes its
        // own.
        ThreadResponse newThread = await client.CreateThreadAsync(threadRequest, cancellationToken).ConfigureAwait(false);
        if (!newThread.IsSuccessful)
        {
            throw new AICopilotException(TextFormatter5.DecorateKey(newThread.ErrorMessage));
        }
        // The id is only recorded after success, so a failed creation leaves nothing to delete.
        GetCreatedThreadIds().Add(newThread.Id);
        return await client.RunAndGetAssistantResponseAsync(newThread.Id, runRequest, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// The deletions run at the same time, so their order does not matter. Task.WhenAll waits for
    /// all of them and then throws if any failed. The fields are never cleared, so a second call
    /// repeats every deletion.
    /// </summary>
    public async Task ReleaseAsync(CancellationToken? cancellationToken)
    {
        List<Task> tasks = new List<Task>();
        if (GetThread() != null)
        {
            tasks.Add(client.DeleteThreadAsync(GetThread().Id, cancellationToken));
        }
        if (GetVectorStore() != null)
        {
            tasks.Add(client.DeleteVectorStoreAsync(GetVectorStore().Id, cancellationToken));
        }
        if (GetAssistant() != null)
        {
            tasks.Add(client.DeleteAssistantAsync(GetAssistant().Id, cancellationToken));
        }
        foreach (string fileId in GetFileIds())
        {
            tasks.Add(client.DeleteFileAsync(fileId, cancellationToken));
        }
        foreach (string threadId in GetCreatedThreadIds())
        {
            tasks.Add(client.DeleteThreadAsync(threadId, cancellationToken));
        }
        await Task.WhenAll(tasks).ConfigureAwait(false);
    }

    private ConcurrentBag<string> GetCreatedThreadIds()
    {
        if (createdThreadIds == null)
        {
            // When two calls race, only the first bag is installed and the other is discarded;
            // reading the field afterwards returns the winner.
            Interlocked.CompareExchange(ref createdThreadIds, new ConcurrentBag<string>(), null);
        }
        return createdThreadIds;
    }
}
