/*
 * Splits HTML-like markup into node kinds, tag names, attribute pairs, text runs and comments,
 * reading one character at a time from a seekable stream. A forward-only input is first copied
 * into a memory stream so that Rewind can seek back to the start, and CloseIfCopied closes only
 * that copy. Rewind creates the StreamReader that every read method uses. The field current
 * carries position state between calls. ReadNodeType classifies what follows, then ReadElement,
 * ReadText, ReadComment or a Skip method consumes it, each leaving current on the character that
 * decides the next step.
 */
using System.IO;
using System.Text;

using Aspose.Cells;

internal sealed class MarkupTokenizer
{
	internal Stream stream;

	private Encoding encoding;

	internal StreamReader reader;

	/// <summary>
	/// Last character consumed. Methods both read it and set it, so the next call knows where the
	/// previous one stopped: for example '&gt;' after a tag, '=' after an attribute name, or '&lt;'
	/// after a text run.
	/// </summary>
	internal char current;

	private bool ownsStream;

	/// <summary>
	/// Scratch builder shared by ReadText, ReadElement and ReadComment. Each of them clears it
	/// before use, so its contents do not survive the next of these calls.
	/// </summary>
	private StringBuilder buffer = new StringBuilder();

	public MarkupTokenizer(Stream c, Encoding e)
	{
		stream = c;
		// Rewind seeks to position 0, so a forward-only stream is copied into memory and the
		// tokenizer takes ownership of the copy.
		if (!stream.CanSeek)
		{
			MemoryStream memoryStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
			StreamUtilities.CopyStream(stream, memoryStream);
			memoryStream.Flush();
			memoryStream.Seek(0L, SeekOrigin.Begin);
			ownsStream = true;
			stream = memoryStream;
		}
		encoding = e;
	}

	/// <summary>
	/// Reads until the first non-space character and returns it. If the stream runs out first, it
	/// returns the last whitespace character read, or ' ' when nothing was left to read.
	/// </summary>
	public char SkipWhitespace()
	{
		char c = ' ';
		while (!AtEnd())
		{
			c = ReadChar();
			if (!CssValueFormatter.IsCssSpace(c))
			{
				break;
			}
		}
		return c;
	}

	private bool AtEnd()
	{
		return reader.Peek() == -1;
	}

	private char ReadChar()
	{
		// The converted character is also stored in current, so callers that only see the return
		// value still leave the shared state updated.
		current = CssValueFormatter.ToPlainChar(reader.Read());
		return current;
	}

	/// <summary>
	/// Reads an attribute name starting at current and lower-cases ASCII capitals. When '='
	/// follows, it returns the name and leaves current on '='. Names separated only by whitespace
	/// become empty-valued attributes added straight to the node: 'checked disabled=x' adds checked
	/// and returns disabled. It returns null on a leading '/' or on '&gt;', adding any pending name
	/// at '&gt;'.
	/// </summary>
	public string ReadTagName(HtmlNode c)
	{
		StringBuilder stringBuilder = new StringBuilder();
		// A '/' here ends the tag: the node becomes self-closing and input is skipped through '>',
		// leaving current on it.
		if (current == '/')
		{
			c.TagKind = ContentKind2.SelfClosing;
			while (!AtEnd())
			{
				char c2 = ReadChar();
				if (c2 == '>')
				{
					current = c2;
					break;
				}
			}
			return null;
		}
		if (current >= 'A' && current <= 'Z')
		{
			stringBuilder.Append((char)(current | 32));
		}
		else if (!CssValueFormatter.IsCssSpace(current))
		{
			stringBuilder.Append(current);
		}
		// flag marks whitespace after a name, so the next name character first flushes the
		// previous name as an attribute. flag2 marks a just-read ':', so whitespace after a prefix
		// does not split the name.
		bool flag = false;
		bool flag2 = false;
		while (!AtEnd())
		{
			char c3 = ReadChar();
			switch (c3)
			{
			case '\t':
			case '\n':
			case '\r':
			case ' ':
			case '\u0085':
			case '\u00a0':
			case '\u3000':
				if (!flag2)
					flag = true;

				break;
			case '=':
				current = c3;
				return stringBuilder.ToString();
			case '>':
				current = c3;
				c.AddAttribute(stringBuilder.ToString(), string.Empty);
				return null;
			case '/':
				flag2 = false;
				c.TagKind = ContentKind2.SelfClosing;
				break;
			case ':':
				stringBuilder.Append(':');
				if (flag)
					flag = false;

				flag2 = true;
				break;
			default:
				flag2 = false;
				if (flag)
				{
					c.AddAttribute(stringBuilder.ToString(), string.Empty);
					stringBuilder.Remove(0, stringBuilder.Length);
					flag = false;
				}
				if (c3 >= 'A' && c3 <= 'Z')
				{
					stringBuilder.Append((char)(c3 | 32));
				}
				else
				{
					stringBuilder.Append(c3);
				}
				break;
			}
		}
		return stringBuilder.ToString().Trim();
	}

