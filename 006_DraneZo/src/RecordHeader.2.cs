/// <summary>
/// Reads a big-endian record type and rejects anything but Signature before reading the size, then
/// keeps the next four bytes as reserved.
/// </summary>
internal sealed class RecordHeader : BinaryRecord
{
	private byte[] reserved;
	public override void ReadFields(BigEndianReader3 reader)
	{
		recordType = (MatrixKind)reader.ReadUIntBE();
		Validate();
		recordSize = reader.ReadUIntBE();
		reserved = reader.ReadBytes(4);
	}
	protected override void Validate()
	{
		if (recordType != MatrixKind.Signature) {
			throw new InvalidFormatError();
		}
	}
}
