/*
 * Consumes CSS tokens from a StringScanner: names and functions, url bodies, whitespace runs,
 * quoted strings, HashTokenNode names, delimiters, numbers with or without a unit, and unicode
 * ranges. Each method leaves the scanner just past what it consumed and returns a token with a
 * TextSpan over the source. Text is gathered in builders taken from StringBuilderPool, and the
 * string that Release returns becomes the token value. ParseTerm hands url( to ParseUrl, which
 * relies on ParseName, ParseQuotedString and three helpers to finish a good or bad url.
 */
using System;
using System.Globalization;
using System.Text;
using GalnoRas.Editor.HtmlCss.Serialization;

internal static class ValueParser
{
	internal static NamedDeclarationBase ParseTerm(StringScanner scanner)
	{
		int position = scanner.PreviousIndex();
		string functionName = CssLexer.ReadIdentifier(scanner);

		// Case is ignored, so "URL(" is treated as url, and the '(' is consumed before the body is
		// read. Any other name followed by '(' becomes a function token, such as "rgb(", while a
		// name without it, such as "auto", becomes an identifier.
		if (functionName.Equals("url", StringComparison.OrdinalIgnoreCase) && scanner.Peek() == '(')
		{
			scanner.Skip(1);
			return ParseUrl(scanner);
		}
		else if (scanner.Peek() == '(')
		{
			scanner.Skip(1);
			return new TokenFunction(TextSpan.FromBounds(scanner.Source(), position + 1, scanner.PreviousIndex()), functionName);
		}

		return new IdentifierValue(TextSpan.FromBounds(scanner.Source(), position + 1, scanner.PreviousIndex()), functionName);
	}

	internal static UrlTokenNode ParseUrl(StringScanner scanner)
	{
		int position = scanner.PreviousIndex();
		ParseName(scanner, false);
		StringBuilder builder = StringBuilderPool.Acquire();
		if (scanner.AtEnd())
		{
			return new UrlTokenNode(TextSpan.FromStart(scanner.Source(), position + 1), false, StringBuilderPool.Release(builder));
		}

		// A quoted body is read whole by ParseQuotedString, and after it only whitespace and ')'
		// may follow, as checked by CloseUrl.
		if (CharClassifier.IsQuote(scanner.PeekAt(1)))
		{
			QuotedStringToken quoted = ParseQuotedString(scanner);
			if (((NamedDeclarationBase)quoted).GetParent() == CssTokenKind.BadStringToken)
			{
				return CreateBadUrl(scanner, position, builder);
			}
			builder.Append(quoted.GetName());
			return CloseUrl(scanner, position, builder);
		}

		// Reads unquoted bodies one character at a time. ')' or the end value char.MaxValue
		// finishes the url, and whitespace must be followed by ')' or the end. A quote, '(', a
		// control character, or a backslash that starts no valid escape makes the url bad. For
		// example, "a b)" is bad, while "a.png )" gives a.png.
		while (true)
		{
			char current = scanner.Read();
			if (current == char.MaxValue || current == ')')
			{
				return CreateUrl(scanner, position, false, builder);
			}

			if (CharClassifier.IsWhitespace(current))
			{
				return CloseUrl(scanner, position, builder);
			}

			if (CharClassifier.IsQuote(current) || current == '(' || CharClassifier.IsControl(current))
			{
				return CreateBadUrl(scanner, position, builder);
			}

			if (current == '\\')
			{
				if (CssCharacters.IsValidEscape(current, scanner.Peek()))
				{
					builder.Append(CssLexer.ReadEscape(scanner));
					continue;
				}
				return CreateBadUrl(scanner, position, builder);
			}

			builder.Append(current);
		}
	}

	private static UrlTokenNode CloseUrl(StringScanner scanner, int position, StringBuilder builder)
	{
		ParseName(scanner, false);
		if (scanner.AtEnd() || scanner.Peek() == ')')
		{
			scanner.Skip(1);
			return CreateUrl(scanner, position, false, builder);
		}
		return CreateBadUrl(scanner, position, builder);
	}

