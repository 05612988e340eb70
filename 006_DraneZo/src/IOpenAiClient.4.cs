/*
 * Client for an assistant service that holds the current assistant, vector store and thread and
 * lists model ids. It runs create calls asynchronously, each with an optional cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DraneZo.AI;

#pragma warning disable CS1591
internal interface IOpenAiClient
{
	AssistantResponse GetAssistant();

	void SetAssistant(AssistantResponse assistant);

	VectorStoreResponse GetVectorStore();

	void SetVectorStore(VectorStoreResponse vectorStore);

	ThreadResponse GetThread();

	void SetThread(ThreadResponse thread);

	List<string> GetModelIds();

	void SetContext(OpenAIContext context);

	/// <summary>
	/// The token is a nullable CancellationToken, so null can be passed when no cancellation is
	/// needed.
	/// </summary>
	Task CreateAssistantAsync(AssistantCreateRequest request, CancellationToken? cancellationToken);

	Task CreateThreadAsync(ThreadCreateRequest request, CancellationToken? cancellationToken);

	Task CreateVectorStoreAsync(VectorStoreCreateRequest request, CancellationToken? cancellationToken);

	/// <summary>
	/// Returns a string, unlike the assistant, thread and vector store create calls.
	/// </summary>
	Task<string> CreateRunAsync(RunCreateRequest request, CancellationToken? cancellationToken);

	/// <summary>
	/// Takes a thread request and a run request together and, like CreateRunAsync, returns a
	/// string.
	/// </summary>
	Task<string> CreateRunOnThreadAsync(ThreadCreateRequest threadRequest, RunCreateRequest runRequest, CancellationToken? cancellationToken);

	Task FlushAsync(CancellationToken? cancellationToken);
}
#pragma warning restore CS1591
