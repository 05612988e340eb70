/// <summary>
/// Format header read from a byte buffer at pos: 16-bit values at offsets 0 and 2, 32-bit values at
/// 4, 8 and 12, and the size argument passed to SetSectorCount. The format checks classify the
/// header from these fields.
/// </summary>
internal sealed class StreamRecord2 : BinaryFormatHeader
{
	public StreamRecord2(byte[] data, int pos, int size)
	{
		SetFormatCode(BinaryConverter.ReadInt16(data, pos));
		SetMajorVersion(BinaryConverter.ReadInt16(data, pos + 2));
		SetHeaderSize(BinaryConverter.ReadInt32(data, pos + 4));
		SetSectorSize(BinaryConverter.ReadInt32(data, pos + 8));
		SetStartOffset(BinaryConverter.ReadInt32(data, pos + 12));
		SetSectorCount(size);
	}

	public override bool IsLegacyFormat()
	{
		// True for major versions 64 through 79.
		return 64 <= GetMajorVersion() && GetMajorVersion() < 80;
	}

	public override bool IsCompressedFormat()
	{
		if (GetFormatCode() == 20
			|| (GetSectorCount() == 4 && GetFormatCode() == 39)
			|| (GetSectorCount() == 3 && (GetFormatCode() == 29 || GetFormatCode() == 39 || GetFormatCode() == 41 || GetFormatCode() == 30 || GetFormatCode() == 46))
			|| (GetFormatCode() == 108 && GetStartOffset() > 0)
			|| (GetFormatCode() == 13 && GetStartOffset() > 0 && GetMajorVersion() != 116))
		{
			return true;
		}

		// Besides the format-code and sector-count cases above, major versions 29, 30 and 80
		// through 95 also count.
		if (GetMajorVersion() == 29 || GetMajorVersion() == 30)
		{
			return true;
		}

		return 80 <= GetMajorVersion() && GetMajorVersion() < 96;
	}

	public override bool IsStreamedFormat()
	{
		if (GetSectorCount() == 3 || GetSectorCount() == 4)
		{
			if (GetFormatCode() == 21 || GetFormatCode() == 26 || GetFormatCode() == 49 || GetFormatCode() == 72 || GetFormatCode() == 70)
			{
				return true;
			}
		}

		// Otherwise true for major versions 192 through 222.
		return 192 <= GetMajorVersion() && GetMajorVersion() < 223;
	}

	public override bool IsBinaryFormat()
	{
		// Tests the bit with value 2, so major versions 2, 3 and 6 pass but 4 does not.
		return (GetMajorVersion() & 2) > 0;
	}

	public override int GetFormatVersion()
	{
		return 16;
	}
}
