/// <summary>
/// Mutable holder pairing cgo information with a raw byte array; both fields stay null until
/// assigned.
/// </summary>
internal sealed class EncodedBlock
{
	public cgo Info;

	public byte[] Data;
}
