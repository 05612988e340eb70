/// <summary>
/// Abstract JSON token writer: subclasses emit null, long or double numbers, strings, booleans and
/// property names, plus start and end markers for objects and arrays. For the output to be valid
/// JSON, callers pair each start with its matching end and write a property name before each value
/// inside an object.
/// </summary>
internal abstract class JsonWriterBase
{
	public abstract void WriteNull();

	public abstract void WriteNumber(long value);

	public abstract void WriteNumber(double value);

	public abstract void WriteString(string value);

	public abstract void WriteBoolean(bool value);

	public abstract void WriteStartObject();

	public abstract void WriteEndObject();

	public abstract void WriteStartArray();

	public abstract void WritePropertyName(string name);

	public abstract void WriteEndArray();
}
