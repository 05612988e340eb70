/// <summary>
/// Generic callback delegate that receives one value of type T and returns nothing.
/// </summary>
internal delegate void Callback2<T>(T value);
