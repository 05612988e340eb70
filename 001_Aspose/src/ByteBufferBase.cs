/*
 * Keeps a byte buffer that is guarded by a lock on the instance, and offers operations that read
 * it, transform it, hand it over or wipe it. Every member that calls EnsureBuffer throws
 * InvalidOperationException once Wipe or TakeBuffer has cleared the field. ProcessSegment writes
 * the whole buffer into a channel that the subclass's cipher factory creates for the given index,
 * passes the caller's bytes to the channel's Read, and returns the channel's buffer.
 */
using System;

internal abstract class ByteBufferBase : Decoder
{
	protected byte[] data;
	protected abstract CipherFactory2 CreateCipher();
	public abstract Decoder ProcessWithPassword(int index, string password, byte[] bytes, int offset);
	public abstract Decoder ProcessBytes(int index, byte[] bytes, int offset);
	public abstract Decoder ProcessStream(int index, Decoder source);
	protected ByteBufferBase(byte[] data)
	{
		this.data = data;
	}
	protected static byte[] CopyBufferOf(ByteBufferBase source)
	{
		return source.CopyBuffer();
	}
	protected virtual void EnsureBuffer()
	{
		if (this.data == null)
		{
			throw new InvalidOperationException(StringTable.Get(-301607272));
		}
	}
	public virtual byte[] ProcessSegment(int index, byte[] bytes, int offset, int count)
	{
		byte[] result;
		lock (this)
		{
			this.EnsureBuffer();
			IBufferedChannel channel = (IBufferedChannel)this.CreateCipher().Create(index);
			channel.Write(this.data, 0, this.data.Length);
			channel.Read(bytes, offset, count);
			result = channel.Buffer();
		}
		return result;
	}
	/// <summary>
	/// Zeroes the contents before dropping the reference, so the bytes do not stay in the array;
	/// calling it again after the field is null does nothing.
	/// </summary>
	public virtual void Wipe()
	{
		lock (this)
		{
			if (this.data != null)
			{
				global::System.Array.Clear(this.data, 0, this.data.Length);
				this.data = null;
			}
		}
	}
	public virtual byte[] ProcessWithTransform(CipherProcessor processor)
	{
		byte[] result;
		lock (this)
		{
			this.EnsureBuffer();
			result = processor.Transform(this.data, 0, this.data.Length);
		}
		return result;
	}
	/// <summary>
	/// Returns the array itself rather than a copy and clears the field, so the caller becomes its
	/// only holder and later checked calls on this instance throw.
	/// </summary>
	public virtual byte[] TakeBuffer()
	{
		byte[] result;
		lock (this)
		{
			this.EnsureBuffer();
			byte[] array = this.data;
			this.data = null;
			result = array;
		}
		return result;
	}
	public virtual bool HasBuffer()
	{
		bool result;
		lock (this)
		{
			result = (this.data != null);
		}
		return result;
	}
	public virtual int Length
	{
		get
		{
			int result;
			lock (this)
			{
				this.EnsureBuffer();
				result = this.data.Length;
			}
			return result;
		}
	}
	/// <summary>
	/// Unlike the other accessors it does not call EnsureBuffer, so it passes a null field straight
	/// to ArrayCopier.Copy.
	/// </summary>
	internal virtual byte[] CopyBuffer()
	{
		byte[] result;
		lock (this)
		{
			result = ArrayCopier.Copy(this.data);
		}
		return result;
	}
}
