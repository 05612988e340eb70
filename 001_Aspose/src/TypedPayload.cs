/*
 * Wraps field data as a FieldData block whose first byte is a type code. The remaining bytes are
 * decoded by IntegerCodec according to that code.
 */
using System;

internal sealed class TypedPayload : EncodedBlock
{
	public TypedPayload(bool isCritical, bool isEncoded, byte[] data)
		: base(RecordType.FieldData, isCritical, isEncoded, CheckData(data))
	{
	}

	/// <summary>
	/// The cast keeps only the low 8 bits of typeCode, so 256 is stored as 0.
	/// </summary>
	public TypedPayload(bool isCritical, int typeCode, byte[] data)
		: base(RecordType.FieldData, isCritical, false, ArrayCopier.PrependByte(data, (byte)typeCode))
	{
	}

	private static byte[] CheckData(byte[] data)
	{
		if (data.Length < 1)
		{
			throw new ArgumentException("The xfieldsData length is less than 1", "int_1");
		}
		return data;
	}

	public int GetLeadingByte()
	{
		return this.GetPayload()[0];
	}

	public byte[] GetRemainingBytes()
	{
		return ArrayCopier.CopyRange(this.GetPayload(), 1, this.GetPayload().Length);
	}

	public long GetLongValue()
	{
		return IntegerCodec.ReadByTypeCode(this.GetLeadingByte(), this.GetRemainingBytes());
	}
}
