/// <summary>
/// Supplies a sequence of IStreamTransform items.
/// </summary>
internal interface IItemSource {
  System.Collections.Generic.IEnumerable<IStreamTransform> GetItems();
}
