/// <summary>
/// Resolves a string name to an IAsyncRenderer.
/// </summary>
internal interface IBindingResolver
{
	IAsyncRenderer Resolve(string name);
}
