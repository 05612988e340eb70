/// <summary>
/// Abstract writer for null, long and double numbers, strings and booleans, plus start and end
/// calls for objects and arrays and a property-name call for object members.
/// </summary>
internal abstract class ValueEmitter {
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
