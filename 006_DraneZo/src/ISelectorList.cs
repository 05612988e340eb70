/// <summary>
/// Counter over margin sets with indexed access, a selector root, and text for a range.
/// </summary>
internal interface ISelectorList : ICounter2
{
    IMarginSet GetAt(int index);
    IMarginSet GetItem(int index);
    SelectorRoot GetRoot();
    string GetRangeText(int start, int end);
    string GetRangeText(IMarginSet start, IMarginSet end);
}
