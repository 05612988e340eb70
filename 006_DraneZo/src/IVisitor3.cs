/// <summary>
/// Visits a binding with a dispatcher and context sharing type TContext.
/// </summary>
internal interface IVisitor3
{
void Visit<TContext>(IBindingInfo binding, IDispatcher<TContext> dispatcher, TContext context);
}
