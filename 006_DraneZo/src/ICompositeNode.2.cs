/// <summary>
/// Node contract for working with lists of selection states. It can filter such a list, test
/// whether the list contains the selection, and take a sub-range of it; the filter and contains
/// operations each have an overload that starts from an index. It also reads and sets a key for an
/// aapy node.
/// </summary>
internal interface ICompositeNode: jzb, pxp
{
  System.Collections.Generic.List<ISelectionState> FilterSelection(System.Collections.Generic.List<ISelectionState> states);
  System.Collections.Generic.List<ISelectionState> FilterSelection(System.Collections.Generic.List<ISelectionState> states, int start);
  string GetNodeKey(aapy node);
  void SetNodeKey(aapy node, Pattern pattern);
  bool ContainsSelection(System.Collections.Generic.List<ISelectionState> states);
  bool ContainsSelection(System.Collections.Generic.List<ISelectionState> states, int start);
  System.Collections.Generic.List<ISelectionState> GetRange(System.Collections.Generic.List<ISelectionState> states, int start, int count);
}
