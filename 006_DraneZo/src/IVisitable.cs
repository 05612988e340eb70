/// <summary>
/// Accepts a generic visitor context that carries caller state of type TContext.
/// </summary>
internal interface IVisitable
{
	void Visit<TContext>(IValueDescriptor descriptor, IVisitorContext<TContext> visitorContext, TContext context);
}
