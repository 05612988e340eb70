/// <summary>
/// Stores a byte array passed through ArrayCopier.acrp on construction and again on every read;
/// GetPayloadCopy simply forwards to GetPayload.
/// </summary>
internal sealed class BinaryPayload4 : BinaryRecordBase
{
	internal byte[] payload;

	public BinaryPayload4(ByteOwner owner, byte[] data)
		: base(false, owner)
	{
		payload = ArrayCopier.acrp(data);
	}

	public byte[] GetPayload()
	{
		return ArrayCopier.acrp(payload);
	}

	public byte[] GetPayloadCopy()
	{
		return GetPayload();
	}
}
