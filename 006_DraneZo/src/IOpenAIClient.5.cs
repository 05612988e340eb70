/*
 * Async client contract that holds assistant, vector store and thread responses through get and
 * set pairs, exposes collected messages as strings, and accepts a context. It creates assistants,
 * threads, vector stores and runs, and can delete. CreateRunAsync and CreateThreadRunAsync return
 * a string, while the other async members return a plain Task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

internal interface IOpenAIClient
{
    AssistantResponse GetAssistant();

    void SetAssistant(AssistantResponse assistant);

    VectorStoreResponse GetVectorStore();

    void SetVectorStore(VectorStoreResponse vectorStore);

    ThreadResponse GetThread();

    void SetThread(ThreadResponse threadResponse);

    List<string> GetMessages();

    void SetContext(OpenAIContext context);

    /// <summary>
    /// The token is a nullable CancellationToken, so callers may pass null instead of a token.
    /// </summary>
    Task CreateAssistantAsync(AssistantCreateRequest request, CancellationToken? cancellationToken);

    Task CreateThreadAsync(ThreadCreateRequest request, CancellationToken? cancellationToken);

    Task CreateVectorStoreAsync(VectorStoreCreateRequest request, CancellationToken? cancellationToken);

    Task<string> CreateRunAsync(RunCreateRequest request, CancellationToken? cancellationToken);

    Task<string> CreateThreadRunAsync(ThreadCreateRequest request, RunCreateRequest runCreateRequest, CancellationToken? cancellationToken);

    Task DeleteAsync(CancellationToken? cancellationToken);
}
