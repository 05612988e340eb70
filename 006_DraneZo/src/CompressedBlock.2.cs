/// <summary>
/// Carries one byte array in a public field that callers set and read directly.
/// </summary>
internal sealed class CompressedBlock
{
	public byte[] Data;
}
