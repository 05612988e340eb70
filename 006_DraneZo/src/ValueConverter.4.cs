/// <summary>
/// Converts an object value in a pfy context, given a name, into a dfm.
/// </summary>
internal delegate dfm ValueConverter(pfy context, object value, string name);
