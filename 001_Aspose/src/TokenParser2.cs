/// <summary>
/// Reads one record token by token until a kind-0 token. Kind 1 sets FieldNumber, and kind 2 reads
/// a nested FormatRecord3 built with the same Context. Kind 3 is ignored and other kinds skip their
/// payload. A repeated kind overwrites the earlier value.
/// </summary>
internal sealed class TokenParser2
{
	internal ParseContext Context;

	internal int FieldNumber;

	internal FormatRecord3 NestedReader;

	internal TokenParser2(ParseContext context)
	{
		this.Context = context;
	}

	internal void ReadFrom(RecordReader4 input)
	{
		input.BeginRecord();
		while (true)
		{
			ParseToken token = input.ReadToken();
			switch (token.Kind)
			{
				case 0:
					return;
				case 1:
					this.FieldNumber = input.ReadInt32();
					break;
				case 2:
					this.NestedReader = new FormatRecord3(this.Context);
					this.NestedReader.ReadFrom(input);
					break;
				case 3:
					break;
				default:
					input.Skip(token.Payload);
					break;
			}
		}
	}
}
