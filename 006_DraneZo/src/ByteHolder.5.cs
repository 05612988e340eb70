/// <summary>
/// Sealed holder of one public byte array field, null until something assigns it.
/// </summary>
internal sealed class ByteHolder
{
	public byte[] Data;
}
