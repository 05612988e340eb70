/// <summary>
/// Mutable wrapper around one byte array, which stays null until assigned.
/// </summary>
internal sealed class BinaryPayload
{
	public byte[] Data;
}
