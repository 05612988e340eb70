/// <summary>
/// Returns the linked collection between two font-metric positions, given either as values or as
/// linked-list nodes.
/// </summary>
internal interface ISelectionRange
{
    ILinkedCollection GetRange(IFontMetrics start, IFontMetrics end);
    ILinkedCollection GetRange(System.Collections.Generic.LinkedListNode<IFontMetrics> start, System.Collections.Generic.LinkedListNode<IFontMetrics> end);
}
