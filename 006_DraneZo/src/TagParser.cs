/// <summary>
/// Detects and starts a markup tag at the cursor. IsNewLine reads through a cursor from Mark(false)
/// inside a using block. It skips spaces, requires "{{" followed by '%' or '&lt;', skips more
/// spaces, and then expects a letter, a quote, an apostrophe or '/'. So "  {{% if" matches and
/// "{{x" does not. ScanNewLine passes the buffer to MarkupParser.ParseTag and pushes the returned
/// handler. If parsing returns nothing, it moves the cursor back to its saved position and returns
/// Empty.
/// </summary>
internal sealed class TagParser : RenderNode
{
	public override bool IsNewLine(ParseContext2 context)
	{
		bool result;
		using (TextCursor parserContext = context.GetCursor().Mark(false))
		{
			ReaderExtensions.ReadWhileAny(parserContext, new char[]
			{
				' '
			});
			if (parserContext.NextChar() != '{')
			{
				result = false;
			}
			else if (parserContext.NextChar() != '{')
			{
				result = false;
			}
			else
			{
				char c = parserContext.NextChar();
				if (c == '%' || c == '<')
				{
					ReaderExtensions.ReadWhileAny(parserContext, new char[]
					{
						' '
					});
					c = parserContext.PeekChar();
					result = (char.IsLetter(c) || c == '"' || c == '\'' || c == '/');
				}
				else
				{
					result = false;
				}
			}
		}
		return result;
	}

	public override StatusKey ScanNewLine(ParseContext2 context)
	{
		TextCursor cursor = context.GetCursor();
		TextBuffer buffer = cursor.GetSource();
		int position = cursor.GetPosition();
		CompositeHandler handler = MarkupParser.ParseTag(buffer, cursor, context.GetMarkupSettings());
		if (handler != null)
		{
			context.PushProcessor(handler);
			return StatusKey.Handled;
		}
		cursor.Seek(position);
		return StatusKey.Empty;
	}
}