	/// <summary>
	/// Reads the value after '=' in current. A quoted value runs to the matching quote, and the
	/// other quote kind is kept inside it. An unquoted value runs to whitespace or '&gt;'; in it,
	/// '"' is stored as a single quote, and a '/' right before '&gt;' marks the node self-closing
	/// without joining the value. Afterwards current is '&gt;' or the next non-space character,
	/// ready for ReadTagName. If current is not '=', nothing is read and the result is empty.
	/// </summary>
	public string ReadAttributeValue(HtmlNode c)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (current == '=')
		{
			char c2 = ReadChar();
			if (CssValueFormatter.IsCssSpace(c2))
			{
				c2 = SkipWhitespace();
			}
			if (c2 == '\'' || c2 == '"')
			{
				char c3 = c2;
				while (!AtEnd())
				{
					c2 = ReadChar();
					if (c2 == c3)
					{
						break;
					}
					stringBuilder.Append(c2);
				}
			}
			else
			{
				stringBuilder.Append(c2);
				while (!AtEnd())
				{
					c2 = ReadChar();
					switch (c2)
					{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
					case '\u0085':
					case '\u00a0':
					case '\u3000':
						current = SkipWhitespace();
						return stringBuilder.ToString().Trim();
					case '>':
						current = c2;
						return stringBuilder.ToString().Trim();
					case '/':
						if (reader.Peek() == '>')
						{
							c.TagKind = ContentKind2.SelfClosing;
						}
						else
						{
							stringBuilder.Append(c2);
						}
						break;
					case '"':
						stringBuilder.Append('\'');
						break;
					default:
						stringBuilder.Append(c2);
						break;
					}
				}
			}
			current = SkipWhitespace();
		}
		return stringBuilder.ToString().Trim();
	}

	internal void SkipToTagEnd()
	{
		SkipUntil('>');
	}

	/// <summary>
	/// Reads nothing if current already equals c. Otherwise it reads until c is consumed or the
	/// stream ends, so current is c or the last character read.
	/// </summary>
	internal void SkipUntil(char c)
	{
		while (current != c && !AtEnd() && ReadChar() != c)
		{
		}
	}

	/// <summary>
	/// A new reader is created after seeking, so characters buffered by the old reader are dropped.
	/// </summary>
	internal void Rewind()
	{
		stream.Seek(0L, SeekOrigin.Begin);
		reader = new StreamReader(stream, encoding);
	}

	/// <summary>
	/// Only the in-memory copy made by the constructor is closed; a stream passed in by the caller
	/// stays open.
	/// </summary>
	internal void CloseIfCopied()
	{
		if (ownsStream)
		{
			stream.Close();
		}
	}

	internal string ReadToEnd()
	{
		return reader.ReadToEnd();
	}

	/// <summary>
	/// Classifies the next node from current, reading one character first if current is not '&lt;'.
	/// '&lt;&gt;' gives EmptyTag, '&lt;!--' gives Comment, '&lt;![' gives CData, any other '&lt;'
	/// gives Element, and anything else gives Text. For '&lt;div' current ends on 'd', which
	/// ReadElement uses as the name's first character. EndOfStream is returned once nothing is left
	/// to peek.
	/// </summary>
	internal TokenKind3 ReadNodeType()
	{
		char c = ' ';
		if (current != '<')
		{
			current = ReadChar();
		}
		if (AtEnd())
		{
			return TokenKind3.EndOfStream;
		}
		if (current != '<')
		{
			return TokenKind3.Text;
		}
		char c2 = ReadChar();
		if (c2 == '>')
		{
			return TokenKind3.EmptyTag;
		}
		// c is read only when c2 is '!', so the CData test below sees the character after '!';
		// otherwise c keeps its initial space.
		if (c2 == '!' && (c = ReadChar()) == '-' && ReadChar() == '-')
		{
			return TokenKind3.Comment;
		}
		if (c2 == '!' && c == '[')
		{
			return TokenKind3.CData;
		}
		return TokenKind3.Element;
	}

	/// <summary>
	/// Appends characters to c until '&lt;' is followed by the characters of e. Letters are
	/// compared after OR-ing 0x20, so e must be lower case: '&lt;/SCRIPT' matches e = "/script".
	/// When g is true, the '&lt;' and the matched characters are removed again, leaving only the
	/// content before the end tag. The closing '&gt;' is not read.
	/// </summary>
	internal void ReadUntilEndTag(StringBuilder c, char[] e, bool g)
	{
		while (reader.Peek() != -1)
		{
			current = ReadChar();
			c.Append(current);
			if (current != '<')
			{
				continue;
			}
			bool flag = true;
			for (int i = 0; i < e.Length; i++)
			{
				current = ReadChar();
				c.Append(current);
				if (char.IsLetter(current))
				{
					if ((current | 0x20) != e[i])
					{
						flag = false;
						break;
					}
				}
				else if (current != e[i])
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				if (g)
				{
					c.Remove(c.Length - e.Length - 1, e.Length + 1);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Uses the same matching as ReadUntilEndTag but keeps nothing; current ends on the last
	/// matched character.
	/// </summary>
	internal void SkipToEndTag(char[] c)
	{
		while (reader.Peek() != -1)
		{
			current = ReadChar();
			if (current != '<')
			{
				continue;
			}
			bool flag = true;
			for (int i = 0; i < c.Length; i++)
			{
				current = ReadChar();
				if (char.IsLetter(current))
				{
					if ((current | 0x20) != c[i])
					{
						flag = false;
						break;
					}
				}
				else if (current != c[i])
				{
					flag = false;
					break;
				}
			}
			if (flag)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Returns the text from current up to, but not including, a '&lt;' that starts a tag, and
	/// leaves current on that '&lt;'. It returns null when the run would begin with a line break or
	/// '&lt;'. When c is true and the first character is U+00A0, that character is replaced by a
	/// string-table entry; later U+00A0 characters are kept as they are.
	/// </summary>
	internal string ReadText(bool c)
	{
		if (current == '\r' || current == '\n' || current == '<')
		{
			if (buffer.Length > 0)
				buffer.Remove(0, buffer.Length);

			return null;
		}
		if (buffer.Length > 0)
		{
			buffer.Remove(0, buffer.Length);
		}
		if (c && current == 160)
		{
			buffer.Append(StringTable.GetString(-301351517));
		}
		else
		{
			buffer.Append(current);
		}
		while (!AtEnd())
		{
			char c2 = ReadChar();
			if (c2 == '<' && IsTagStart())
			{
				current = c2;
				break;
			}
			buffer.Append(c2);
		}
		return buffer.ToString();
	}

	/// <summary>
	/// first is the character after '&lt;': '/' makes an end tag, anything else a start tag. The
	/// name is lower-cased and ends at whitespace, with current left on it, or at '&gt;', with
	/// current set to '&gt;'. A '/' inside, as in '&lt;br/&gt;', makes the node self-closing and is
	/// not added to the name.
	/// </summary>
	private void ReadElementName(HtmlNode node, char first, StringBuilder name)
	{
		node.TagKind = (first == '/') ? ContentKind2.EndTag : ContentKind2.StartTag;
		if (first >= 'A' && first <= 'Z')
		{
			name.Append((char)(first | 0x20));
		}
		else if (!CssValueFormatter.IsCssSpace(first) && first != '/')
		{
			name.Append(first);
		}
		while (!AtEnd())
		{
			char c = ReadChar();
			switch (c)
			{
			case '>':
				current = c;
				return;
			case '\t':
			case '\n':
			case '\r':
			case ' ':
			case '\u0085':
			case '\u00a0':
			case '\u3000':
				return;
			case '/':
				node.TagKind = ContentKind2.SelfClosing;
				break;
			default:
				if (c >= 'A' && c <= 'Z')
				{
					name.Append((char)(c | 0x20));
				}
				else
				{
					name.Append(c);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Reads an element after ReadNodeType returned Element. When e is true and c is a start tag
	/// for which IsCached is true, a new node from HtmlNode.Create receives the attributes.
	/// Otherwise c itself is reused with its attributes cleared. Attributes are parsed only for
	/// start tags whose Kind has HasAttributes, or also HasOptionalAttributes when e is true; any
	/// other tag is skipped to '&gt;'.
	/// </summary>
	internal HtmlNode ReadElement(HtmlNode c, bool e)
	{
		char ch = current;
		if (buffer.Length > 0)
		{
			buffer.Remove(0, buffer.Length);
		}
		ReadElementName(c, ch, buffer);
		HtmlNode node = c;
		node.SetName(buffer.ToString());
		if (e && c.TagKind == ContentKind2.StartTag && c.IsCached())
		{
			node = HtmlNode.Create(c.TagKind, c.Kind, c.TagName);
		}
		else
		{
			node.ClearAttributes();
		}
		if (current != '>')
		{
			current = SkipWhitespace();
		}
		bool flag = false;
		if (node.TagKind == ContentKind2.StartTag)
		{
			if (e)
			{
				if ((c.Kind & ElementKind.HasOptionalAttributes) != 0 || (c.Kind & ElementKind.HasAttributes) != 0)
				{
					flag = true;
				}
			}
			else if ((c.Kind & ElementKind.HasAttributes) != 0)
			{
				flag = true;
			}
		}
		if (flag)
		{
			// Each pass reads one name and, unless the tag ends, its value. ReadAttributeValue
			// leaves current on '>' or on the next name's first character, which is where
			// ReadTagName starts.
			while (current != '>' && !AtEnd())
			{
				string text = ReadTagName(node);
				if (current == '>')
				{
					break;
				}
				string text2 = ReadAttributeValue(node);
				node.AddAttribute(text, text2);
			}
		}
		else
		{
			SkipUntil('>');
		}
		return node;
	}

	/// <summary>
	/// Runs after '&lt;!--' has been consumed. It collects characters until two or more dashes are
	/// followed by '&gt;', then drops the last three characters, so ' a --&gt;' yields ' a ' and
	/// 'x---&gt;' yields 'x-'. A single '-' before '&gt;' does not end the comment. At end of
	/// stream, the text read so far is returned.
	/// </summary>
	internal string ReadComment()
	{
		if (buffer.Length > 0)
		{
			buffer.Remove(0, buffer.Length);
		}
		while (!AtEnd())
		{
			char c = ReadChar();
			buffer.Append(c);
			if (c != '-')
			{
				continue;
			}
			int num = 1;
			while (!AtEnd())
			{
				c = ReadChar();
				buffer.Append(c);
				if (c != '-')
				{
					break;
				}
				num++;
			}
			if (num > 1 && c == '>')
			{
				buffer.Remove(buffer.Length - 3, 3);
				break;
			}
		}
		return buffer.ToString();
	}

	/// <summary>
	/// Uses the end rule of ReadComment without keeping the text.
	/// </summary>
	internal void SkipComment()
	{
		while (!AtEnd())
		{
			char c = ReadChar();
			if (c == '-')
			{
				int num = 1;
				while (!AtEnd())
				{
					c = ReadChar();
					if (c != '-')
					{
						break;
					}
					num++;
				}
				if (num > 1 && c == '>')
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Stops after ']&gt;' or ']]&gt;', leaving current on the '&gt;'.
	/// </summary>
	internal void SkipCdata()
	{
		while (!AtEnd())
		{
			if (ReadChar() == ']')
			{
				char c = ReadChar();
				if (c == '>' || (c == ']' && ReadChar() == '>'))
				{
					break;
				}
			}
		}
	}

	/// <summary>
	/// Peeks without consuming. A letter, '/' or '!' after '&lt;' means a tag starts, so text such
	/// as 'a &lt; b' stays in one text run.
	/// </summary>
	private bool IsTagStart()
	{
		int num = reader.Peek();
		if (num == -1)
		{
			return false;
		}
		char c = (char)num;
		if (!char.IsLetter(c) && c != '/')
		{
			return c == '!';
		}
		return true;
	}
}
