/// <summary>
/// Handles each token read by a CffDictReader3 built with the stored reader mode. Integers and
/// reals are pushed onto cssParser, and text labels go to the pending task. For two particular
/// labels, when cssParser already holds values, it reads and pushes as many bytes as GetPages() has
/// length, then dispatches once more. A null label is only logged.
/// </summary>
internal sealed class TokenProcessor : DocumentPageBase
{
	private int _readerMode;

	public TokenProcessor(int readerMode)
	{
		_readerMode = readerMode;
	}

	protected override void ProcessResult(SequenceCursor cursor)
	{
		CffDictReader3 reader = (CffDictReader3)cursor;
		switch (reader.GetColorSpace())
		{
		case CborKind.Text:
		{
			string text = reader.GetLabel();
			if (text == null)
			{
				LogOnce(text);
				break;
			}
			PendingTask().Dispatch(text, cursor);
			if (text == StringDecoder2.GetString(1580569307) || text == StringDecoder2.GetString(1580569320))
			{
				if (cssParser.GetCount() > 0)
				{
					int index = 0;
					long count = GetPages().GetLength();
					if (count != 0)
					{
						for (; index < count; index++)
						{
							reader.MoveNext();
							cssParser.Push(reader.PeekByte());
						}
					}
					PendingTask().Dispatch(StringDecoder2.GetString(1580572119), cursor);
					break;
				}
			}
			break;
		}
		case CborKind.Integer:
			cssParser.Push(reader.GetComponentCount());
			break;
		case CborKind.Real:
			cssParser.Push(reader.GetScale());
			break;
		}
	}

	protected override SequenceCursor CreateResult(BufferChain buffer)
	{
		return new CffDictReader3(buffer, _readerMode);
	}
}
