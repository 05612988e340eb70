/// <summary>
/// Abstract JSON token writer whose subclasses emit long, double, string and bool values, property
/// names, object and array start and end markers, and Flush.
/// </summary>
internal abstract class JsonWriter{
public abstract void Flush();
public abstract void WriteValue(long value);
public abstract void WriteValue(double value);
public abstract void WriteValue(string value);
public abstract void WriteValue(bool value);
public abstract void WriteStartArray();
public abstract void WriteEndObject();
public abstract void WriteStartObject();
public abstract void WritePropertyName(string name);
public abstract void WriteEndArray();
}
