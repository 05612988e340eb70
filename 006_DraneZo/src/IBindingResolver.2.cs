/// <summary>
/// Pairs a Bind call, taking an owner, a type and a resolver, with an Unbind call keyed by a
/// handler and a callback.
/// </summary>
internal interface IBindingResolver
{
	void Bind(IOwnerContainer owner, System.Type type, TypeResolver resolver);
	void Unbind(IVisitorHandler handler, TypeCallback callback);
}
