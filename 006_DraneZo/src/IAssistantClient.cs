/*
 * Declares a client for assistant workflows using DraneZo.AI types. It holds an assistant, a
 * vector store and a thread through get/set pairs, and exposes an id list and a context setter. It
 * also offers async creation of each of these, creation of runs, a combined thread-and-run call,
 * and delete.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IAssistantClient
{
    AssistantResponse GetAssistant();
    void SetAssistant(AssistantResponse assistant);
    VectorStoreResponse GetVectorStore();
    void SetVectorStore(VectorStoreResponse vectorStore);
    ThreadResponse GetThread();
    void SetThread(ThreadResponse thread);
    List<string> GetIds();
    void SetContext(OpenAIContext context);
    /// <summary>
    /// Every async member takes a nullable CancellationToken, so callers may pass null instead of a
    /// token.
    /// </summary>
    Task CreateAssistantAsync(AssistantCreateRequest request, CancellationToken? cancellationToken);
    Task CreateThreadAsync(ThreadCreateRequest request, CancellationToken? cancellationToken);
    Task CreateVectorStoreAsync(VectorStoreCreateRequest request, CancellationToken? cancellationToken);
    /// <summary>
    /// Both run-creating calls return a string, while the other create calls complete without a
    /// value.
    /// </summary>
    Task<string> CreateRunAsync(RunCreateRequest request, CancellationToken? cancellationToken);
    Task<string> CreateThreadRunAsync(ThreadCreateRequest threadRequest, RunCreateRequest runRequest, CancellationToken? cancellationToken);
    Task DeleteAsync(CancellationToken? cancellationToken);
}
