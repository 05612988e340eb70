/*
 * Holds a boolean record, built from raw contents or from a value encoded as non-constructed;
 * ReadFlag decodes the payload back to a bool.
 */
using System;

internal sealed class BoolRecord : EncodedBlock
{
	public BoolRecord(bool isExplicit, bool isConstructed, byte[] contents) : base(RecordType.Boolean, isExplicit, isConstructed, contents)
	{
	}

	public BoolRecord(bool isExplicit, bool value) : base(RecordType.Boolean, isExplicit, false, BinaryCodec.EncodeBool(value))
	{
	}

	public bool ReadFlag()
	{
		return BinaryCodec.DecodeBool(this.GetPayload());
	}
}
