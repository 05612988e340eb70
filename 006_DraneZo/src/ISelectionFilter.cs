/// <summary>
/// Declares acceptance tests on a selection context, where one overload also takes a ref position
/// that the callee can update, plus a limit.
/// </summary>
internal interface ISelectionFilter : IFilterBase {
    bool Accept(SelectionContext context);

    bool Accept(SelectionContext context, ref int position, int limit);
}
