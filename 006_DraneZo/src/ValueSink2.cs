/// <summary>
/// Abstract streaming writer for structured values: null, long and double numbers, strings and
/// booleans, start and end markers for objects and arrays, and property names. Nesting is expressed
/// by the order of calls, not by arguments.
/// </summary>
internal abstract class ValueSink2 {
    public abstract void WriteNull();
    public abstract void WriteNumber(long value);
    public abstract void WriteNumber(double value);
    public abstract void WriteValue(string value);
    public abstract void WriteBoolean(bool value);
    public abstract void WriteStartObject();
    public abstract void WriteEndObject();
    public abstract void WriteStartArray();
    public abstract void WritePropertyName(string name);
    public abstract void WriteEndArray();
}
