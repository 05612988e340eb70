/// <summary>
/// Compares two font metrics objects, either directly or as nodes of a linked list, and returns an
/// IRecordList.
/// </summary>
internal interface ICompare
{
  IRecordList Compare(IFontMetrics2 first, IFontMetrics2 second);
  IRecordList Compare(System.Collections.Generic.LinkedListNode<IFontMetrics2> first, System.Collections.Generic.LinkedListNode<IFontMetrics2> second);
}
