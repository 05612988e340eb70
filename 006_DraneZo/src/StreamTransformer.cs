/// <summary>
/// Applies a keyed stream transform to data: Apply wraps an in-memory stream in an EncryptingStream
/// made from the stored key and length, writes the whole array through it, and returns the
/// collected bytes.
/// </summary>
internal sealed class StreamTransformer
{
	private readonly byte[] key;

	private readonly int keyLength;

	internal StreamTransformer(byte[] key, int keyLength)
	{
		this.key = key;
		this.keyLength = keyLength;
	}

	internal byte[] Apply(byte[] data)
	{
		using System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
		this.CreateTransform(memoryStream).Write(data, 0, data.Length);
		byte[] array = memoryStream.ToArray();
		return array;
	}

	internal EncryptingStream CreateTransform(System.IO.Stream stream)
	{
		return new EncryptingStream(stream, this.key, 0, this.keyLength);
	}
}
