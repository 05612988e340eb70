/// <summary>
/// Mutable holder around one public byte array field, which is null until assigned.
/// </summary>
internal sealed class ByteBuffer3
{
	public byte[] Data;
}
