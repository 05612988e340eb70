/// <summary>
/// Tagged block that stores raw bytes and records their length as its size.
/// </summary>
internal sealed class ByteChunk : TaggedBlock
{
	internal ByteChunk()
	{
		SetTag(2212);
	}

	internal void WriteBytes(byte[] bytes)
	{
		SetSize((short)bytes.Length);
		Data = bytes;
	}
}
