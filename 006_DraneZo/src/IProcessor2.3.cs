/// <summary>
/// IFormatter extension that formats a typed value to a string within a format context.
/// </summary>
internal interface IProcessor2<T>:IFormatter{string Format(T value,IFormatContext context);}
