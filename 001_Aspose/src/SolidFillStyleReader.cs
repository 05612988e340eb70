/*
 * Reads tokens until one of kind 0 appears. Each kind-1 token sets a solid background with a color
 * read straight after it, and every other token's payload is skipped.
 */
using Aspose.Cells;
internal sealed class SolidFillStyleReader
{
	private RecordReader4 reader;

	internal SolidFillStyleReader(RecordReader4 recordReader)
	{
		reader = recordReader;
	}

	internal void ReadStyle(RecordReader4 recordReader)
	{
		Style style = new Style();
		recordReader.BeginRead();
		while (true)
		{
			ParseToken token = recordReader.ReadToken();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				style.BackgroundPattern = BackgroundType.Solid;
				style.ForegroundColor = ColorReader.ReadColor(recordReader);
				continue;
			}
			recordReader.Skip(token.Payload);
		}
	}
}
