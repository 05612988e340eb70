/// <summary>
/// Holds a key and an IV taken in through ArrayCopier.Copy, or TextCodec2.GetBytes for a string
/// key. Read returns the stored key array, Checksum returns the IV through ArrayCopier.Copy, and
/// Reset and Write do nothing.
/// </summary>
internal sealed class CipherKeyPair : IByteBuffer
{
	protected readonly byte[] Key;

	protected readonly byte[] Iv;

	public CipherKeyPair(byte[] key, byte[] iv)
	{
		this.Key = ArrayCopier.Copy(key);
		this.Iv = ArrayCopier.Copy(iv);
	}

	public CipherKeyPair(string key, byte[] iv)
	{
		this.Key = TextCodec2.GetBytes(key);
		this.Iv = ArrayCopier.Copy(iv);
	}

	public void Reset()
	{
	}

	public void Write(byte[] bytes)
	{
	}

	public byte[] Read()
	{
		return this.Key;
	}

	public byte[] Checksum()
	{
		return ArrayCopier.Copy(this.Iv);
	}
}
