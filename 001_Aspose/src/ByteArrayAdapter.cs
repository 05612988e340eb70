/// <summary>
/// Wraps a cloned byte array (empty for null) in a BigIntegerValue; ExtractBytes returns ToBytes().
/// </summary>
internal sealed class ByteArrayAdapter
{
	public ByteArrayAdapter()
	{
	}

	internal static BodyBlock WrapBytes(byte[] c)
	{
		return new BigIntegerValue((c == null) ? new byte[0] : ((byte[])c.Clone()));
	}

	internal static byte[] ExtractBytes(BinaryObject c)
	{
		return c.ToBytes();
	}
}
