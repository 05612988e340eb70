/*
 * Collects record messages from a token stream. ReadBlocks reads tokens until it meets kind 0, and
 * for each kind 2 token it merges a fresh RecordMessage2 from the reader. It returns the results
 * in a new BlockList, not in the instance it is called on.
 */
using System.Collections.Generic;



internal sealed class BlockList
{
	internal List<RecordMessage2> Blocks;

	internal BlockList()
	{
		this.Blocks = new List<RecordMessage2>();
	}

	internal BlockList ReadBlocks(RecordReader4 reader)
	{
		BlockList result = new BlockList();
		reader.bqzm();
		for (;;)
		{
			ParseToken token = reader.bqyr();
			int kind = (int)token.Kind;
			switch (kind)
			{
			case 0:
				return result;
			case 2:
			{
				RecordMessage2 item = new RecordMessage2();
				RecordMessage2 merged = item.MergeFrom(reader);
				result.Blocks.Add(merged);
				continue;
			}
			}
			// Any other token kind is passed to bqyq with its payload before the next token is
			// read.
			reader.bqyq(token.Payload);
		}
	}
}
