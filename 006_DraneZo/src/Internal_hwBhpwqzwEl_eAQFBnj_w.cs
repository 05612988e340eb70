/// <summary>
/// Delegate that takes a T value and returns nothing.
/// </summary>
internal delegate void ValueCallback<T>(T value);
