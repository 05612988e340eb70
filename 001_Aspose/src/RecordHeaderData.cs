/// <summary>
/// Holds five unsigned values read from a token stream. Read calls bqzm and then loops over tokens:
/// kind 0 ends the record, kinds 1 to 5 each store a bqzd value in the matching field, and any
/// other kind is passed to bqyq with its payload. Fields with no token stay 0, and a repeated kind
/// keeps its last value.
/// </summary>
internal sealed class RecordHeaderData
{
	internal uint FirstValue;

	internal uint SecondValue;

	internal uint ThirdValue;

	internal uint FourthValue;

	internal uint FifthValue;

	public RecordHeaderData()
	{
	}

	internal static RecordHeaderData Read(RecordReader4 reader)
	{
		RecordHeaderData data = new RecordHeaderData();
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			default:
				reader.bqyq(token.Payload);
				break;
			case 0:
				return data;
			case 1:
				data.FirstValue = reader.bqzd();
				break;
			case 2:
				data.SecondValue = reader.bqzd();
				break;
			case 3:
				data.ThirdValue = reader.bqzd();
				break;
			case 4:
				data.FourthValue = reader.bqzd();
				break;
			case 5:
				data.FifthValue = reader.bqzd();
				break;
			}
		}
	}
}
