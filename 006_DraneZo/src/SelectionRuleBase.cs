/// <summary>
/// Abstract rule deciding whether a SelectionInfo may be selected.
/// </summary>
internal abstract class SelectionRuleBase
{
    public abstract bool IsSelectable(SelectionInfo selection);
}
