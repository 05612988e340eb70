/// <summary>
/// Carries one public byte array field, which callers may reassign or leave null.
/// </summary>
internal sealed class ByteChunk
{
public byte[] Bytes;
}
