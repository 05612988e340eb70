/// <summary>
/// Abstract writer of a structured record stream. It writes the document start and end, opens and
/// closes objects, writes property names, and writes values as long, double, string, boolean or
/// null.
/// </summary>
internal abstract class RecordWriterBase
{
	public abstract void WriteStartDocument();

	public abstract void WriteValue(long value);

	public abstract void WriteValue(double value);

	public abstract void WriteValue(string value);

	public abstract void WriteValue(bool value);

	public abstract void WriteNull();

	public abstract void WriteStartObject();

	public abstract void WriteEndObject();

	public abstract void WritePropertyName(string name);

	public abstract void WriteEndDocument();
}