	private static UrlTokenNode CreateBadUrl(StringScanner scanner, int position, StringBuilder builder)
	{
		// Consumes up to the closing parenthesis so scanning resumes after the bad url. The text
		// read so far is still kept as the value.
		CssLexer.SkipToCloseParen(scanner);
		return CreateUrl(scanner, position, true, builder);
	}

	private static UrlTokenNode CreateUrl(StringScanner scanner, int position, bool isBad, StringBuilder builder)
	{
		return new UrlTokenNode(TextSpan.FromBounds(scanner.Source(), position + 1, scanner.PreviousIndex()), isBad, StringBuilderPool.Release(builder));
	}

	internal static WhitespaceNode ParseName(StringScanner scanner, bool required)
	{
		char current = scanner.Peek();
		if (!CharClassifier.IsWhitespace(current))
		{
			if (required)
			{
				throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected whitespace but found '{0}'.", current), "scanner");
			}
			return null;
		}

		// The first whitespace is consumed here and counted by the loop's first pass. The loop
		// stops on the first non-whitespace or end character, and Rewind(1) puts that character
		// back. For example, two spaces before 'x' give a span of length 2, with 'x' next.
		scanner.Skip(1);
		int position = scanner.PreviousIndex();
		int length = 0;
		char next;
		do
		{
			length++;
			next = scanner.Read();
		} while (next < char.MaxValue && CharClassifier.IsWhitespace(next));
		scanner.Rewind(1);
		return new WhitespaceNode(TextSpan.FromLength(scanner.Source(), position, length));
	}

	internal static QuotedStringToken ParseQuotedString(StringScanner scanner)
	{
		char quote = scanner.Read();
		// QuoteType values are quote character codes, so any other first character fails IsDefined
		// and throws.
		QuoteType quoteType = (QuoteType)quote;
		if (!Enum.IsDefined(typeof(QuoteType), quoteType))
		{
			throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unexpected quote character '{0}'.", quote), "scanner");
		}

		int position = scanner.PreviousIndex();
		StringBuilder builder = StringBuilderPool.Acquire();
		char current;
		do
		{
			current = scanner.Read();
			// A newline or form feed inside the string is stored as a space instead of ending the
			// string.
			if (CharClassifier.IsNewlineOrFormFeed(current))
			{
				builder.Append(' ');
			}
			else if (current == '\\')
			{
				// A backslash at the end of input adds nothing.
				char next = scanner.Peek();
				if (next != char.MaxValue)
				{
					if (CssCharacters.IsValidEscape(current, next))
					{
						builder.Append(CssLexer.ReadEscape(scanner));
					}
					else if (CharClassifier.IsNewlineOrFormFeed(next))
					{
						// A backslash followed by a newline or form feed drops both characters.
						scanner.Read();
					}
				}
			}
			else
			{
				// Only the opening quote character closes the string, so the other quote kind is
				// kept as text: 'a"b' gives a"b.
				if (current == quote)
				{
					break;
				}
				builder.Append(current);
			}
		} while (current < char.MaxValue && !scanner.AtEnd());

		return new QuotedStringToken(TextSpan.FromBounds(scanner.Source(), position, scanner.PreviousIndex()), false, StringBuilderPool.Release(builder), quoteType);
	}

	internal static HashTokenNode ParseIdentifierToken(StringScanner scanner)
	{
		int position = scanner.PreviousIndex();
		// The identifier test looks at the next three characters before ReadIdentifier moves the
		// scanner. Unlike ParseTerm, the span starts at position itself.
		bool isIdentifier = CssCharacters.IsEscapeOrIdentStart(scanner.PeekAt(1), scanner.PeekAt(2), scanner.PeekAt(3));
		string name = CssLexer.ReadIdentifier(scanner);
		return new HashTokenNode(TextSpan.FromBounds(scanner.Source(), position, scanner.PreviousIndex()), name, isIdentifier);
	}

	internal static DelimiterToken ParseDelimiter(StringScanner scanner)
	{
		return new DelimiterToken(TextSpan.FromLength(scanner.Source(), scanner.PreviousIndex(), 1));
	}

