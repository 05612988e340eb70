/// <summary>
/// Holds two byte keys as BlockState values and transforms data by wrapping it, calling glsa with
/// the second key before the first, copying the result out through glrt, then calling glrx on both
/// temporaries.
/// </summary>
internal sealed class KeyedTransformer
{
	internal BlockState firstKey;

	internal BlockState secondKey;

	public KeyedTransformer(byte[] first, byte[] second)
	{
		firstKey = new BlockState(first);
		secondKey = new BlockState(second);
	}

	public byte[] Transform(byte[] data)
	{
		BlockState input = new BlockState(data);
		BlockState output = input.glsa(secondKey, firstKey);
		byte[] result = output.glrt();
		input.glrx();
		output.glrx();
		return result;
	}

	internal BlockState GetFirstKey()
	{
		return firstKey;
	}

	internal BlockState GetSecondKey()
	{
		return secondKey;
	}
}
