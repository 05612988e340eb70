/// <summary>
/// Visitor for FragmentNode, with a single Visit overload.
/// </summary>
internal interface IFragmentVisitor
{
    void Visit(FragmentNode fragment);
}
