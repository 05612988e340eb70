/// <summary>
/// Pairs a header of type pvd with the block's raw byte data.
/// </summary>
internal sealed class EncodedBlock
{
	public pvd Header;

	public byte[] Data;
}
