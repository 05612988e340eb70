/// <summary>
/// Generic visit that receives a value provider together with a typed dispatcher and the context of
/// the matching type.
/// </summary>
internal interface IContextVisitor
{
	void Visit<TContext>(IValueProvider2 provider, IDispatcher<TContext> dispatcher, TContext context);
}
