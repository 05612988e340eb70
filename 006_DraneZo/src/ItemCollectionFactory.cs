/// <summary>
/// Builds an ItemCollection of T0 from one ItemType source, where T0 must be ItemType or derived
/// from it.
/// </summary>
internal delegate ItemCollection<T0> ItemCollectionFactory<T0>(ItemType source) where T0: ItemType;
