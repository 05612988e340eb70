/*
 * Stores a byte minimum and maximum alongside a PclParameter kept in the inherited link field.
 * Neither the constructor nor the setters compare the two bounds.
 */
using DraneZo;

internal sealed class ByteRange : NodeBinding2
{
	private byte minimum;

	private byte maximum;

	public ByteRange(AttributeType a, PclParameter b, byte c, byte d)
		: base(a)
	{
		link = b;
		minimum = c;
		maximum = d;
	}

	public byte GetMinimum()
	{
		return minimum;
	}

	public void SetMinimum(byte value)
	{
		minimum = value;
	}

	public byte GetMaximum()
	{
		return maximum;
	}

	public void SetMaximum(byte value)
	{
		maximum = value;
	}
}
