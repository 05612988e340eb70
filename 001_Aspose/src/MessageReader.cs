/// <summary>
/// Reads tokens from a RecordReader4, after calling bqzm, until one of kind 0 arrives. Kinds 1, 2
/// and 3 fill HeaderPart, BodyPart and TrailerPart, with a repeat replacing the earlier part, and
/// any other kind goes to bqyq.
/// </summary>
internal sealed class MessageReader
{
	internal ehz HeaderPart;

	internal bav BodyPart;

	internal PayloadMessage4 TrailerPart;

	internal MessageReader()
	{
	}

	internal void ReadFrom(RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				HeaderPart = new ehz();
				HeaderPart.argi(reader);
				break;
			case 2:
				BodyPart = new bav();
				BodyPart.xsv(reader);
				break;
			case 3:
				TrailerPart = PayloadMessage4.Read(reader);
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}
}
