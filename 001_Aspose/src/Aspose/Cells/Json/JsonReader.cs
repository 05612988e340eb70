/*
 * Parses JSON-like text into the JsonValue model with one cursor, charPos, over the whole text in
 * chs. ReadJsonValue moves one char ahead and hands off to ReadString, ReadArray or ReadObject,
 * which call it back for nested values. Bare tokens go to ToJsonValue. Every reader leaves charPos
 * on the last char it used, and the caller's loop steps past it. Parsing is lenient: single
 * quotes, unquoted names and missing values are accepted.
 */
using Aspose.Cells.Format;
using System;
using System.Text;

namespace Aspose.Cells.Json
{
	internal class JsonReader
	{
		private char[] chs;
		
		/// <summary>
		/// Starts at -1 because every reader increments first, so the first read sees index 0.
		/// </summary>
		private int charPos = -1;
		
		internal int ObjectCount = 0;
		
		internal bool HasObjectAttrName = false;
		
		private FormatRelInfo _relInfo;
		
		internal JsonNameTable JsonNameTable;

		/// <summary>
		/// Releases the text, name table and format info; the reader cannot parse afterwards.
		/// </summary>
		internal void Clear()
		{
			this._relInfo = null;
			this.chs = null;
			this.JsonNameTable = null;
		}

		internal JsonReader(string str, FormatRelInfo relInfo)
		{
			this.chs = str.ToCharArray();
			this._relInfo = relInfo;
			this.JsonNameTable = new JsonNameTable();
		}

		/// <summary>
		/// On seekable streams, the first two bytes are checked for an FF FE or FE FF byte order
		/// mark to choose Encoding.Unicode. Otherwise StreamReader's default encoding detection
		/// applies.
		/// </summary>
		internal JsonReader(System.IO.Stream originalStream, FormatRelInfo relInfo)
		{
			this.JsonNameTable = new JsonNameTable();
			System.IO.StreamReader sr = null;
			if (originalStream.CanSeek)
			{
				byte[] tmp = new byte[2];
				originalStream.Read(tmp, 0, 2);
				originalStream.Seek(0L, System.IO.SeekOrigin.Begin);
				if ((tmp[0] == 255 && tmp[1] == 254) || (tmp[0] == 254 && tmp[1] == 255))
				{
					sr = new System.IO.StreamReader(originalStream, Encoding.Unicode);
				}
			}
			if (sr == null)
			{
				sr = new System.IO.StreamReader(originalStream);
			}
			string str = sr.ReadToEnd();
			this.chs = str.ToCharArray();
			str = null;
			this._relInfo = relInfo;
		}

