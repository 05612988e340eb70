/*
 * Reads one part's records token by token until a kind-0 token, keeping the parsed block for each
 * recognised kind. A repeated kind replaces the earlier value.
 */
using Aspose.Cells;

internal sealed class ChartPartReader
{
	internal DataBlock headerBlock;

	internal PayloadMessage4 firstBlock;

	internal PayloadMessage4 secondBlock;

	internal PayloadMessage4 thirdBlock;

	internal bool hasFlag;

	internal ParseContext context;

	internal Worksheet worksheet;

	internal DataBlock defaults = new DataBlock();

	internal ChartPartReader(ParseContext parseContext, Worksheet sheet)
	{
		context = parseContext;
		worksheet = sheet;
	}

	internal void ReadRecords(RecordReader4 reader)
	{
		while (true)
		{
			ParseToken token = reader.ReadToken();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
			{
				DataBlock block = new DataBlock();
				block.Read(reader);
				headerBlock = block;
				continue;
			}
			case 2:
				firstBlock = PayloadMessage4.Read(reader);
				continue;
			case 3:
				secondBlock = PayloadMessage4.Read(reader);
				continue;
			case 4:
				thirdBlock = PayloadMessage4.Read(reader);
				continue;
			case 6:
				hasFlag = reader.ReadBoolean();
				continue;
			}
			// Kinds without a case, such as 5, are skipped using token.Payload.
			reader.Skip(token.Payload);
		}
	}
}
