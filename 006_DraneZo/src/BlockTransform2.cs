/*
 * Abstract base for codecs. The whole-array overloads reduce to ranged calls, and the
 * output-buffer variants call the abstract Decode or Finish, check that the result fits at outOff,
 * then copy it in. TransformChunk chains a ranged transform with the finishing output, so its
 * return is the byte count of both steps.
 */
using System;

internal abstract class BlockTransform2 : ICodec
{
	public virtual byte[] Encode(byte[] input)
	{
		return this.Decode(input, 0, input.Length);
	}

	public virtual int Transform(byte[] input, byte[] outBytes, int outOff)
	{
		return this.TransformRange(input, 0, input.Length, outBytes, outOff);
	}

	/// <summary>
	/// A null result from Decode counts as zero bytes written. BufferOverflowException is thrown
	/// before any copy when the result would run past outBytes; for example, 16 bytes at outOff 10
	/// into a 20-byte buffer.
	/// </summary>
	public virtual int TransformRange(byte[] input, int inOff, int length, byte[] outBytes, int outOff)
	{
		byte[] array = this.Decode(input, inOff, length);
		bool flag = array == null;
		int result;
		if (flag)
		{
			result = 0;
		}
		else
		{
			bool flag2 = outOff + array.Length > outBytes.Length;
			if (flag2)
			{
				throw new BufferOverflowException(StringDecoder2.GetString(1580707811));
			}
			array.CopyTo(outBytes, outOff);
			result = array.Length;
		}
		return result;
	}

	public virtual byte[] EncodeBlock(byte[] input)
	{
		return this.DecodeBlock(input, 0, input.Length);
	}

	public virtual int ReadBytes(byte[] outBytes, int outOff)
	{
		byte[] array = this.Finish();
		bool flag = outOff + array.Length > outBytes.Length;
		if (flag)
		{
			throw new BufferOverflowException(StringDecoder2.GetString(1580707811));
		}
		array.CopyTo(outBytes, outOff);
		return array.Length;
	}

	public virtual int Compare(byte[] input, byte[] outBytes, int outOff)
	{
		return this.TransformChunk(input, 0, input.Length, outBytes, outOff);
	}

	/// <summary>
	/// The finishing bytes go right after the transformed ones. If TransformRange writes 32 bytes
	/// at outOff 0, ReadBytes starts at 32 and the return is 32 plus its count.
	/// </summary>
	public virtual int TransformChunk(byte[] input, int inOff, int length, byte[] outBytes, int outOff)
	{
		int num = this.TransformRange(input, inOff, length, outBytes, outOff);
		return num + this.ReadBytes(outBytes, outOff + num);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string ReadString();

	public abstract void Apply(bool isEncryption, ICipherParams parameters);

	public abstract int __n80029a00ba27cd62e46ccef9();

	public abstract int ReadInt(int length);

	public abstract int __nf049fe521a73dfab46d33435(int length);

	public abstract byte[] Decode(byte[] input, int inOff, int length);

	public abstract byte[] Finish();

	public abstract byte[] DecodeBlock(byte[] input, int inOff, int length);

	public abstract void Reset();

	/// <summary>
	/// Shared zero-length array available to subclasses.
	/// </summary>
	protected static readonly byte[] EmptyBytes = new byte[0];
}
