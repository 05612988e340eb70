/*
 * Holds an OpenAI assistant session made of an assistant, a vector store and a thread, each
 * readable and replaceable, together with a list of file ids. Initialize takes an OpenAI context;
 * async methods create the assistant, the thread, the vector store or a run, or a thread and a run
 * together, each with an optional cancellation token, and CloseAsync closes the session.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

internal interface IOpenAIAssistant
{
    DraneZo.AI.AssistantResponse GetAssistant();
    void SetAssistant(DraneZo.AI.AssistantResponse assistant);
    DraneZo.AI.VectorStoreResponse GetVectorStore();
    void SetVectorStore(DraneZo.AI.VectorStoreResponse vectorStore);
    DraneZo.AI.ThreadResponse GetThread();
    void SetThread(DraneZo.AI.ThreadResponse thread);
    List<string> GetFileIds();
    void Initialize(DraneZo.AI.OpenAIContext context);
    Task CreateAssistantAsync(DraneZo.AI.AssistantCreateRequest request, CancellationToken? cancellationToken);
    Task CreateThreadAsync(DraneZo.AI.ThreadCreateRequest request, CancellationToken? cancellationToken);
    Task CreateVectorStoreAsync(DraneZo.AI.VectorStoreCreateRequest request, CancellationToken? cancellationToken);
    /// <summary>
    /// Run creation returns a string, while the assistant, thread and vector store calls return a
    /// bare Task.
    /// </summary>
    Task<string> CreateRunAsync(DraneZo.AI.RunCreateRequest request, CancellationToken? cancellationToken);
    Task<string> CreateThreadAndRunAsync(DraneZo.AI.ThreadCreateRequest threadRequest, DraneZo.AI.RunCreateRequest runRequest, CancellationToken? cancellationToken);
    Task CloseAsync(CancellationToken? cancellationToken);
}
