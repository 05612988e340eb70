/// <summary>
/// Implements both CreateElement overloads through eckg, passing a null session when the caller
/// supplies none.
/// </summary>
internal sealed class TypedElementFactory : FactoryBase3<ITypedObject>
{
	protected override ITypedObject CreateElement(IRenderingSession session, IRenderContext3 context, string name)
	{
		return eckg(session, context, name);
	}

	protected override ITypedObject CreateElement(IRenderContext3 context, string name)
	{
		return eckg(null, context, name);
	}
}
