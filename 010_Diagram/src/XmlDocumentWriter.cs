/*
 * Writes XML through an XmlStreamWriter, with helpers for elements, attributes, text and chunked
 * binary data. Text and attribute values pass through StripInvalidChars, which drops characters
 * outside the XML character ranges using one reused buffer. SanitizeKeys maps dictionary keys that
 * are not valid XML names to replacement names.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

internal class XmlDocumentWriter
{
	private readonly XmlStreamWriter writer;

	private readonly StringBuilder buffer;

	public XmlDocumentWriter(Stream stream, Encoding enc, bool emitIndent)
	{
		// For UTF-7 (code page 65000) with an empty preamble, the UTF-7 byte-order mark is written
		// to the stream before the writer is created.
		if (enc.CodePage == 65000)
		{
			byte[] preamble = enc.GetPreamble();
			if (preamble.Length == 0)
			{
				preamble = EncodingDetector.GetUtf7Bom();
				stream.Write(preamble, 0, preamble.Length);
			}
		}
		this.writer = EncodingDetector2.CreateWriter(stream, enc);
		this.buffer = new StringBuilder(2048);
		this.writer.SetIndentAllowed(false);
		if (emitIndent)
		{
			this.writer.SetFormatting(XmlFormatting.Indented);
			this.writer.SetIndentLevelStep(1);
			this.writer.SetIndentChar('\t');
		}
	}

	public XmlDocumentWriter(Stream stream, bool emitIndent)
		: this(stream, Encoding.UTF8, emitIndent)
	{
	}

	public XmlStreamWriter GetWriter()
	{
		return this.writer;
	}

	public void StartElement(string name)
	{
		this.writer.WriteBoolLiteral(true);
		this.WriteString(name);
	}

	public void CloseDocument()
	{
		this.writer.EndEmptyOrFullElement();
		this.writer.WriteLineIfIndented();
		this.writer.Flush();
	}

	public void WriteString(string name)
	{
		this.writer.StartElement(name);
	}

	public void EndElement()
	{
		this.writer.EndEmptyOrFullElement();
	}

	public void EndNamedElement(string name)
	{
		this.writer.EndEmptyOrFullElement();
	}

	public void WriteNewLine()
	{
		this.writer.EndElement();
	}

	public void WriteNewLineNamed(string name)
	{
		this.writer.EndElement();
	}

	public void WriteComment(string text)
	{
		this.writer.WriteRawMarkup(text);
	}

	public void WriteOptionalElement(string name)
	{
		this.WriteElement(name, null);
	}

	public void WriteElement(string name, string value)
	{
		this.WriteString(name);
		this.WriteSafeText(value);
		this.EndElement();
	}

	public void WriteElementIfValid(string name, string value)
	{
		if (!DataConversionHelper.HasContent(value))
		{
			return;
		}
		this.WriteElement(name, value);
	}

	public void WriteDateElement(string name, DateTime date)
	{
		// Year 1 is skipped, so default(DateTime) writes nothing.
		if (date.Year > 1)
		{
			this.WriteElement(name, ValueFormatter.FormatDate(date));
		}
	}

	public void WriteIntElement(string name, int value)
	{
		this.WriteElement(name, ValueFormatter.FormatInt(value));
	}

	public void WriteSafeText(string text)
	{
		this.writer.WriteEscapedText(this.StripInvalidChars(text));
	}

	public void WriteNamedAttribute(string name, string value)
	{
		this.writer.WriteNonEmptyAttribute(name, this.StripInvalidChars(value));
	}

	public void WriteStream(Stream stream)
	{
		// A MemoryStream's backing buffer is used directly, limited to Length; other streams are
		// read fully, still sized by stream.Length.
		if (stream is MemoryStream)
		{
			this.WriteBytes(((MemoryStream)stream).GetBuffer(), 0, (int)stream.Length);
			return;
		}
		this.WriteBytes(DataConversionHelper.ReadAllBytes(stream), 0, (int)stream.Length);
	}

	public void WriteBytes(byte[] raw, int offset, int length)
	{
		Base64Chunker chunker = new Base64Chunker(raw, offset, length);
		while (!chunker.IsExhausted())
		{
			// Each chunk from Base64Chunker is written as escaped text, followed by a SkipText
			// call with CRLF.
			this.WriteSafeText(chunker.NextChunk());
			this.writer.SkipText("\r\n");
		}
	}

	public string StripInvalidChars(string str)
	{
		// Returns the same string when nothing needs removing, or when HasContent reports no
		// content.
		if (!NeedsStripping(str))
		{
			return str;
		}
		this.buffer.Length = 0;
		int num = 0;
		while (num < str.Length)
		{
			char c = str[num];
			if (IsValidXmlChar(c))
			{
				this.buffer.Append(c);
			}
			num++;
		}
		return this.buffer.ToString();
	}

	private static bool NeedsStripping(string str)
	{
		if (!DataConversionHelper.HasContent(str))
		{
			return false;
		}
		int num = 0;
		while (num < str.Length)
		{
			if (IsValidXmlChar(str[num]))
			{
				num++;
				continue;
			}
			return true;
		}
		return false;
	}

	private static bool IsValidXmlChar(char ch)
	{
		// Allows tab, LF, CR, U+0020–U+D7FF and U+E000–U+FFFD. Surrogate halves fall outside these
		// ranges, so characters beyond U+FFFF are removed too.
		if ((ch != '\t' && ch != '\n' && ch != '\r') && (ch < ' ' || ch > '\ud7ff') && (ch < '\ue000' || ch > '\ufffd'))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns null when every key is already a valid name; otherwise maps each invalid key to a
	/// name with invalid characters replaced by underscores.
	/// </summary>
	public static IDictionary SanitizeKeys(IDictionary names)
	{
		IDictionary dictionary = null;
		StringBuilder stringBuilder = new StringBuilder(1024);
		foreach (string name in names.Keys)
		{
			if (IsValidXmlName(name))
			{
				continue;
			}
			if (dictionary == null)
			{
				dictionary = DictionaryFactory.Create();
			}
			BuildXmlName(name, stringBuilder);
			string str = stringBuilder.ToString();
			string str2 = str;
			// Tries the base name, then _1 up to _998, and takes the first candidate that neither
			// names nor the result holds as a key. For keys "1a" and "_a", "1a" maps to "_a_1". A
			// key whose 999 candidates are all taken gets no entry.
			for (int num = 1; num < 1000; num++)
			{
				if (!names.Contains(str2) && !dictionary.Contains(str2))
				{
					dictionary.Add(name, str2);
					break;
				}
				str2 = string.Format("{0}_{1}", str, num);
			}
		}
		return dictionary;
	}

	private static bool IsValidXmlName(string name)
	{
		if (name.Length == 0 || !IsNameStartChar(name[0]))
		{
			return false;
		}
		int num = 1;
		while (num < name.Length)
		{
			if (IsNameChar(name[num]))
			{
				num++;
				continue;
			}
			return false;
		}
		return true;
	}

	private static void BuildXmlName(string name, StringBuilder buf)
	{
		buf.Length = 0;
		if (name.Length == 0)
		{
			return;
		}
		// A bad first character becomes an underscore even when it would be valid later in a name,
		// e.g. "9x" becomes "_x".
		buf.Append(IsNameStartChar(name[0]) ? name[0] : '_');
		int num = 1;
		while (num < name.Length)
		{
			buf.Append(IsNameChar(name[num]) ? name[num] : '_');
			num++;
		}
	}

	private static bool IsNameStartChar(char ch)
	{
		// Accepts letters, underscore and the listed Unicode ranges; the colon is not among them.
		if ((ch < 'A' || ch > 'Z') && ch != '_' && (ch < 'a' || ch > 'z') && (ch < '\u00c0' || ch > '\u00d6') && (ch < '\u00d8' || ch > '\u00f6') && (ch < '\u00f8' || ch > '\u02ff') && (ch < '\u0370' || ch > '\u037d') && (ch < '\u037f' || ch > '\u1fff') && (ch < '\u200c' || ch > '\u200d') && (ch < '\u2070' || ch > '\u218f') && (ch < '\u2c00' || ch > '\u2fef') && (ch < '\u3001' || ch > '\ud7ff') && (ch < '\uf900' || ch > '\ufdcf') && (ch < '\ufdf0' || ch > '\ufffd'))
		{
			return false;
		}
		return true;
	}

	private static bool IsNameChar(char ch)
	{
		// Adds hyphen, dot, digits, middle dot, combining marks U+0300–U+036F, and U+203F–U+2040
		// to the start characters.
		if (!IsNameStartChar(ch) && ch != '-' && ch != '.' && (ch < '0' || ch > '9') && ch != '\u00b7' && (ch < '\u0300' || ch > '\u036f') && (ch < '\u203f' || ch > '\u2040'))
		{
			return false;
		}
		return true;
	}
}
