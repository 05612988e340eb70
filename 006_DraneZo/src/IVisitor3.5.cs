/// <summary>
/// Visitor contract that passes a binding along with a typed writer and its matching context.
/// </summary>
internal interface IVisitor3
{
    void Visit<TContext>(BindingBase binding, IValueWriter2<TContext> writer, TContext context);
}
