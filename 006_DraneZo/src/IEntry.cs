/// <summary>
/// Delegate that takes a single string value and returns nothing.
/// </summary>
internal delegate void IEntry(global::System.String value);
