/// <summary>
/// Generic callback that takes one value of type T and returns nothing.
/// </summary>
internal delegate void ValueHandler<T>(T value);
