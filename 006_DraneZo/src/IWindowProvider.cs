internal interface IWindowProvider : IBaseResolver
{
	/// <summary>
	/// Each call gets its own ResolveContext, and nothing here says whether windows are reused.
	/// </summary>
	IWindow2 GetWindow(ResolveContext context);
}
