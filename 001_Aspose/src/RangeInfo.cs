/*
 * Read consumes tagged fields until kind 0: kind 1 fills sheet and kind 2 fills payload, while
 * kind 3 and unknown kinds are skipped. A repeated tag overwrites the earlier value.
 */
using Aspose.Cells;


internal sealed class RangeInfo
{
	[FieldFlag]
	internal Worksheet worksheet;

	internal ProtoRecord record;

	internal PayloadMessage4 payload;

	internal Sheet2 sheet;

	private RangeInfo()
	{
	}

	internal static RangeInfo Read(RecordReader4 reader)
	{
		RangeInfo info = new RangeInfo();
		while (true)
		{
			ParseToken token = reader.ReadTag();
			switch (token.Kind)
			{
			case 0:
				return info;
			case 1:
				info.sheet = new Sheet2();
				info.sheet.Deserialize(reader);
				continue;
			case 2:
				info.payload = PayloadMessage4.Read(reader);
				continue;
			case 3:
				break;
			}
			reader.SkipField(token.Payload);
		}
	}
}
