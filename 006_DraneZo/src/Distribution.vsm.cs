/*
 * Stream fingerprint that also carries a SizeF; two instances are equal only when their base
 * fingerprints match and their sizes are equal.
 */
using System.Drawing;
using System.IO;

internal sealed class SizedStream : StreamFingerprint
{
	private readonly SizeF _size;

	public SizedStream(SizeF size, Stream stream)
		: base(stream)
	{
		_size = size;
	}

	public bool EqualsSized(SizedStream other)
	{
		if (other == null)
		{
			return false;
		}
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		if (EqualsFingerprint(other))
		{
			return other._size.Equals(_size);
		}
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		// obj is typed object, so this compares references and skips the overloaded ==, which
		// would lead back into Equals.
		if (this == obj)
		{
			return true;
		}
		return EqualsSized(obj as SizedStream);
	}

	public static bool operator ==(SizedStream left, SizedStream right)
	{
		return object.Equals(left, right);
	}

	public static bool operator !=(SizedStream left, SizedStream right)
	{
		return !object.Equals(left, right);
	}
}
