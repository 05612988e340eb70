/// <summary>
/// Abstract base that keeps a host context for subclasses, which must supply request and response
/// handling, element attach and detach, initialization, start and stop.
/// </summary>
internal abstract class ComponentBase
{
	protected HostContext Context;

	internal abstract void HandleRequest(RequestData request);

	internal abstract void HandleResponse(ResponseData response);

	internal abstract void Initialize();

	internal abstract void Attach(IVisualElement element);

	internal abstract void Detach(IVisualElement element);

	internal abstract void Start();

	internal abstract void Stop();

	/// <summary>
	/// Subclasses must pass the context, which is stored as given.
	/// </summary>
	protected ComponentBase(HostContext context)
	{
		Context = context;
	}
}
