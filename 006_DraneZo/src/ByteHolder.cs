/// <summary>
/// Sealed mutable wrapper with one public byte array field, null until assigned.
/// </summary>
internal sealed class ByteHolder
{
	public byte[] Data;
}
