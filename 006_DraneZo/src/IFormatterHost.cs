/// <summary>
/// Formats an element value to a TextWriter using writer options and services.
/// </summary>
internal interface IFormatterHost { aaam Format(ElementValue value, WriterOptions options, System.IO.TextWriter writer, System.IServiceProvider services); }
