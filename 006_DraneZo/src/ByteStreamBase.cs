/*
 * Abstract base over IBufferSource with a length, a raw byte buffer, string reads and writes by
 * index, plain string writes, and an integer mode setter.
 */
using System.Runtime.CompilerServices;

internal abstract class ByteStreamBase : IBufferSource
{
	[SpecialName]
	public abstract int GetLength();

	public abstract byte[] GetBuffer();

	public abstract string GetString(int index);

	public abstract void WriteString(string value);

	public abstract void WriteEntry(string value, int index);

	public abstract void SetMode(int mode);

	public abstract string this[int index]
	{
		get;
		set;
	}
}
