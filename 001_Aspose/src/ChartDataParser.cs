/// <summary>
/// Walks a nested token stream of chart data. Read takes header tokens and group tokens, ReadGroup
/// passes each item token to ReadItem, and ReadItem parses a formula source through a
/// FormulaRangeResolver. When the item ends, ReadItem applies the resolver's range shift to the
/// builder's target sheet. At each level, a token of kind 0 ends that level and other unhandled
/// kinds are passed to bqyq with their payload.
/// </summary>
internal sealed class ChartDataParser
{
	private SheetTableBuilder builder;

	private HeaderInfo header;

	internal ChartDataParser(SheetTableBuilder builder)
	{
		this.builder = builder;
	}

	internal void Read(RecordReader4 reader)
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
				header = HeaderInfo.Deserialize(reader);
				continue;
			case 2:
				ReadGroup(reader);
				continue;
			}
			reader.bqyq(token.Payload);
		}
	}

	private void ReadGroup(RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 3:
				ReadItem(reader);
				continue;
			}
			reader.bqyq(token.Payload);
		}
	}

	private void ReadItem(RecordReader4 reader)
	{
		FormulaRangeResolver resolver = null;
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				// Each source token replaces the resolver, so only the last parsed source is
				// applied, and only when the item closes.
				if (resolver != null)
				{
					resolver.ApplyRangeShift(builder.TargetSheet);
				}
				return;
			case 2:
				resolver = new FormulaRangeResolver(builder, builder.airg);
				resolver.ParseSource(reader, builder.aiss);
				continue;
			}
			reader.bqyq(token.Payload);
		}
	}
}