		/// <summary>
		/// Expects charPos on the opening quote ch and leaves it on the closing quote, or past the
		/// end if unterminated. Unknown escapes keep their backslash, e.g. \x stays \x.
		/// </summary>
		private string ReadString(char ch)
		{
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			this.charPos++;
			while (this.charPos < this.chs.Length)
			{
				if (this.chs[this.charPos] == ch)
				{
					break;
				}
				if (this.chs[this.charPos] == '\\')
				{
					int num = this.charPos;
					this.charPos = num + 1;
					if (this.charPos < this.chs.Length)
					{
						switch (this.chs[this.charPos])
						{
							case '/':
							case '\\':
							case '"':
								stringBuilder.Append(this.chs[this.charPos]);
								break;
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
							case 'u':
								{
									this.charPos++;
									int num2 = 0;
									for (int i = 0; i < 4 && (this.charPos + i) < this.chs.Length; i++)
									{
										num2 = (num2 << 4) + Aspose.Cells.Xml.XmlConvert.ToHex(this.chs[this.charPos + i]);
									}

									stringBuilder.Append((char)num2);
									this.charPos += 3;
									break;
								}

							default:
								stringBuilder.Append('\\');
								stringBuilder.Append(this.chs[this.charPos]);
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
					stringBuilder.Append(this.chs[this.charPos]);
				}
				int num3 = this.charPos;
				this.charPos = num3 + 1;
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Whitespace ends a bare token. ',', ']' and '}' end it too, with charPos stepped back so
		/// the caller sees the delimiter, and with no token they yield JsonNull.N, so [1,,2] reads
		/// 1, null, 2. Returns null only when the text ends with nothing read.
		/// </summary>
		internal JsonValue ReadJsonValue()
		{
			StringBuilder sb = new StringBuilder();
			JsonValue result;
			this.charPos++;
			while (this.charPos < this.chs.Length)
			{
				switch (this.chs[this.charPos])
				{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
						if (sb.Length != 0)
						{
							result = this.ToJsonValue(sb.ToString());
							return result;
						}
						break;

					case ',':
					case ']':
					case '}':
						this.charPos--;
						if (sb.Length != 0)
						{
							result = this.ToJsonValue(sb.ToString());
							return result;
						}
						result = JsonNull.N;
						return result;

					case ':':
						break;

					case '"':
					case '\'':
						{
							string v = this.ReadString(this.chs[this.charPos]);
							result = new JsonString(v);
							return result;
						}

					case '[':
						result = this.ReadArray();
						return result;

					case '{':
						result = this.ReadObject();
						return result;

					default:
						sb.Append(this.chs[this.charPos]);
						break;
				}
				int num = this.charPos;
				this.charPos = num + 1;
			}
			if (sb.Length != 0)
			{
				result = this.ToJsonValue(sb.ToString());
				return result;
			}
			result = null;
			return result;
		}

		/// <summary>
		/// true, false and null match in any case. Other tokens are typed by
		/// FormattingHelper.Parse, which keeps the format on numbers and dates, and anything it
		/// cannot type stays a string, e.g. unquoted abc.
		/// </summary>
		private JsonValue ToJsonValue(string str)
		{
			string lowerCase = str.ToLower();
			switch (lowerCase)
			{
				case "true":
					return new JsonBoolean(true);

				case "false":
					return new JsonBoolean(false);

				case "null":
					return JsonNull.N;
			}
			ParsedInfo parsedInfo = FormattingHelper.Parse(str, this._relInfo);
			if (parsedInfo != null)
			{
				switch (parsedInfo.ValueType)
				{
					case CellValueType.IsNumeric:
						{
							JsonNumber jsonNumber = new JsonNumber((double)parsedInfo.Value);
							jsonNumber._Format = parsedInfo.Format;
							return jsonNumber;
						}

					case CellValueType.IsBool:
						return (bool)parsedInfo.Value ? new JsonBoolean(true) : new JsonBoolean(false);

					case CellValueType.IsDateTime:
						{
							JsonDateTime jsonDateTime = new JsonDateTime((DateTime)parsedInfo.Value);
							jsonDateTime._Format = parsedInfo.Format;
							return jsonDateTime;
						}
				}
			}
			return new JsonString(str);
		}

		/// <summary>
		/// Each value is read as soon as its ':' is seen, so the pair is added before the loop
		/// moves on. Unquoted names drop whitespace, so {a b:1} gives name "ab"; a quoted name
		/// overrides the collected chars.
		/// </summary>
		private JsonObject ReadObject()
		{
			this.ObjectCount++;
			StringBuilder objAttName = new StringBuilder();
			string text = null;
			JsonObject result = new JsonObject();
			this.charPos++;
			while (this.charPos < this.chs.Length)
			{
				switch (this.chs[this.charPos])
				{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
						break;

					// Resets the name buffer for the next attribute.
					case ',':
						objAttName.Remove(0, objAttName.Length);
						text = null;
						break;

					case ':':
						if (text == null)
						{
							text = objAttName.ToString();
						}
						this.HasObjectAttrName = true;
						result.Add(this.JsonNameTable.Add(text), this.ReadJsonValue());
						text = null;
						objAttName.Remove(0, objAttName.Length);
						break;

					// An array with no name before it, as in {[1]}, is stored as "Column N", where
					// N is the attribute count plus one.
					case '[':
						if (objAttName.Length == 0)
						{
							text = "Column " + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(result.Count + 1);
							result.Add(this.JsonNameTable.Add(text), this.ReadArray());
						}
						else
						{
							objAttName.Append(this.chs[this.charPos]);
						}
						break;

					case '}':
						return result;

					case '"':
					case '\'':
						text = this.ReadString(this.chs[this.charPos]);
						break;

					default:
						objAttName.Append(this.chs[this.charPos]);
						break;
				}
				int num = this.charPos;
				this.charPos = num + 1;
			}
			return result;
		}

		private JsonArray ReadArray()
		{
			JsonArray jsonArray = new JsonArray();
			this.charPos++;
			while (this.charPos < this.chs.Length)
			{
				switch (this.chs[this.charPos])
				{
					case '\t':
					case '\n':
					case '\r':
					case ' ':
						break;

					case ',':
						break;

					case ']':
						return jsonArray;

					default:
						{
							// Steps back because ReadJsonValue pre-increments, so it starts on
							// this char.
							this.charPos--;
							int num2 = this.charPos;
							JsonValue jsonValue = this.ReadJsonValue();
							if (jsonValue != null)
							{
								// A null from a bare delimiter leaves charPos unmoved; stepping on
								// here stops the loop from rereading the same ','.
								if (jsonValue.Type == JsonValueType.IsNull && num2 == this.charPos)
								{
									this.charPos++;
								}
								jsonArray.Add(jsonValue);
							}
							break;
						}
				}
				int num = this.charPos;
				this.charPos = num + 1;
			}
			return jsonArray;
		}
	}
}
