/// <summary>
/// Generic delegate that takes one value of type T and returns nothing.
/// </summary>
internal delegate void ValueAction<T>(T value);
