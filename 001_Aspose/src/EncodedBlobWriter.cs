/// <summary>
/// Digests input bytes with a reader taken from the owner, mixing in the owner's payload. Size
/// reports that reader's size.
/// </summary>
internal sealed class EncodedBlobWriter : IDigestProvider
{
	private readonly ContextualBase owner;

	private readonly RecordReader reader;

	public EncodedBlobWriter(ContextualBase c)
	{
		owner = c;
		reader = c.GetOwner().CreateReader();
	}

	public byte[] Digest(byte[] c)
	{
		byte[] array = new byte[reader.GetOutputSize()];
		reader.Compute(array, c, ((PayloadMessage)(object)owner).payload);
		return array;
	}

	public int Size()
	{
		return reader.GetSize();
	}
}
