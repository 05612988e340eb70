/*
 * Reads one chart part from a token stream into public fields and returns the parser itself, so it
 * can be chained. Tokens are read until one of kind 0 appears. Kinds 1, 2, 3 and 12 fill the cell
 * reference, the block list, the chart kind and the secondary block, and any other kind has its
 * payload skipped.
 */
using System.Collections.Generic;

internal sealed class ChartSeriesParser
{
	internal CellRef reference;

	internal ProtoMessage primaryBlock;

	internal ChartKind kind;

	internal ProtoMessage secondaryBlock;

	internal List<ProtoMessage> blocks;

	internal ChartSeriesParser()
	{
		blocks = new List<ProtoMessage>();
		kind = default(ChartKind);
	}

	internal ChartSeriesParser ParseChartPart(RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				break;
			case 1:
				reference = CellRef.awwp(reader);
				continue;
			case 2:
			{
				ProtoMessage item = new ProtoMessage();
				// Each kind-2 token overwrites primaryBlock but is also appended to blocks, so
				// blocks keeps every one in order while primaryBlock holds only the last.
				primaryBlock = item.MergeFrom(reader);
				blocks.Add(primaryBlock);
				continue;
			}
			case 3:
				kind = (ChartKind)reader.bqzh();
				continue;
			case 12:
			{
				ProtoMessage message = new ProtoMessage();
				// Unlike kind 2, this block is not added to blocks; a repeated kind-12 token
				// simply replaces the earlier one.
				secondaryBlock = message.MergeFrom(reader);
				continue;
			}
			// Unknown kinds are skipped by payload so that later known tokens are still read.
			default:
				reader.bqyq(token.Payload);
				continue;
			}
			break;
		}
		return this;
	}
}
