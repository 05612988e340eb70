/// <summary>
/// Visit takes a kind and callback and returns a bool, and Next returns another visitor for a kind
/// and item.
/// </summary>
internal interface IVisitor4
{
    bool Visit(VisitKind p_Type, VisitCallback<object> p_CallBack);

    IVisitor4 Next(VisitKind p_Type, object Item);
}
