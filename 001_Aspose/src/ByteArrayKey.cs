/*
 * Pairs a byte array with an integer code for use as a key. Two keys are equal only when their
 * codes match and ArrayCopier.AreEqual accepts their bytes. The hash XORs the code's hash with
 * ArrayCopier.ComputeHash of the bytes.
 */
using System;

internal sealed class ByteArrayKey
{
	private readonly byte[] keyBytes;

	private readonly int keyCode;

	public ByteArrayKey(byte[] bytes, int code)
	{
		keyBytes = ArrayCopier.Clone(bytes ?? throw new ArgumentNullException(StringTable.GetString(-301846635)));
		keyCode = code;
	}

	public byte[] GetBytes()
	{
		return ArrayCopier.Clone(keyBytes);
	}

	public int GetCode()
	{
		return keyCode;
	}

	public override bool Equals(object obj)
	{
		if (obj == this)
		{
			return true;
		}
		ByteArrayKey other = obj as ByteArrayKey;
		return other != null && IsEqualTo(other);
	}

	protected bool IsEqualTo(ByteArrayKey other)
	{
		return keyCode == other.keyCode && ArrayCopier.AreEqual(keyBytes, other.keyBytes);
	}

	public override int GetHashCode()
	{
		return keyCode.GetHashCode() ^ ArrayCopier.ComputeHash(keyBytes);
	}
}
