/// <summary>
/// An abstract token writer for null, integer, number, string and boolean values, array and object
/// boundaries, and property names.
/// </summary>
internal abstract class ValueWriter {
    public abstract void WriteNull();
    /// <summary>
    /// Integers go through WriteInteger as long, and other numbers go through WriteNumber as
    /// double.
    /// </summary>
    public abstract void WriteInteger(long value);
    public abstract void WriteNumber(double value);
    public abstract void WriteString(string value);
    public abstract void WriteBoolean(bool value);
    public abstract void WriteStartArray();
    public abstract void WriteEndArray();
    public abstract void WriteStartObject();
    public abstract void WritePropertyName(string name);
    public abstract void WriteEndObject();
}
