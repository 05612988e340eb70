/// <summary>
/// Formats an object as a string and exposes its formatting options.
/// </summary>
internal interface IFormatter3 { string Format(object value); mws GetOptions(); }
