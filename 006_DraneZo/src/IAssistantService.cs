/*
 * Holds an assistant, a vector store and a thread behind getter/setter pairs, and exposes a list
 * of file ids and a separately set context. The same three resources are created asynchronously,
 * each call taking an optional cancellation token, and ReleaseAsync takes one as well.
 */
using DraneZo.AI;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

internal interface IAssistantService
{
	AssistantResponse GetAssistant();
	void SetAssistant(AssistantResponse value);
	VectorStoreResponse GetVectorStore();
	void SetVectorStore(VectorStoreResponse value);
	ThreadResponse GetThread();
	void SetThread(ThreadResponse value);
	List<string> GetFileIds();
	void SetContext(OpenAIContext value);
	Task CreateAssistantAsync(AssistantCreateRequest request, CancellationToken? cancellationToken);
	Task CreateThreadAsync(ThreadCreateRequest request, CancellationToken? cancellationToken);
	Task CreateVectorStoreAsync(VectorStoreCreateRequest request, CancellationToken? cancellationToken);
	Task<string> CreateRunAsync(RunCreateRequest request, CancellationToken? cancellationToken);
	/// <summary>
	/// Creates a thread and a run in one call, returning a string as CreateRunAsync does.
	/// </summary>
	Task<string> CreateThreadAndRunAsync(ThreadCreateRequest threadRequest, RunCreateRequest runRequest, CancellationToken? cancellationToken);
	Task ReleaseAsync(CancellationToken? cancellationToken);
}
