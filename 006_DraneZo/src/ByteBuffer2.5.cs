/// <summary>
/// Sealed holder for one public byte array, which stays null until assigned.
/// </summary>
internal sealed class ByteBuffer2
{
	public byte[] Data;
}
