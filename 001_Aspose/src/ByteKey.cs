/*
 * Serves as a hash key made of a byte array plus a position, with an extra tag that equality and
 * hashing ignore.
 */
using System;

internal sealed class ByteKey
{
	public ByteKey(byte[] data, int position)
		: this(data, position, -1)
	{
	}

	public ByteKey(byte[] data, int position, int tag)
	{
		if (data == null)
		{
			throw new ArgumentNullException("value");
		}
		// The array is copied so later changes to the caller's array cannot alter this key's
		// equality or hash.
		this.data = (byte[])data.Clone();
		this.position = position;
		this.tag = tag;
	}

	public byte[] GetData()
	{
		// Returns a copy so callers cannot change the stored bytes.
		return (byte[])this.data.Clone();
	}

	public int GetPosition()
	{
		return this.position;
	}

	public int GetTag()
	{
		return this.tag;
	}

	public override bool Equals(object c)
	{
		if (c == this)
		{
			return true;
		}
		ByteKey other = c as ByteKey;
		return other != null
			&& this.IsEqualTo(other);
	}

	/// <summary>
	/// The tag is not compared, so keys with equal position and bytes but tags 1 and 2 are equal,
	/// consistent with GetHashCode.
	/// </summary>
	protected bool IsEqualTo(ByteKey c)
	{
		return this.position == c.position && ArrayCopier.AreEqual(this.data, c.data);
	}

	public override int GetHashCode()
	{
		return this.position.GetHashCode() ^ ArrayCopier.ComputeHash(this.data);
	}

	private readonly byte[] data;

	private readonly int position;

	private readonly int tag;
}
