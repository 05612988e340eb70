/// <summary>
/// Fills a header cell reference and two chart series from a reader: ReadFrom calls bqzm once, then
/// takes tokens until one of kind 0, routes kinds 1 to 3 to their fields and hands the Payload of
/// every other token to bqyq.
/// </summary>
internal sealed class SectionRecord
{
	internal CellRef Header;

	internal ChartSeriesParser FirstSeries;

	internal ChartSeriesParser SecondSeries;

	public SectionRecord()
	{
	}

	internal SectionRecord ReadFrom(RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			int kind = token.Kind;
			if (kind != 0)
			{
				switch (kind)
				{
				case 1:
					Header = CellRef.awwp(reader);
					continue;
				case 2:
				{
					ChartSeriesParser parser = new ChartSeriesParser();
					FirstSeries = parser.ParseChartPart(reader);
					continue;
				}
				case 3:
				{
					ChartSeriesParser parser = new ChartSeriesParser();
					SecondSeries = parser.ParseChartPart(reader);
					continue;
				}
				}
				reader.bqyq(token.Payload);
				continue;
			}
			break;
		}
		return this;
	}
}
