/// <summary>
/// Accepts one object value and returns nothing.
/// </summary>
internal interface IValueSink2 { void Accept(object value); }
