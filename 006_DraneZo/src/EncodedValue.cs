/// <summary>
/// Holds one code byte with settable bit and byte positions that start at zero, and writes only the
/// code byte. When IsSpecial holds for the code, GetAdjustedCode subtracts -1, which adds one, so
/// code 6 becomes 7; the result is then cast to CodeKind.
/// </summary>
internal class EncodedValue : ResourceBase2
{
	private readonly byte code;

	private int bitIndex = 0;

	private int byteIndex = 0;

	internal EncodedValue(byte value)
		: base(NodeKind13.EncodedValue)
	{
		code = value;
	}

	internal byte GetCode()
	{
		byte result = code;
		return result;
	}

	internal CodeKind GetAdjustedCode()
	{
		int value = code - (IsSpecial() ? -1 : 0);
		return (CodeKind)value;
	}

	internal bool IsSpecial()
	{
		bool result = FixedPointMath.IsOdd(code);
		return result;
	}

	internal int GetBitIndex()
	{
		int result = bitIndex;
		return result;
	}

	internal void SetBitIndex(int value)
	{
		bitIndex = value;
	}

	internal int GetByteIndex()
	{
		int result = byteIndex;
		return result;
	}

	internal void SetByteIndex(int value)
	{
		byteIndex = value;
	}

	internal override void WriteTo(OutputWriter writer)
	{
		writer.WriteByte(code);
	}
}
