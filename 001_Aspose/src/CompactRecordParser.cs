/// <summary>
/// Fills header and body from one length-prefixed record, reading tags until kind 0; other kinds
/// are skipped.
/// </summary>
internal sealed class CompactRecordParser
{
	internal Point2D header;

	internal RangeMessage body;

	internal CompactRecordParser()
	{
	}

	internal void Read(RecordReader4 reader)
	{
		// The length is read and pushed first, so the tag loop stays inside this record.
		reader.ReadLengthAndPush();
		while (true)
		{
			ParseToken token = reader.ReadTag();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				body = RangeMessage.Parse(reader);
				break;
			case 2:
				header = Point2D.ReadPoint(reader);
				break;
			default:
				reader.SkipField(token.Payload);
				break;
			}
		}
	}
}
