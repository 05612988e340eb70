/*
 * Container record with a fixed header of 0 and 61720. Reading throws a format error when the
 * stream's header does not match, and writing puts the child count in the header. Children are
 * created as int-pair records.
 */
using System;
using System.IO;

internal sealed class TableBlock : ContainerRecord
{
	public static RecordFilter CreateHeader3()
	{
		RecordFilter result = new RecordFilter();
		result.SetSecondShort(0);
		result.SetInt(61720);
		return result;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		if (!RecordFilter.Matches(CreateHeader3(), reader))
		{
			throw new FormatException(StringDecoder2.GetString(1579472678));
		}
	}

	protected override PackedHeader3 CreateHeader()
	{
		PackedHeader3 header = CreateHeader3().Build();
		
		header.SetMid((short)GetChildren().Count);
		return header;
	}

	protected override BinaryRecord10 CreateChild()
	{
		return new IntPairRecord();
	}
}
