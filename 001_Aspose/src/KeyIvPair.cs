/// <summary>
/// Stores a key and an IV as separate byte arrays, built either from two arrays or from one
/// combined array, and hands them back joined or separately through ArrayCopier helpers.
/// </summary>
internal sealed class KeyIvPair : SheetContextBase
{
	internal readonly byte[] KeyBytes;

	internal readonly byte[] IvBytes;

	public KeyIvPair(OwnerContext owner, byte[] key, byte[] iv)
		: base(false, owner)
	{
		KeyBytes = ArrayCopier.acrp(key);
		IvBytes = ArrayCopier.acrp(iv);
	}

	public KeyIvPair(OwnerContext owner, byte[] combined)
		: base(false, owner)
	{
		// The first 32 bytes become the key and the IV starts at offset 32, which matches
		// GetCombinedBytes passing KeyBytes first.
		KeyBytes = ArrayCopier.acrq(combined, 0, 32);
		IvBytes = ArrayCopier.acrq(combined, 32, combined.Length);
	}

	internal static byte[] ConcatBytes(byte[] first, byte[] second)
	{
		return ArrayCopier.acrt(first, second);
	}

	public byte[] GetCombinedBytes()
	{
		return ConcatBytes(KeyBytes, IvBytes);
	}

	public byte[] GetKeyCopy()
	{
		return ArrayCopier.acrp(KeyBytes);
	}

	public byte[] GetIvCopy()
	{
		return ArrayCopier.acrp(IvBytes);
	}
}
