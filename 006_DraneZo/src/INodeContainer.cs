/*
 * IMaskable that lists its contents four ways: child IMaskable objects, Annotation2 items with or
 * without an INodeFilter2, and ICollectionItem entries, each returned as a List.
 */
#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface INodeContainer : IMaskable {
    System.Collections.Generic.List<IMaskable> GetChildren3();
    System.Collections.Generic.List<Annotation2> GetItems();
    System.Collections.Generic.List<Annotation2> GetItems(INodeFilter2 p0);
    System.Collections.Generic.List<ICollectionItem> GetCollectionItems();
}
