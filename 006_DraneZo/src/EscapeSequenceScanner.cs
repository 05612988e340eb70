/// <summary>
/// Recognizes a backslash followed by a character that CharClass.half accepts. IsNewLine only peeks
/// and leaves the cursor where it was. ScanNewLine consumes both characters, records their range
/// through the context and returns fpur. If either character fails, it seeks back to the start and
/// returns Empty, so a failed scan consumes nothing.
/// </summary>
internal sealed class EscapeSequenceScanner : RenderNode
{
	public override bool IsNewLine(ParseContext2 context)
	{
		TextCursor cursor = context.__n74b1fb1dc4916e6590343cda();
		return cursor.PeekChar() == '\\' && CharClass.half(cursor.PeekChar(1));
	}

	public override StatusKey ScanNewLine(ParseContext2 context)
	{
		TextCursor cursor = context.__n74b1fb1dc4916e6590343cda();
		int index = cursor.GetPosition();
		if (cursor.NextChar() != '\\')
		{
			return this.Rewind(cursor, index);
		}
		if (!CharClass.half(cursor.NextChar()))
		{
			return this.Rewind(cursor, index);
		}
		IndexRange range = IndexRange.FromStartEnd(index, cursor.GetPosition());
		context.__n72e6ed4ee229fc2652542484(context.__n39d70d282e2ae6bfd5bfe4bc().fvoj(context.__n7b51638aa412af78f1d99484(), range));
		return StatusKey.fpur;
	}

	private StatusKey Rewind(TextCursor cursor, int position)
	{
		cursor.Seek(position);
		return StatusKey.Empty;
	}
}
