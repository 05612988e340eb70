/// <summary>
/// Delegate that takes one value of type T and returns nothing.
/// </summary>
internal delegate void Consumer<T>(T value);
