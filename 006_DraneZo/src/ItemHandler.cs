/// <summary>
/// Generic callback that takes one item of type T and returns nothing.
/// </summary>
internal delegate void ItemHandler<T>(T item);
