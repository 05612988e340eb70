/// <summary>
/// Mutable holder for one byte array, kept in a public field that callers can read, replace or
/// leave null.
/// </summary>
internal sealed class BinaryPayload
{
	public byte[] Data;
}
