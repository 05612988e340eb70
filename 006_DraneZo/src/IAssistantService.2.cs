/*
 * Declares a service that keeps a current assistant, vector store and thread, each with a getter
 * and setter, plus a list of message ids. It also creates or deletes these through async calls
 * that take an optional cancellation token.
 */
using DraneZo.AI;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IAssistantService
{
    AssistantResponse GetAssistant();

    void SetAssistant(AssistantResponse assistant);

    VectorStoreResponse GetVectorStore();

    void SetVectorStore(VectorStoreResponse vectorStore);

    ThreadResponse GetThread();

    void SetThread(ThreadResponse thread);

    List<string> GetMessageIds();

    void SetContext(OpenAIContext context);

    /// <summary>
    /// Each of the three plain create methods returns a Task with no result.
    /// </summary>
    Task CreateAssistantAsync(AssistantCreateRequest request, CancellationToken? cancellationToken);

    Task CreateThreadAsync(ThreadCreateRequest request, CancellationToken? cancellationToken);

    Task CreateVectorStoreAsync(VectorStoreCreateRequest request, CancellationToken? cancellationToken);

    /// <summary>
    /// CreateRunAsync and CreateThreadRunAsync return a string.
    /// </summary>
    Task<string> CreateRunAsync(RunCreateRequest request, CancellationToken? cancellationToken);

    /// <summary>
    /// Takes a thread request and a run request in a single call.
    /// </summary>
    Task<string> CreateThreadRunAsync(ThreadCreateRequest threadRequest, RunCreateRequest runRequest, CancellationToken? cancellationToken);

    Task DeleteAllAsync(CancellationToken? cancellationToken);
}
