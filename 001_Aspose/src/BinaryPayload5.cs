/// <summary>
/// Keeps the byte array it is given after passing it through ArrayCopier.acrp, and returns the
/// result of passing the stored bytes through acrp again.
/// </summary>
internal sealed class BinaryPayload5 : ContainerElement
{
	internal readonly byte[] PayloadBytes;

	public BinaryPayload5(CipherSuite owner, byte[] data)
		: base(false, owner)
	{
		PayloadBytes = ArrayCopier.acrp(data);
	}

	public byte[] GetPayloadCopy()
	{
		return ArrayCopier.acrp(PayloadBytes);
	}
}
