/// <summary>
/// Exposes and replaces the List of gco items.
/// </summary>
internal interface IItemList2 {
  global::System.Collections.Generic.List<global::gco> GetItems();
  void SetItems(global::System.Collections.Generic.List<global::gco> items);
}
