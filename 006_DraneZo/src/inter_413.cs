/// <summary>
/// A generic callback that acts on one argument and returns nothing.
/// </summary>
internal delegate void ItemAction<T>(T t);
