/// <summary>
/// Abstract writer for an object and array token stream. Start and end calls come in pairs,
/// property names come before their values, and numbers split into long and double overloads.
/// </summary>
internal abstract class TokenEmitter
{
	public abstract void WriteStartObject();
	public abstract void WriteNumber(long value);
	public abstract void WriteNumber(double value);
	public abstract void WriteString(string value);
	public abstract void WriteBoolean(bool value);
	public abstract void WriteEndObject();
	public abstract void WriteStartArray();
	public abstract void WriteEndArray();
	public abstract void WritePropertyName(string name);
	public abstract void WriteNull();
}
