/*
 * Reads one length-prefixed message from reader into four optional fields by tag kind. Reading
 * ends at kind 0, and kinds it does not know are skipped.
 */
using Aspose.Cells.Drawing;

internal sealed class Record2
{
	internal Sheet2 Info;

	internal PayloadMessage4 Details;

	internal DetailRecord Extent;

	internal float Scale;

	internal void MergeFrom(RecordReader4 reader)
	{
		reader.ReadLengthAndPush();
		while (true)
		{
			ParseToken token = reader.ReadTag();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
			{
				Sheet2 sheet = new Sheet2();
				sheet.Deserialize(reader);
				Info = sheet;
				continue;
			}
			case 2:
				Details = PayloadMessage4.Read(reader);
				continue;
			case 3:
			{
				DetailRecord detail = new DetailRecord();
				detail.bvaj(reader);
				Extent = detail;
				continue;
			}
			case 6:
				Scale = reader.ReadFloat();
				continue;
			}
			// Other kinds, such as 4 or 5, are skipped by their payload so later fields still
			// parse.
			reader.SkipField(token.Payload);
		}
	}
}
