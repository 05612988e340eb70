/// <summary>
/// Proxy that creates an object from the generic type parameter T.
/// </summary>
internal interface IGenericProxy : IProxyBase, IScriptValues
{
	object Create<T>();
}
