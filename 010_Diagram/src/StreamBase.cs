/*
 * Abstract stream contract with capability checks, length and position queries, resizing,
 * flushing, seeking, reading and writing. Each of these is left to subclasses, and only Dispose
 * has a body.
 */
using System;

internal abstract partial class StreamBase : IDisposable
{
	/// <summary>
	/// Dispose has no logic of its own; it only calls one other instance method.
	/// </summary>
	public void Dispose()
	{
		this.__n28450aab4b9b2bfb7f6fcfe9();
	}

	public abstract bool CanRead();

	public abstract bool CanWrite();

	public abstract bool CanSeek();

	public abstract long Length();

	public abstract long Position();

	public abstract void SetLength2(long p0);

	public abstract void Flush2();

	public abstract long Seek2(long p0, int p1);

	public abstract void SetPosition(long p0);

	public abstract int Read2(byte[] p0, int p1, int p2);

	public abstract void Write2(byte[] p0, int p1, int p2);
}
