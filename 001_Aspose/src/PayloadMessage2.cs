/// <summary>
/// Holds a fill style, a border and a size read from a token stream. ReadFrom calls bqzm and then
/// reads tokens until kind 0. Kind 1 parses a style, 2 loads the border and 3 reads size. Other
/// kinds go to bqyq, and fields without a token stay unchanged.
/// </summary>
internal sealed class PayloadMessage2
{
	internal SolidFillStyleReader fillStyle;

	internal BorderInfo2 border;

	internal float size;

	public PayloadMessage2()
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
			{
				// This reader parses the style and is kept in fillStyle.
				SolidFillStyleReader styleReader = new SolidFillStyleReader(reader);
				styleReader.ReadStyle(reader);
				fillStyle = styleReader;
				break;
			}
			case 2:
				border = BorderInfo2.Load(reader);
				break;
			case 3:
				size = reader.bqyu();
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}
}
