/*
 * Lenient JSON parser that turns text into a DataNode tree. The input is held as one char array
 * with a shared cursor; every reader method pre-increments the cursor before looking at a
 * character, so it starts just after where the previous call stopped and leaves the cursor on the
 * last character it consumed. ReadValue dispatches to ReadObject, ReadArray or ReadQuotedString,
 * and bare literals go to ParseLiteral. Object keys are interned through the string pool; depth
 * counts objects entered and hasKeyValue turns true once any key is stored.
 */
using Aspose.Cells;
using System;
using System.IO;
using System.Text;

internal sealed class JsonReader
{
	private ChartFormat format;

	private char[] chars;

	/// <summary>
	/// Starts at -1 so the first pre-increment reads index 0.
	/// </summary>
	private int position = -1;

	internal int depth;

	internal bool hasKeyValue;

	internal StringPool strings;

	internal JsonReader(string text, ChartFormat format)
	{
		chars = text.ToCharArray();
		this.format = format;
		strings = new StringPool();
	}

	/// <summary>
	/// On seekable streams the first two bytes are peeked and the stream rewound; FF FE or FE FF
	/// selects Encoding.Unicode, otherwise the StreamReader default applies.
	/// </summary>
	internal JsonReader(Stream stream, ChartFormat format)
	{
		strings = new StringPool();
		StreamReader streamReader = null;
		if (stream.CanSeek)
		{
			byte[] buffer = new byte[2];
			stream.Read(buffer, 0, 2);
			stream.Seek(0L, SeekOrigin.Begin);
			if ((buffer[0] == byte.MaxValue && buffer[1] == 254) || (buffer[0] == 254 && buffer[1] == 255))
			{
				streamReader = new StreamReader(stream, Encoding.Unicode);
			}
		}
		if (streamReader == null)
		{
			streamReader = new StreamReader(stream);
		}
		string text = streamReader.ReadToEnd();
		chars = text.ToCharArray();
		text = null;
		this.format = format;
	}

	internal void Release()
	{
		format = null;
		chars = null;
		strings = null;
	}

