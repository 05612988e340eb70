/// <summary>
/// Client contract for the OpenAI assistant workflow: get/set pairs for the current assistant,
/// vector store and thread, a getter-only message list and a settable context.
/// CreateAssistantAsync, CreateThreadAsync and CreateVectorStoreAsync return plain Tasks, whereas
/// CreateRunAsync and CreateThreadRunAsync yield a string, the latter taking thread and run
/// requests together. Every async method accepts a nullable CancellationToken, so null is a valid
/// argument, and DeleteAllAsync takes only that token.
/// </summary>
internal interface IOpenAIClient
{DraneZo.AI.AssistantResponse GetAssistant();
	void SetAssistant(DraneZo.AI.AssistantResponse p0);
	DraneZo.AI.VectorStoreResponse GetVectorStore();
	void SetVectorStore(DraneZo.AI.VectorStoreResponse p0);
	DraneZo.AI.ThreadResponse GetThread();
	void SetThread(DraneZo.AI.ThreadResponse p0);
	System.Collections.Generic.List<string> GetMessages();
	void SetContext(DraneZo.AI.OpenAIContext p0);
	System.Threading.Tasks.Task CreateAssistantAsync(DraneZo.AI.AssistantCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
	System.Threading.Tasks.Task CreateThreadAsync(DraneZo.AI.ThreadCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
	System.Threading.Tasks.Task CreateVectorStoreAsync(DraneZo.AI.VectorStoreCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
	System.Threading.Tasks.Task<string> CreateRunAsync(DraneZo.AI.RunCreateRequest p0, System.Nullable<System.Threading.CancellationToken> p1);
	System.Threading.Tasks.Task<string> CreateThreadRunAsync(DraneZo.AI.ThreadCreateRequest p0, DraneZo.AI.RunCreateRequest p1, System.Nullable<System.Threading.CancellationToken> p2);
	System.Threading.Tasks.Task DeleteAllAsync(System.Nullable<System.Threading.CancellationToken> p0);
}
