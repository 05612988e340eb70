/*
 * Parses JSON text into script values, then holds two small helpers: a resolver that picks a
 * language code and a set of unit and color converters. The parser works from one token of
 * lookahead: NextToken picks a reader for the next lexeme from its first character, Advance hands
 * back the current lookahead and scans the next one, and ReadValue, ReadArray and ReadObject
 * descend recursively over that stream. The source, position, line and lookahead fields are shared
 * by every method and are reset by Parse, so a parser instance handles one input at a time. When
 * settings enable collection, tokens are also copied into ParseOptions.CollectedTokens. Every
 * error goes through ReportError, which passes the message with a source offset to the evaluation
 * context.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

internal sealed partial class JsonParser
{
	private struct ParserState
	{
		public int Depth;

		public bool IsStrict;

		public HashSet<string> VisitedNames;

		public bool HasPendingKey;

		public bool InArray;

		public bool InObject;

		/// <summary>
		/// MarkStart pushes column, then line, then absolute offset, so Finish pops the offset
		/// first and then line and column in the order SourcePosition.bzwf expects.
		/// </summary>
		public Stack<int> OpenPositions;
	}

	/// <summary>
	/// Span holds a start offset and an exclusive end offset, so "true" read at offset 3 gets {3,
	/// 7}.
	/// </summary>
	private sealed class Token
	{
		public TokenKind Kind;

		public object Value;

		public string Raw;

		public int[] Span;

		public int? Line;

		public int LineStart;
	}

	private sealed class ParseOptions
	{
		/// <summary>
		/// A non-null value turns on line and column recording in MarkStart and Finish, whatever
		/// the number is.
		/// </summary>
		public int? TrackedLimit;

		/// <summary>
		/// Only null versus non-null matters here: non-null makes MarkStart and Finish record
		/// absolute offsets.
		/// </summary>
		public int[] NodeSpanFlags;

		/// <summary>
		/// When this list is non-null, lookahead is filled through NextTrackedToken, which appends
		/// each scanned token.
		/// </summary>
		public List<Token> CollectedTokens;
	}

	private readonly EvaluationContext2 evaluationContext;

	private ParseOptions options;

	private int position;

	private int length;

	private int line;

	private int lineStart;

	private ErrorContext tokenContext;

	/// <summary>
	/// The single token ahead of position; the IsPunctuator checks read it without consuming it.
	/// </summary>
	private Token lookahead;

	private string source;

	private ParserState state;

	public JsonParser(EvaluationContext2 encodingProvider)
	{
		evaluationContext = encodingProvider;
	}

	/// <summary>
	/// Only ASCII '0' to '9' count, so other Unicode digits fall through to ReadPunctuator and are
	/// reported.
	/// </summary>
	private static bool IsDigit(char j)
	{
		if (j < '0')
		{
			return false;
		}

		return j <= '9';
	}

	private static bool IsHexDigit(char j)
	{
		if (j >= '0' && j <= '9')
		{
			return true;
		}

		if (j >= 'a' && j <= 'f')
		{
			return true;
		}

		if (j >= 'A')
		{
			return j <= 'F';
		}

		return false;
	}

	/// <summary>
	/// Only these four characters are skipped, so a form feed or no-break space between tokens is
	/// reported as unexpected.
	/// </summary>
	private static bool IsWhitespace(char j)
	{
		if (j != ' ' && j != '\t' && j != '\n')
		{
			return j == '\r';
		}

		return true;
	}

	private static bool IsLineTerminator(char j)
	{
		if (j != '\n' && j != '\r' && j != '\u2028')
		{
			return j == '\u2029';
		}

		return true;
	}

	/// <summary>
	/// Accumulates up to four hex digits in base 16, e.g. "00e9" gives 0, 0, 14, then 14*16+9 =
	/// 233. On the first non-hex character it reports and returns whatever value it has built so
	/// far.
	/// </summary>
	private char ReadHexEscape()
	{
		int value = 0;
		int count = 0;
		while (count < 4)
		{
			if (position < length && IsHexDigit(source[position]))
			{
				char c = source[position++];
				value = value * 16 + "0123456789abcdef".IndexOf(c.ToString(), StringComparison.OrdinalIgnoreCase);
				count++;
				continue;
			}

			ReportError(position, "Invalid \\uXXXX value in string");
			break;
		}

		return (char)value;
	}

	private void SkipWhitespace()
	{
		while (position < length && IsWhitespace(source[position]))
		{
			position++;
		}
	}

	/// <summary>
	/// Every accepted punctuator is one character long, and its Raw and Value hold the same
	/// one-character string.
	/// </summary>
	private Token ReadPunctuator()
	{
		int start = position;
		char c = ((position < source.Length) ? source[position] : '\0');
		switch (c)
		{
		case '{':
		case '}':
		case '[':
		case ']':
		case '(':
		case ')':
		case ':':
		case ';':
		case ',':
		case '.':
		case '~':
		case '?':
		{
			position++;
			string text = ValueConverter.crgc(c);
			return new Token
			{
				Kind = TokenKind.Punctuator,
				Raw = text,
				Value = text,
				Line = line,
				LineStart = lineStart,
				Span = new int[2] { start, position }
			};
		}
		default:
			ReportError(start, "Unexpected character '{0}' found while parsing", c);
			return null;
		}
	}

	/// <summary>
	/// Builds the number text one character at a time, checking the grammar, then converts it with
	/// the invariant culture so the decimal point is always '.'. For example "-12.5e3" builds that
	/// same text and parses to 12500.
	/// </summary>
	private Token ReadNumber()
	{
		int start = position;
		char c = StringIndex.gshs(source, position);
		string text = string.Empty;
		if (c == '-')
		{
			text += StringIndex.gshs(source, position++);
			c = StringIndex.gshs(source, position);
		}

		// A number that NextToken starts at '.' skips the integer part, so ".5" becomes 0.5;
		// otherwise the first digit is appended unconditionally here.
		if (c != '.')
		{
			text += StringIndex.gshs(source, position++);
			c = StringIndex.gshs(source, position);
			// A leading zero may not be followed by more digits, so "01" is reported at the '1'.
			if ((text == "0" || text == "-0") && c > '\0' && IsDigit(c))
			{
				ReportError(position, "Unexpected character '{0}' found while parsing", c);
			}
			while (IsDigit(StringIndex.gshs(source, position)))
			{
				text += StringIndex.gshs(source, position++);
			}

			c = StringIndex.gshs(source, position);
		}

		if (c == '.')
		{
			text += StringIndex.gshs(source, position++);
			while (IsDigit(StringIndex.gshs(source, position)))
			{
				text += StringIndex.gshs(source, position++);
			}

			c = StringIndex.gshs(source, position);
		}

		if (c == 'e' || c == 'E')
		{
			text += StringIndex.gshs(source, position++);
			c = StringIndex.gshs(source, position);
			if (c == '+' || c == '-')
			{
				text += StringIndex.gshs(source, position++);
			}

			// An exponent marker, with or without a sign, needs at least one digit, so "1e" or
			// "1e+" is reported.
			if (IsDigit(StringIndex.gshs(source, position)))
			{
				while (IsDigit(StringIndex.gshs(source, position)))
				{
					text += StringIndex.gshs(source, position++);
				}
			}
			else
			{
				ReportError(position, "Unexpected character '{0}' found while parsing", StringIndex.gshs(source, position));
			}
		}

		return new Token
		{
			Kind = TokenKind.Number,
			Raw = text,
			Value = double.Parse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent, CultureInfo.InvariantCulture),
			Line = line,
			LineStart = lineStart,
			Span = new int[2] { start, position }
		};
	}

	private Token ReadBoolean()
	{
		int start = position;
		string text = string.Empty;
		bool isTrue = false;
		bool isFalse = false;
		if (Match("true"))
		{
			isTrue = true;
			text = "true";
		}
		else if (Match("false"))
		{
			isFalse = true;
			text = "false";
		}
		if (isTrue || isFalse)
		{
			return new Token
			{
				Kind = TokenKind.Boolean,
				Raw = text,
				Value = isTrue,
				Line = line,
				LineStart = lineStart,
				Span = new int[2] { start, position }
			};
		}

		ReportError(start, "Invalid Boolean token found");
		return null;
	}

	/// <summary>
	/// Needs str.Length characters left before comparing; for source "tru" and "true", 0+4-1 &lt; 3
	/// fails and false is returned without advancing. Position moves only on a full match.
	/// </summary>
	private bool Match(string str)
	{
		int start = position;
		int count = str.Length;
		if (start + count - 1 < source.Length)
		{
			if (SequenceComparer.exev<char>(StringChecks.gnvk(source, start, count), StringChecks.gnvk(str)))
			{
				position += count;
				return true;
			}
		}

		return false;
	}

	private Token ReadNull()
	{
		int start = position;
		if (Match("null"))
		{
			return new Token
			{
				Kind = TokenKind.Null,
				Raw = "null",
				Value = JsonNull.ghpp,
				Line = line,
				LineStart = lineStart,
				Span = new int[2] { start, position }
			};
		}

		ReportError(start, "Invalid Boolean token found");
		return null;
	}

	/// <summary>
	/// Decodes the escapes into the builder, so Raw holds the decoded text and not the source
	/// slice. The opening quote is held in quote and cleared on the closing one; a nonzero value
	/// after the loop means the string was never closed.
	/// </summary>
	private Token ReadString()
	{
		Token token;
		string text;
		using (StringBuilderPool.PooledBuilder pooled = StringBuilderPool.gayh())
		{
			StringBuilder sb = pooled.gayk;
			char quote = source[position];
			int start = position;
			position++;
			while (position < length)
			{
				char c = StringIndex.gshs(source, position++);
				if (c == quote)
				{
					quote = '\0';
					break;
				}

				// The character is reported but still processed, so decoding goes on after the
				// error.
				if (c < ' ')
				{
					ReportError(position - 1, "Control characters are not allowed in string");
				}
				if (c == '\\')
				{
					c = StringIndex.gshs(source, position++);
					switch (c)
					{
					case 'n':
						sb.Append('\n');
						continue;
					case 'r':
						sb.Append('\r');
						continue;
					case 't':
						sb.Append('\t');
						continue;
					case 'u':
						sb.Append(ReadHexEscape());
						continue;
					case 'b':
						sb.Append('\b');
						continue;
					case 'f':
						sb.Append('\f');
						continue;
					case '"':
					case '/':
					case '\\':
						sb.Append(c);
						continue;
					}

					ReportError(position - 1, "Unexpected character '{0}' found while parsing", c);

					continue;
				}

				// A raw line terminator ends the string without a closing quote, so the
				// unterminated-string error below follows.
				if (IsLineTerminator(c))
				{
					break;
				}

				sb.Append(c.ToString());
			}

			if (quote != 0)
			{
				ReportError(position, "Unexpected End of Input found while parsing");
			}

			text = sb.ToString();
			token = new Token
			{
				Kind = TokenKind.String,
				Raw = text,
				Value = text,
				Line = line,
				LineStart = lineStart,
				Span = new int[2] { start, position }
			};
		}

		return token;
	}

	/// <summary>
	/// Chooses a reader from the first non-whitespace character: '-' or '.' starts a number only
	/// when a digit follows and is otherwise a punctuator, 't' or 'f' means a boolean and 'n' means
	/// null. At the end it returns an EndOfInput token with an empty span at length.
	/// </summary>
	private Token NextToken()
	{
		SkipWhitespace();
		if (position >= length)
		{
			return new Token
			{
				Kind = TokenKind.EndOfInput,
				Line = line,
				LineStart = lineStart,
				Span = new int[2] { position, position }
			};
		}
		char c = StringIndex.gshs(source, position);
		if (c == '(' || c == ')' || c == ':')
		{
			return ReadPunctuator();
		}
		if (c == '"')
		{
			return ReadString();
		}
		if (c == '.')
		{
			if (IsDigit(StringIndex.gshs(source, position + 1)))
			{
				return ReadNumber();
			}
			return ReadPunctuator();
		}
		if (c == '-')
		{
			if (IsDigit(StringIndex.gshs(source, position + 1)))
			{
				return ReadNumber();
			}
			return ReadPunctuator();
		}
		if (IsDigit(c))
		{
			return ReadNumber();
		}
		if (c == 't' || c == 'f')
		{
			return ReadBoolean();
		}
		if (c == 'n')
		{
			return ReadNull();
		}
		return ReadPunctuator();
	}

	/// <summary>
	/// Records the line and column before and after the scan into tokenContext. It then stores a
	/// copy whose Raw and Value are the exact source slice, so a collected string keeps its quotes
	/// and escapes.
	/// </summary>
	private Token NextTrackedToken()
	{
		SourcePosition startPosition = SourcePosition.bzwf(line, position - lineStart);
		Token token = NextToken();
		SourcePosition endPosition = SourcePosition.bzwf(line, position - lineStart);
		tokenContext = ErrorContext.ddwv(startPosition, endPosition, source);
		if (token.Kind != TokenKind.EndOfInput)
		{
			int[] span = new int[2] { token.Span[0], token.Span[1] };
			string text = source.Substring(token.Span[0], token.Span[1] - token.Span[0]);
			options.CollectedTokens.Add(new Token
			{
				Kind = token.Kind,
				Raw = text,
				Value = text,
				Span = span
			});
		}
		return token;
	}

	/// <summary>
	/// Position, line and lineStart are set to the end of the returned token both before and after
	/// scanning. The next scan therefore starts there, and afterwards the parser state points just
	/// past the returned token, not past the new lookahead.
	/// </summary>
	private Token Advance()
	{
		Token current = lookahead;
		position = current.Span[1];
		line = ((current.Line.HasValue ? current.Line.Value : 0));
		lineStart = current.LineStart;
		lookahead = ((options.CollectedTokens == null) ? NextToken() : NextTrackedToken());
		position = current.Span[1];
		line = ((current.Line.HasValue ? current.Line.Value : 0));
		lineStart = current.LineStart;
		return current;
	}

	/// <summary>
	/// Fills lookahead and then restores the scan state, so nothing is consumed. Parse uses it to
	/// prime the first token and to check for trailing input.
	/// </summary>
	private void Peek()
	{
		int savedPosition = position;
		int savedLine = line;
		int savedLineStart = lineStart;
		lookahead = ((options.CollectedTokens != null) ? NextTrackedToken() : NextToken());
		position = savedPosition;
		line = savedLine;
		lineStart = savedLineStart;
	}

	private void MarkStart()
	{
		if (options.TrackedLimit.HasValue)
		{
			state.OpenPositions.Push(position - lineStart);
			state.OpenPositions.Push(line);
		}
		if (options.NodeSpanFlags != null)
		{
			state.OpenPositions.Push(position);
		}
	}

	/// <summary>
	/// Pops the entries MarkStart pushed and attaches an offset span and a line/column context to
	/// the node.
	/// </summary>
	private T Finish<T>(T instance) where T : Node3
	{
		if (options.NodeSpanFlags != null)
		{
			instance.gvks = SpanFactory.eeew(state.OpenPositions.Pop(), position);
		}
		if (options.TrackedLimit.HasValue)
		{
			SourcePosition start = SourcePosition.bzwf(state.OpenPositions.Pop(), state.OpenPositions.Pop());
			SourcePosition end = SourcePosition.bzwf(line, position - lineStart);
			instance.gvkt = ErrorContext.ddwv(start, end, source);
			AnnotateNode(instance);
		}
		return instance;
	}

	public Node3 AnnotateNode(Node3 p)
	{
		Node3 result = p;
		return result;
	}

	private void ReportError(Token token, string message, params object[] args)
	{
		ReportError(token.Span[0], message, args);
	}

	/// <summary>
	/// Formats the message and appends the offset, e.g. "Unexpected character 'x' found while
	/// parsing at '5'".
	/// </summary>
	private void ReportError(int index, string message, params object[] args)
	{
		string arg = string.Format(message, args);
		ErrorReporter.bvpg(evaluationContext.fvnw(), $"{arg} at '{index}'");
	}

	/// <summary>
	/// Picks the message from the token kind: end of input, number, string, or the token's raw
	/// text.
	/// </summary>
	private void ReportUnexpected(Token token)
	{
		if (token.Kind == TokenKind.EndOfInput)
		{
			ReportError(token, "Unexpected End of Input found while parsing");
		}
		if (token.Kind == TokenKind.Number)
		{
			ReportError(token, "Invalid number value found while parsing");
		}
		if (token.Kind == TokenKind.String)
		{
			ReportError(token, "Invalid string value found while parsing");
		}
		ReportError(token, "Unexpected character '{0}' found while parsing", token.Raw);
	}

	/// <summary>
	/// The token is consumed even when it does not match, so parsing carries on past the reported
	/// spot.
	/// </summary>
	private void Expect(string s)
	{
		Token token = Advance();
		if (token.Kind != TokenKind.Punctuator || !s.Equals(token.Value))
		{
			ReportUnexpected(token);
		}
	}

	private bool IsPunctuator(string s)
	{
		if (lookahead.Kind == TokenKind.Punctuator)
		{
			return s.Equals(lookahead.Value);
		}
		return false;
	}

	/// <summary>
	/// A comma where a value should be adds a null entry, so "[,1]" gives [null, 1]. A comma just
	/// before ']' is consumed by Expect(",") and the loop then ends, so "[1,]" gives [1].
	/// </summary>
	private ResultValue2 ReadArray()
	{
		List<ScriptValue> list = new List<ScriptValue>();
		Expect("[");
		while (!IsPunctuator("]"))
		{
			if (IsPunctuator(","))
			{
				Advance();
				list.Add(JsonNull.ghpp);
				continue;
			}
			list.Add(ReadValue());
			if (!IsPunctuator("]"))
			{
				Expect(",");
			}
		}
		Expect("]");
		return evaluationContext.fvnw().ezoz().feyr().ggyb(list);
	}

	/// <summary>
	/// Reads key ':' value pairs into a fresh object until '}'. A lookahead that is not a string is
	/// reported and consumed, and the token after it is then used as the key.
	/// </summary>
	public ResultValue2 ReadObject()
	{
		Expect("{");
		ResultValue2 result = evaluationContext.fvnw().ezoz().feyp().avqy(ValueArrayExtensions.EmptyValues);
		while (!IsPunctuator("}"))
		{
			if (lookahead.Kind != TokenKind.String)
			{
				ReportUnexpected(Advance());
			}
			Token keyToken = Advance();
			string key = keyToken.Value.ToString();
			if (HasControlCharacters(key))
			{
				ReportError(keyToken, "Control characters are not allowed in string");
			}
			Expect(":");
			ScriptValue value = ReadValue();
			result.dosa((ScriptValue)key, value, true, true, true);
			if (!IsPunctuator("}"))
			{
				Expect(",");
			}
		}
		Expect("}");
		return result;
	}

	/// <summary>
	/// Tab is let through; any other character at or below U+001F makes the key invalid.
	/// </summary>
	private static bool HasControlCharacters(string k)
	{
		string text = k;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c != '\t' && c <= '\u001f')
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Dispatches on the kind of the lookahead token. MarkStart runs before every value, even
	/// scalars.
	/// </summary>
	private ScriptValue ReadValue()
	{
		TokenKind kind = lookahead.Kind;
		MarkStart();
		switch (kind)
		{
		case TokenKind.Null:
			_ = Advance().Value;
			return JsonNull.ghpp;
		case TokenKind.Boolean:
		{
			object flag = Advance().Value;
			if (!(bool)flag)
			{
				return BooleanValue.dygc;
			}
			return BooleanValue.dygd;
		}
		case TokenKind.String:
		{
			object text = Advance().Value;
			return new StringValue((string)text);
		}
		case TokenKind.Number:
			// The number token's boxed double is unboxed and converted to a script value.
			return (ScriptValue)(double)Advance().Value;
		case TokenKind.Punctuator:
			if (IsPunctuator("["))
			{
				return ReadArray();
			}
			if (IsPunctuator("{"))
			{
				return ReadObject();
			}
			ReportUnexpected(Advance());
			return JsonNull.ghpp;
		default:
			ReportUnexpected(Advance());
			return JsonNull.ghpp;
		}
	}

	public ScriptValue Parse(string inputText)
	{
		return Parse(inputText, null);
	}

	/// <summary>
	/// Resets every field so that nothing from an earlier parse carries over. NodeSpanFlags and
	/// TrackedLimit are both non-null here, so each MarkStart pushes three entries.
	/// </summary>
	public ScriptValue Parse(string inputText, ParseSettings charOffsetTracker)
	{
		source = inputText;
		position = 0;
		line = 1;
		lineStart = 0;
		length = source.Length;
		lookahead = null;
		state = new ParserState
		{
			IsStrict = true,
			VisitedNames = new HashSet<string>(),
			HasPendingKey = false,
			InArray = false,
			InObject = false,
			Depth = -1,
			OpenPositions = new Stack<int>()
		};
		options = new ParseOptions
		{
			NodeSpanFlags = new int[0],
			TrackedLimit = 0
		};
		// Tokens are collected only when settings are given and dqgz returns true.
		if (charOffsetTracker != null && charOffsetTracker.dqgz())
		{
			options.CollectedTokens = new List<Token>();
		}
		try
		{
			MarkStart();
			Peek();
			ScriptValue result = ReadValue();
			// Rescans from the end of the last consumed token; anything other than EndOfInput
			// after the top-level value is reported.
			Peek();
			if (lookahead.Kind != TokenKind.EndOfInput)
			{
				ReportError(lookahead, "Unexpected character '{0}' found while parsing", lookahead.Raw);
			}
			return result;
		}
		finally
		{
			// Runs even on an exception, so the collected-token list and tracking options do not
			// carry over to the next call.
			options = new ParseOptions();
		}
	}
}
internal sealed class PatternValueResolver : NamedStepBase
{
	private string supportedCodes = "";

	public PatternValueResolver(string lanCode, ChangeEvent sourceNames)
	{
		gncy = lanCode;
		gncw = sourceNames;
		gncx = "en-US";
	}

	public override void OnBound(ChangeEvent rv)
	{
	}

	/// <summary>
	/// Starts from the value set as gncx and switches to gncy only when the lookup finds it in
	/// supportedCodes. Wrapping the code in commas matches a whole entry of a comma-delimited list
	/// that has commas at both ends, not part of a longer code.
	/// </summary>
	public override void ResolveValue()
	{
		gncz = gncx;
		if (StringMatcher.clmx(supportedCodes, "," + gncy + ",", true))
		{
			gncz = gncy;
		}
	}
}

internal sealed class UnitConverter
{
	/// <summary>
	/// The cast truncates toward zero, so 1.5 gives "150" and -0.019 gives "-1".
	/// </summary>
	internal static string ToHundredths(float point)
	{
		return ((int)(point * 100f)).ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Converts points to English Metric Units at 12700 per point, truncated, so 2.5 gives "31750".
	/// </summary>
	internal static string ToEmu(float point)
	{
		return ((int)(point * 12700f)).ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Writes lowercase two-digit hex for red, green and blue and drops alpha, so (255, 128, 0)
	/// gives srgbClr val="ff8000".
	/// </summary>
	internal static string ToRgbString(Color color)
	{
		return $"srgbClr val=\"{color.R:x2}{color.G:x2}{color.B:x2}\"";
	}
}
