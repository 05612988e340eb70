/// <summary>
/// After BeginRead, reads tokens until kind 0: kind 1 fills FirstPart, kind 2 fills SecondPart, and
/// other kinds have their payload skipped. A repeated kind overwrites the earlier value.
/// </summary>
internal sealed class MessageReader2
{
	internal PayloadMessage4 FirstPart;

	internal CellRef SecondPart;

	internal MessageReader2()
	{
	}

	internal void ReadFrom(RecordReader4 reader)
	{
		reader.BeginRead();
		while (true)
		{
			ParseToken token = reader.NextToken();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				FirstPart = PayloadMessage4.Read(reader);
				continue;
			case 2:
				SecondPart = CellRef.Read(reader);
				continue;
			}
			reader.Skip(token.Payload);
		}
	}
}