	/// <summary>
	/// Entered with the cursor on the opening quote; stops on the matching closing quote, or at end
	/// of input if unterminated. An unrecognised escape keeps its backslash, so a backslash
	/// followed by x yields both characters.
	/// </summary>
	private string ReadQuotedString(char quote)
	{
		StringBuilder stringBuilder = new StringBuilder();
		while (++position < chars.Length)
		{
			if (chars[position] == quote)
			{
				break;
			}
			if (chars[position] == '\\')
			{
				if (++position < chars.Length)
				{
					switch (chars[position])
					{
					case 'b':
						stringBuilder.Append('\b');
						break;
					case 'n':
						stringBuilder.Append('\n');
						break;
					case 'r':
						stringBuilder.Append('\r');
						break;
					case 't':
						stringBuilder.Append('\t');
						break;
					case '"':
					case '/':
					case '\\':
						stringBuilder.Append(chars[position]);
						break;
					case 'u':
						{
							position++;
							int code = 0;
							for (int i = 0; i < 4 && position + i < chars.Length; i++)
							{
								code = (code << 4) + HtmlEntityCodec.HexDigitValue(chars[position + i]);
							}
							stringBuilder.Append((char)code);
							position += 3;
							break;
						}
					default:
						stringBuilder.Append('\\');
						stringBuilder.Append(chars[position]);
						break;
					}
				}
				else
				{
					stringBuilder.Append('\\');
				}
			}
			else
			{
				stringBuilder.Append(chars[position]);
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Whitespace and colons before a value are skipped. A bare literal ends at whitespace, a
	/// delimiter or end of input; null comes back only when input runs out with nothing read.
	/// </summary>
	internal DataNode ReadValue()
	{
		StringBuilder stringBuilder = new StringBuilder();
		while (++position < chars.Length)
		{
			switch (chars[position])
			{
			case '{':
				return ReadObject();
			case '[':
				return ReadArray();
			case '"':
			case '\'':
				return new TextOperand(ReadQuotedString(chars[position]));
			case ',':
			case ']':
			case '}':
				// Steps back so the caller sees the delimiter itself; an empty value here, as in
				// {"a":}, becomes NullValue.
				position--;
				if (stringBuilder.Length == 0)
				{
					return NullValue.Instance;
				}
				return ParseLiteral(stringBuilder.ToString());
			case '\t':
			case '\n':
			case '\r':
			case ' ':
				if (stringBuilder.Length != 0)
				{
					return ParseLiteral(stringBuilder.ToString());
				}
				break;
			case ':':
				break;
			default:
				stringBuilder.Append(chars[position]);
				break;
			}
		}
		if (stringBuilder.Length != 0)
		{
			return ParseLiteral(stringBuilder.ToString());
		}
		return null;
	}

	/// <summary>
	/// Keywords are compared on the lowercased text: one gives true, one false, one NullValue.
	/// Other text goes to TryFindStyle with the chart format; booleans, dates and numbers become
	/// typed nodes, and anything else, including unrecognised text, stays a TextOperand with its
	/// original casing.
	/// </summary>
	private DataNode ParseLiteral(string text)
	{
		string lowerText = text.ToLower();
		if (!(lowerText == StringTable.xjd(-301353507)))
		{
			if (lowerText == StringTable.xjd(-301353503))
			{
				return new BoolVariant(false);
			}
			if (lowerText == StringTable.xjd(-301362347))
			{
				return NullValue.Instance;
			}
		}
		else
		{
			return new BoolVariant(true);
		}
		CellItem value = CellFormatHelper2.TryFindStyle(text, format);
		if (value != null)
		{
			switch (value.ppg())
			{
			case CellValueType.IsUnknown:
			case CellValueType.IsNull:
			case CellValueType.IsString:
			case CellValueType.IsError:
				break;
			case CellValueType.IsBool:
				if (!(bool)value.agkd())
				{
					return new BoolVariant(false);
				}
				return new BoolVariant(true);
			case CellValueType.IsDateTime:
				return new JsonDateTime((DateTime)value.agkd())
				{
					arlc = value.agkf()
				};
			case CellValueType.IsNumeric:
				return new NumberConstant((double)value.agkd())
				{
					Label = value.agkf()
				};
			}
		}
		return new TextOperand(text);
	}

	/// <summary>
	/// Entered on '{'; returns at '}' or end of input. Whitespace is dropped, so a bare key written
	/// as my key becomes mykey. Each ':' reads one value under the interned key and clears the key
	/// state, and a repeated key goes through SetValue again.
	/// </summary>
	private NamedValueList ReadObject()
	{
		depth++;
		StringBuilder stringBuilder = new StringBuilder();
		string key = null;
		NamedValueList namedValues = new NamedValueList();
		while (++position < chars.Length)
		{
			switch (chars[position])
			{
			case '}':
				return namedValues;
			case '"':
			case '\'':
				key = ReadQuotedString(chars[position]);
				break;
			case ':':
				if (key == null)
				{
					key = stringBuilder.ToString();
				}
				hasKeyValue = true;
				namedValues.SetValue(strings.Intern(key), ReadValue());
				key = null;
				stringBuilder.Remove(0, stringBuilder.Length);
				break;
			case ',':
				stringBuilder.Remove(0, stringBuilder.Length);
				key = null;
				break;
			case '[':
				// A '[' with no pending key text is stored under a generated key: a fixed prefix
				// plus NumberFormatter.aped of the entry count plus one. With pending text the
				// bracket just becomes part of the key.
				if (stringBuilder.Length == 0)
				{
					key = StringTable.xjd(-301338739) + NumberFormatter.aped(namedValues.Count() + 1);
					namedValues.SetValue(strings.Intern(key), ReadArray());
				}
				else
				{
					stringBuilder.Append(chars[position]);
				}
				break;
			case '\t':
			case '\n':
			case '\r':
			case ' ':
				break;
			default:
				stringBuilder.Append(chars[position]);
				break;
			}
		}
		return namedValues;
	}

	/// <summary>
	/// Entered on '['. On any character other than whitespace or a comma the cursor backs up one,
	/// so ReadValue's pre-increment starts on it; null results at end of input are not added.
	/// </summary>
	private ArrayNode ReadArray()
	{
		ArrayNode arrayNode = new ArrayNode();
		while (++position < chars.Length)
		{
			switch (chars[position])
			{
			case ']':
				return arrayNode;
			case '\t':
			case '\n':
			case '\r':
			case ' ':
			case ',':
				break;
			default:
			{
				position--;
				int start = position;
				DataNode item = ReadValue();
				if (item != null)
				{
					// A kind-0 item with the cursor unmoved means ReadValue backed up on a
					// delimiter such as a stray '}'; stepping over it stops the loop from reading
					// that character forever.
					if ((int)item.GetKind() == 0 && start == position)
					{
						position++;
					}
					arrayNode.AddItem(item);
				}
				break;
			}
			}
		}
		return arrayNode;
	}
}
