/// <summary>
/// Matches only LayoutRow nodes. It visits the row's built layout with innerFilter and, if that
/// fails, retries on a tree copy from GroupingPass. Any other node gives false.
/// </summary>
internal sealed class FilterWrapper : ItemMatcher
{
    private ItemMatcher innerFilter;

    internal override bool Matches(PathNode2 node)
    {
        bool result = false;
        LayoutVisitor visitor = new LayoutVisitor(innerFilter, dsyl);
        LayoutRow row = node as LayoutRow;
        if (row != null)
        {
            PositionedElement3 element = row.BuildLayout();
            element.GetOwner().fxrl(false);
            result = visitor.VisitElement(element);
            if (!result)
            {
                TextLineLayout3 copy = GroupingPass.BuildTreeCopy(row);
                result = visitor.VisitElement(copy);
            }
        }
        return result;
    }

    /// <summary>
    /// Call this before Matches, since innerFilter is null until it is set.
    /// </summary>
    internal void SetInnerFilter(ItemMatcher filter)
    {
        innerFilter = filter;
    }
}
