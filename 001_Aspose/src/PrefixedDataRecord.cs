using Aspose.Cells;
using System;

internal sealed class PrefixedDataRecord : EncodedBlock
{
	public PrefixedDataRecord(bool primary, bool chained, byte[] data)
		: base(RecordType.I, primary, chained, ValidatePayload(data))
	{
	}

	/// <summary>
	/// Records built from parts always pass false for the chained flag.
	/// </summary>
	public PrefixedDataRecord(bool primary, FlagByte leadingType, BinaryKindTag secondType, byte[] data)
		: base(RecordType.I, primary, false, BuildPayload(leadingType, secondType, data))
	{
	}

	private static byte[] BuildPayload(FlagByte leadingType, BinaryKindTag secondType, byte[] data)
	{
		byte[] array = new byte[2 + data.Length];
		array[0] = (byte)leadingType;
		array[1] = (byte)secondType;
		Array.Copy(data, 0, array, 2, data.Length);
		return array;
	}

	private static byte[] ValidatePayload(byte[] data)
	{
		if (data.Length < 2)
		{
			throw new ArgumentException(StringTable.GetString(-301791421), StringTable.GetString(-301792102));
		}
		return data;
	}

	public FlagByte GetLeadingType()
	{
		return (FlagByte)GetPayload()[0];
	}

	public BinaryKindTag GetSecondType()
	{
		return (BinaryKindTag)GetPayload()[1];
	}

	public byte[] GetTrailingData()
	{
		return ArrayCopier.SubArray(GetPayload(), 2, GetPayload().Length);
	}
}
