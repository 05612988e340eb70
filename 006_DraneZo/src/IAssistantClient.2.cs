/*
 * Client contract for an assistant service. It holds the current assistant, vector store and
 * thread responses plus a list of file IDs, is set up from an OpenAIContext, and offers async
 * calls that create each resource or start runs. The two run methods return a string from their
 * task, and every async call takes an optional cancellation token.
 */
using DraneZo.AI;

interface IAssistantClient
{
    AssistantResponse Assistant();
    void Assistant(AssistantResponse p0);
    VectorStoreResponse VectorStore();
    void VectorStore(VectorStoreResponse p0);
    ThreadResponse Thread();
    void Thread(ThreadResponse p0);
    System.Collections.Generic.List<string> FileIds();
    void Initialize(OpenAIContext p0);
    System.Threading.Tasks.Task CreateAssistantAsync(AssistantCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
    System.Threading.Tasks.Task CreateThreadAsync(ThreadCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
    System.Threading.Tasks.Task CreateVectorStoreAsync(VectorStoreCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
    System.Threading.Tasks.Task<string> CreateRunAsync(RunCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
    /// <summary>
    /// Takes a thread request and a run request together, so one call covers both creation steps.
    /// </summary>
    System.Threading.Tasks.Task<string> CreateThreadAndRunAsync(ThreadCreateRequest p0, RunCreateRequest p1, System.Nullable<System.Threading.CancellationToken> p2);
    System.Threading.Tasks.Task WarmUpAsync(System.Nullable<System.Threading.CancellationToken> p0);
}
