/// <summary>
/// Recognizes an autolink that starts with '&lt;' and ends with '&gt;', using a
/// character-by-character state machine. The text inside is either a scheme followed by ':' or a
/// name followed by '@' and a domain. ScanNewLine consumes the opening character and classifies
/// each following character by the current state. It then either passes the opening, content and
/// closing ranges to EmitLink, which builds the link, adds it to the context and returns
/// StatusKey.fpur, or calls Restore, which rewinds the cursor and returns StatusKey.Empty.
/// </summary>
internal sealed class AutolinkRecognizer : RenderNode
{
	private const int StateStart = 0;

	private const int StateScheme = 1;

	private const int StateAfterScheme = 2;

	private const int StateSchemeOrEmail = 3;

	private const int StateEmailDomain = 4;

	private const int StateUriPath = 5;

	public override bool IsNewLine(ParseContext2 context)
	{
		return '<' == context.__n74b1fb1dc4916e6590343cda().PeekChar();
	}

	public override StatusKey ScanNewLine(ParseContext2 context)
	{
		TextCursor cursor = context.__n74b1fb1dc4916e6590343cda();
		TextBuffer source = context.__n74b1fb1dc4916e6590343cda().GetSource();
		// The position before the opening character; every rejection seeks back here, so a failed
		// scan consumes no input.
		int startPosition = cursor.GetPosition();
		IndexRange openRange = ReaderExtensions.ReadOne(cursor);
		int state = StateStart;
		char ch;
		// A 0 from NextChar ends the loop, so input that runs out before a '>' falls through to
		// the Restore after it.
		while ((ch = cursor.NextChar()) != 0)
		{
			switch (state)
			{
			case StateStart:
				if (char.IsLetter(ch))
				{
					state = StateScheme;
				}
				else if (char.IsDigit(ch) || CharClass.halk(ch))
				{
					state = StateSchemeOrEmail;
				}
				else
				{
					return Restore(cursor, startPosition);
				}
				break;
			case StateScheme:
				if (CharClass.halk(ch))
				{
					state = StateSchemeOrEmail;
				}
				else if (ch == '@')
				{
					state = StateEmailDomain;
				}
				else if (ch == ':')
				{
					// NextChar has already moved past ':', hence the minus one. With "<ab:"
					// starting at 0, the cursor is at 4, so 4 - 1 - 1 = 2 scheme characters, the
					// smallest length accepted.
					int schemeLength = cursor.GetPosition() - openRange.GetEnd() - 1;
					if (schemeLength < 2 || schemeLength > 32)
					{
						return Restore(cursor, startPosition);
					}
					state = StateAfterScheme;
				}
				else if (!IsSchemeChar(ch))
				{
					return Restore(cursor, startPosition);
				}
				break;
			// After the scheme, '/' starts a path, '@' turns the text into an e-mail address and
			// scheme characters continue. A '>' not matched by halk ends a link that has no path.
			case StateAfterScheme:
				if (ch == '/')
				{
					state = StateUriPath;
				}
				else if (ch == '@')
				{
					state = StateEmailDomain;
				}
				else if (!IsSchemeChar(ch))
				{
					if (CharClass.halk(ch))
					{
						state = StateSchemeOrEmail;
					}
					else
					{
						if (ch == '>')
						{
							return EmitLink(context, cursor, source, openRange, false);
						}
						return Restore(cursor, startPosition);
					}
				}
				break;
			case StateSchemeOrEmail:
				if (!CharClass.halk(ch) && !IsSchemeChar(ch))
				{
					if (ch == '@')
					{
						state = StateEmailDomain;
					}
					else if (ch == ':')
					{
						// As in the StateScheme branch, one is subtracted for the consumed ':', so
						// the same text measures the same on both paths.
						int schemeLength = cursor.GetPosition() - openRange.GetEnd() - 1;
						if (schemeLength < 2 || schemeLength > 32)
						{
							return Restore(cursor, startPosition);
						}
						state = StateAfterScheme;
					}
					else
					{
						return Restore(cursor, startPosition);
					}
				}
				break;
			// Domain characters are letters, digits, '.' and '-'. A '>' closes the text as an
			// e-mail link, even directly after the '@'.
			case StateEmailDomain:
				if (ch == '>')
				{
					return EmitLink(context, cursor, source, openRange, true);
				}
				if (!char.IsLetterOrDigit(ch) && ch != '.' && ch != '-')
				{
					return Restore(cursor, startPosition);
				}
				break;
			// The path accepts every character up to '>' except those for which halh is true.
			case StateUriPath:
				if (ch == '>')
				{
					return EmitLink(context, cursor, source, openRange, false);
				}
				if (CharClass.halh(ch))
				{
					return Restore(cursor, startPosition);
				}
				break;
			}
		}
		return Restore(cursor, startPosition);
	}

	private static bool IsSchemeChar(char ch)
	{
		return char.IsLetterOrDigit(ch) || ch == '+' || ch == '.' || ch == '-';
	}

	private static StatusKey EmitLink(ParseContext2 context, TextCursor cursor, TextBuffer source, IndexRange openRange, bool isEmail)
	{
		// The '>' was just read, so it sits at position - 1. With "<ab:/x>" starting at 0, the
		// close is at 6 and the content spans 1 to 6, which is "ab:/x".
		IndexRange closeRange = new IndexRange(cursor.GetPosition() - 1, 1);
		IndexRange contentRange = new IndexRange(openRange.GetEnd(), closeRange.GetStart() - openRange.GetEnd());
		StyledTextOperation link;
		if (isEmail)
		{
			link = context.__n39d70d282e2ae6bfd5bfe4bc().fvog(context.__n39d70d282e2ae6bfd5bfe4bc().fvoh(source, openRange), context.__n39d70d282e2ae6bfd5bfe4bc().fvoi(source, contentRange), context.__n39d70d282e2ae6bfd5bfe4bc().fvoh(source, closeRange), true);
		}
		else
		{
			link = context.__n39d70d282e2ae6bfd5bfe4bc().fvog(context.__n39d70d282e2ae6bfd5bfe4bc().fvoh(source, openRange), context.__n39d70d282e2ae6bfd5bfe4bc().fvoi(source, contentRange), context.__n39d70d282e2ae6bfd5bfe4bc().fvoh(source, closeRange));
		}
		context.__n72e6ed4ee229fc2652542484(link);
		return StatusKey.fpur;
	}

	private StatusKey Restore(TextCursor cursor, int position)
	{
		cursor.Seek(position);
		return StatusKey.Empty;
	}
}
