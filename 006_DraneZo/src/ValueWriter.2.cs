/// <summary>
/// Abstract writer of structured values: longs, doubles, bools, strings and nulls, along with names
/// and start and end markers. Clear and Flush are also left for subclasses to implement.
/// </summary>
internal abstract class ValueWriter

{
	public abstract void Clear();

	public abstract void WriteValue(long value);

	public abstract void WriteValue(double value);

	public abstract void WriteString(string value);

	public abstract void WriteValue(bool value);

	public abstract void WriteStart();

	public abstract void WriteEnd();

	public abstract void WriteNull();

	public abstract void WriteName(string name);

	public abstract void Flush();

}
