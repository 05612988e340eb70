/// <summary>
/// Delegate that produces an object value from a source argument.
/// </summary>
internal delegate object ValueFactory(yom source);
