/// <summary>
/// Pairs a pln source with a byte array of data in public fields.
/// </summary>
internal sealed class SourceBlob
{
	public pln Source;

	public byte[] Data;
}
