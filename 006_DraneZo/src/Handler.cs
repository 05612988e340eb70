/// <summary>
/// Callback that receives one value of type T and returns nothing.
/// </summary>
internal delegate void Handler<T>(T value);
