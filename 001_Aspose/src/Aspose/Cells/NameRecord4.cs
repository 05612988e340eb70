/*
 * Builds a one-string record: ReadFrom asks the parse context for a reader at an offset, and
 * ParseFields walks that reader's tokens until a kind-0 token ends the loop.
 */
using Aspose.Cells;

namespace Aspose.Cells
{
	internal sealed class NameRecord4
	{
		internal string Name;

		public NameRecord4()
		{
		}

		internal static NameRecord4 ReadFrom(ParseContext context, ProtoRecord record, int offset)
		{
			RecordReader4 reader = context.asoj(offset, RecordId.Name, record, true);
			if (reader != null)
			{
				NameRecord4 result = new NameRecord4();
				result.ParseFields(reader, 1);
				return result;
			}
			// Null when the context yields no reader, so callers must check.
			return null;
		}

		internal void ParseFields(RecordReader4 reader, int depth)
		{
			// ReadFrom passes depth 1, so bqzm runs only for callers passing a negative depth.
			if (depth < 0)
			{
				reader.bqzm();
			}
			while (true)
			{
				ParseToken token = reader.bqyr();
				switch (token.Kind)
				{
					case 0:
						return;
					case 2:
						Name = reader.bqzb();
						continue;
				}
				// Tokens of any other kind go back to bqyq with their payload, and the loop
				// continues.
				reader.bqyq(token.Payload);
			}
		}
	}
}
