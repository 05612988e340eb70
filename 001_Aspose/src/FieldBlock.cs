/// <summary>
/// Parses a FieldBlock from a token stream. Kind 1 fills valueId, kind 2 deserializes payload, kind
/// 0 returns the block, and the payload of any other kind goes to bqyq.
/// </summary>
internal sealed class FieldBlock
{
	internal uint valueId;

	internal HeaderInfo payload;

	private FieldBlock()
	{
	}

	internal static FieldBlock Parse(RecordReader4 reader)
	{
		reader.bqzm();
		FieldBlock block = new FieldBlock();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			default:
				reader.bqyq(token.Payload);
				break;
			case 0:
				return block;
			case 1:
				block.valueId = reader.bqzd();
				break;
			case 2:
				block.payload = HeaderInfo.Deserialize(reader);
				break;
			}
		}
	}
}
