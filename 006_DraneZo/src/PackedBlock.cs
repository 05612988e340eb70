/// <summary>
/// Holds a byte payload together with a 16-bit checksum.
/// </summary>
internal sealed class PackedBlock
{
	public ushort Checksum;

	public byte[] Payload;
}