	internal static CssValue ParseNumericTerm(StringScanner scanner)
	{
		if (!CssCharacters.IsNumericStart(scanner.PeekAt(1), scanner.PeekAt(2), scanner.PeekAt(3)))
		{
			throw new ArgumentException("The scanner is not positioned at a number.", "scanner");
		}

		NumericValue number = CssLexer.ReadNumeric(scanner);
		CssValue result;
		// After the number, an identifier start makes a dimension, '%' makes a percentage, and
		// anything else leaves a plain number, as in "12px", "50%" and "3".
		if (CssCharacters.IsEscapeOrIdentStart(scanner.PeekAt(1), scanner.PeekAt(2), scanner.PeekAt(3)))
		{
			string unit = CssLexer.ReadIdentifier(scanner);
			TextSpan span = TextSpan.FromBounds(scanner.Source(), number.GetUnit().Start(), scanner.PreviousIndex());
			result = new DimensionToken(number, unit, span);
		}
		else if (scanner.PeekAt(1) == '%')
		{
			scanner.Skip(1);
			TextSpan span = TextSpan.FromBounds(scanner.Source(), number.GetUnit().Start(), scanner.PreviousIndex());
			result = new PercentageToken(number, span);
		}
		else
		{
			result = new NumericToken(number);
		}
		return result;
	}

	internal static UnicodeRange ParseUnicodeRange(StringScanner scanner)
	{
		if (scanner.PeekAt(1) != '?' && !CharClassifier.IsHexDigit(scanner.PeekAt(1)))
		{
			throw new ArgumentException("The scanner is not positioned at a unicode range.", "scanner");
		}

		int position = scanner.PreviousIndex();
		StringBuilder builder = StringBuilderPool.Acquire();
		int digitCount = 0;
		int wildcardCount = 0;
		for (; digitCount < 6; digitCount++)
		{
			char digit = scanner.Peek();
			if (!CharClassifier.IsHexDigit(digit))
			{
				break;
			}
			builder.Append(digit);
			scanner.Skip(1);
		}

		while (wildcardCount < 6 - digitCount)
		{
			char wildcard = scanner.Peek();
			if (wildcard != '?')
			{
				break;
			}
			builder.Append(wildcard);
			scanner.Skip(1);
			wildcardCount++;
		}

		int first;
		int last;
		if (wildcardCount > 0)
		{
			// Each '?' stands for any digit, so the range runs from the text with '?' as 0 to the
			// text with '?' as F. For example, "4??" gives 0x400 to 0x4FF.
			string low = builder.ToString().Replace('?', '0');
			string high = builder.ToString().Replace('?', 'F');
			StringBuilderPool.Release(builder);
			first = ParseHex(low);
			last = ParseHex(high);
		}
		else
		{
			first = ParseHex(StringBuilderPool.Release(builder));
			// Without wildcards, a '-' followed by a hex digit starts an end value of up to six
			// digits, so "0-7F" gives 0 to 0x7F. Otherwise the range is the single code point.
			if (scanner.PeekAt(1) == '-' && CharClassifier.IsHexDigit(scanner.PeekAt(2)))
			{
				scanner.Skip(1);
				StringBuilder endBuilder = StringBuilderPool.Acquire();
				for (int index = 0; index < 6; index++)
				{
					char digit = scanner.Peek();
					if (!CharClassifier.IsHexDigit(digit))
					{
						break;
					}
					endBuilder.Append(digit);
					scanner.Skip(1);
				}
				last = ParseHex(StringBuilderPool.Release(endBuilder));
			}
			else
			{
				last = first;
			}
		}

		return new UnicodeRange(first, last, TextSpan.FromBounds(scanner.Source(), position + 1, scanner.PreviousIndex()));
	}

	private static int ParseHex(string value)
	{
		// At most six hex digits reach this call, so the value is at most 0xFFFFFF and fits an
		// int. The checks before each read make sure no builder passed here is empty.
		return int.Parse(value, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
	}
}
