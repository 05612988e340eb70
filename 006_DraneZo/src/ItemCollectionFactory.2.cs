/// <summary>
/// Creates a typed item collection from a brush; T must be Brush2 or derive from it.
/// </summary>
delegate ItemCollection<T> ItemCollectionFactory<T>(Brush2 brush) where T : Brush2;
