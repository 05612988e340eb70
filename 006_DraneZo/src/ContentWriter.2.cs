/// <summary>
/// Abstract event-style writer for structured values: numbers, strings, booleans, nulls, arrays and
/// names, bracketed by Begin and End.
/// </summary>
internal abstract class ContentWriter
{
    public abstract void   Begin();
    /// <summary>
    /// An int argument binds to this long overload rather than the double one, because long
    /// converts implicitly to double.
    /// </summary>
    public abstract void   WriteNumber(long value);
    public abstract void   WriteNumber(double value);
    public abstract void   WriteString(string value);
    public abstract void   WriteBoolean(bool value);
    public abstract void   WriteNull();
    public abstract void   BeginArray();
    public abstract void   EndArray();
    public abstract void   WriteName(string name);
    public abstract void End();
}
