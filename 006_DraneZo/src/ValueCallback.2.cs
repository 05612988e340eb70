/// <summary>
/// Callback delegate that receives one value of type T and returns nothing.
/// </summary>
internal delegate void ValueCallback<T>(T value);
