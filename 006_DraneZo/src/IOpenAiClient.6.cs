/*
 * Client that stores assistant, vector-store and thread responses through get and set pairs, lists
 * file ids, and takes an OpenAIContext through SetContext. Async calls create assistants, threads
 * and vector stores as plain Tasks, while the run-creating calls return Task<string>. Each async
 * call takes a nullable CancellationToken, so callers may pass null.
 */
using DraneZo.AI;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IOpenAiClient
{
    AssistantResponse GetAssistantResponse();

    void SetAssistantResponse(AssistantResponse p0);

    VectorStoreResponse GetVectorStoreResponse();

    void SetVectorStoreResponse(VectorStoreResponse p0);

    ThreadResponse GetThreadResponse();

    void SetThreadResponse(ThreadResponse p0);

    List<string> GetFileIds();

    void SetContext(OpenAIContext p0);

    Task CreateAssistantAsync(AssistantCreateRequest p0, CancellationToken? p1);

    Task CreateThreadAsync(ThreadCreateRequest p0, CancellationToken? p1);

    Task CreateVectorStoreAsync(VectorStoreCreateRequest p0, CancellationToken? p1);

    Task<string> CreateRunAsync(RunCreateRequest p0, CancellationToken? p1);

    Task<string> CreateThreadAndRunAsync(ThreadCreateRequest p0, RunCreateRequest p1, CancellationToken? p2);

    Task DeleteAllAsync(CancellationToken? p0);
}
