/*
 * Pairs a curve with a key block that holds an encoded point. The key is built either from a
 * point, using compressed or full encoding, or from raw bytes or a ready BodyBlock. Open and
 * GetKey return the stored block itself, and ExportBytes returns a copy of its bytes.
 */
using System;

internal sealed class KeyContainer : WritableContent
{
	public KeyContainer(IPoint point, bool compressed)
	{
		this.curve = point.GetCurve();
		this.point = point.GetNormalized();
		this.key = new BigIntegerValue(point.GetEncoded(compressed));
	}

	public KeyContainer(Curve curve, byte[] encoded) : this(curve, BigIntegerValue.FromBytes(encoded))
	{
	}

	/// <summary>
	/// The curve is checked before the key, so a null curve is reported even when the key is also
	/// null.
	/// </summary>
	public KeyContainer(Curve curve, BodyBlock key)
	{
		if (curve == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301778432));
		}
		this.curve = curve;
		this.point = null;
		if (key == null)
		{
			throw new ArgumentNullException(StringTable.GetString(-301778307));
		}
		this.key = key;
	}

	public byte[] ExportBytes()
	{
		return ArrayCopier.Clone(this.key.GetBytes());
	}

	public BodyBlock GetKey()
	{
		return this.key;
	}

	public bool IsPrivateKey()
	{
		byte[] bytes = this.key.GetBytes();
		// True only for non-empty bytes whose first byte is 2 or 3; an empty key gives false.
		return bytes.Length != 0 && (bytes[0] == 2 || bytes[0] == 3);
	}

	public override BinaryObject Open()
	{
		return this.key;
	}

	private IPoint GetPoint()
	{
		return this.curve.DecodePoint(this.key.GetBytes());
	}

	private readonly BodyBlock key;

	private readonly Curve curve;

	private IPoint point;
}
