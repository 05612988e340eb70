/// <summary>
/// Separate long and double overloads keep integers above 2^53 exact instead of rounding them
/// through double.
/// </summary>
internal abstract class ValueWriter
{
    public abstract void WriteNull();

    public abstract void WriteNumber(long p0);

    public abstract void WriteNumber(double p0);

    public abstract void WriteString(string p0);

    public abstract void WriteBoolean(bool p0);

    public abstract void WriteStartObject();

    public abstract void WriteEndObject();

    public abstract void WriteStartArray();

    public abstract void WritePropertyName(string p0);

    public abstract void WriteEndArray();
}
