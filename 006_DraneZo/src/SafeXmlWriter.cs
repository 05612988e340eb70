/*
 * Wraps an XmlTextWriter so that text and attribute values first pass through EscapeText, which
 * drops characters XML cannot hold (or turns them into spaces when asked). It also tracks every
 * element start and end on two parallel stacks. Each start call writes the tag and then pushes the
 * name; each end call pops and checks the name through CloseElement before the end tag is written,
 * so a mismatch throws with no end tag emitted. The sync and async members mirror each other and
 * share one writer, the stacks and one text buffer, so calls on one instance must not overlap.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Collections.Generic;

internal class SafeXmlWriter
{
	private readonly XmlTextWriter writer;
	/// <summary>
	/// Scratch space reused by each EscapeText call that has to filter; its content is only
	/// meaningful until the next such call.
	/// </summary>
	private readonly StringBuilder textBuffer;
	/// <summary>
	/// Gets the same pushes and pops as elementStack; CloseElement checks this one for emptiness,
	/// while only elementStack is handed out through GetElementStack.
	/// </summary>
	private Stack<string> openElements;

	private readonly Stack<string> elementStack = new Stack<string>();

	public SafeXmlWriter(Stream stream, Encoding encoding, bool indent)
	{
		// For code page 65000, when the encoding supplies no preamble, the bytes from
		// EncodingDetector2 are written to the stream before the XML writer is created, so they
		// come first in the output.
		if (encoding.CodePage == 65000)
		{
			byte[] preamble = encoding.GetPreamble();
			if (preamble.Length == 0)
			{
				preamble = EncodingDetector2.GetPreamble();
				stream.Write(preamble, 0, preamble.Length);
			}
		}
		this.writer = XmlHelper.CreateXmlWriter(stream, encoding);
		this.textBuffer = new StringBuilder(2048);
		InitializeOpenElements();
		this.writer.Namespaces = false;
		// With indent set, each nesting level adds one tab.
		if (indent)
		{
			this.writer.Formatting = System.Xml.Formatting.Indented;
			this.writer.Indentation = 1;
			this.writer.IndentChar = '\t';
		}
	}

	public XmlTextWriter GetWriter()
	{
		return this.writer;
	}

	[SkipPort(true)]
	public void StartDocument(string rootName)
	{
		// Passing true writes the standalone flag in the declaration; the root element is then
		// opened and pushed like any other element.
		this.writer.WriteStartDocument(true);
		this.StartElement(rootName);
	}

	[SkipPort(true)]
	public void EndDocument()
	{
		// Closes the innermost element through the writer directly rather than through
		// CloseElement, so the tracking stacks are not popped here.
		this.writer.WriteEndElement();
		this.writer.WriteEndDocument();
		this.writer.Flush();
	}

	[SkipPort(true)]
	public void StartElement(string localName)
	{
		this.writer.WriteStartElement(localName);
		this.PushElement(localName);
	}

	[SkipPort(true)]
	public void StartElement(string prefix, string localName, string ns)
	{
		this.writer.WriteStartElement(prefix, localName, ns);
		this.PushElement(localName);
	}

	[SkipPort(true)]
	public void EndElement()
	{
		this.CloseElement(null);
		this.writer.WriteEndElement();
	}

	[SkipPort(true)]
	public void EndElement(string localName)
	{
		this.CloseElement(localName);
		this.writer.WriteEndElement();
	}

	[SkipPort(true)]
	public async Task StartDocumentAsync(string rootName)
	{
		await this.writer.WriteStartDocumentAsync(true).ConfigureAwait(false);
		await this.StartElementAsync(rootName).ConfigureAwait(false);
	}

	[SkipPort(true)]
	public async Task EndDocumentAsync()
	{
		await this.writer.WriteEndElementAsync().ConfigureAwait(false);
		await this.writer.WriteEndDocumentAsync().ConfigureAwait(false);
		await this.writer.FlushAsync().ConfigureAwait(false);
	}

	[SkipPort(true)]
	public async Task StartElementAsync(string localName)
	{
		await this.writer.WriteStartElementAsync(null, localName, null);
		this.PushElement(localName);
	}

	[SkipPort(true)]
	public async Task StartElementAsync(string prefix, string localName, string ns)
	{
		await this.writer.WriteStartElementAsync(prefix, localName, ns).ConfigureAwait(false);
		this.PushElement(localName);
	}

	[SkipPort(true)]
	public Task EndElementAsync()
	{
		// CloseElement runs before the task is created, so a tracking error throws straight to the
		// caller rather than through the returned task, and no end tag is written.
		this.CloseElement(null);
		return this.writer.WriteEndElementAsync();
	}

	[SkipPort(true)]
	public Task EndElementAsync(string localName)
	{
		this.CloseElement(localName);
		return this.writer.WriteEndElementAsync();
	}

	[SkipPort(true)]
	public Task FullEndElementAsync()
	{
		this.CloseElement(null);
		return this.writer.WriteFullEndElementAsync();
	}

	[SkipPort(true)]
	public Task FullEndElementAsync(string localName)
	{
		this.CloseElement(localName);
		return this.writer.WriteFullEndElementAsync();
	}

	[SkipPort(true)]
	public Task WriteRawAsync(string data)
	{
		return this.writer.WriteRawAsync(data);
	}

	public Task WriteEmptyElementAsync(string name)
	{
		// A null value comes back from EscapeText as null, so no text goes between the tags.
		return this.WriteElementStringAsync(name, (string)null);
	}

	public async Task WriteElementStringAsync(string name, string value)
	{
		await this.StartElementAsync(name).ConfigureAwait(false);
		await this.WriteStringAsync(value).ConfigureAwait(false);
		await this.EndElementAsync().ConfigureAwait(false);
	}

	public async Task WriteElementStringAsync(string prefix, string localName, string ns, string value)
	{
		await this.StartElementAsync(prefix, localName, ns).ConfigureAwait(false);
		await this.WriteStringAsync(value).ConfigureAwait(false);
		await this.EndElementAsync().ConfigureAwait(false);
	}

	public Task WriteProcessingInstructionAsync(string name, string text)
	{
		return this.writer.WriteProcessingInstructionAsync(name, text);
	}

	public Task WriteOptionalElementAsync(string name, string value)
	{
		if (UtilityHelpers.HasLength(value))
		{
			return this.WriteElementStringAsync(name, value);
		}
		return Task.CompletedTask;
	}

	public Task WriteOptionalElementAsync(string name, DateTime value)
	{
		// default(DateTime) and DateTime.MinValue both have Year 1 and are skipped; any date from
		// year 2 onward is written through FormatLongDate.
		if (value.Year > 1)
		{
			return this.WriteElementStringAsync(name, ValueConverter5.FormatLongDate(value));
		}
		return Task.CompletedTask;
	}

	public Task WriteElementStringAsync(string name, int value)
	{
		return this.WriteElementStringAsync(name, ValueConverter5.FormatIntegerInvariant(value));
	}

	[SkipPort(true)]
	public Task WriteStringAsync(string text)
	{
		return this.writer.WriteStringAsync(this.EscapeText(text));
	}

	[SkipPort(true)]
	public Task WriteAttributeStringAsync(string localName, string value)
	{
		return this.writer.WriteAttributeStringAsync(null, localName, null, this.EscapeText(value));
	}

	[SkipPort(true)]
	public Task WriteAttributeStringAsync(string prefix, string localName, string ns, string value)
	{
		return this.writer.WriteAttributeStringAsync(prefix, localName, ns, this.EscapeText(value));
	}

	[SkipPort(true)]
	public async Task WriteAttributeRawAsync(string localName, string value)
	{
		this.writer.WriteStartAttribute(localName);
		// Raw writes skip the writer's own escaping. Only invalid characters are removed and
		// double quotes become &quot;, so other markup in value (&, <) goes out as given.
		await this.writer.WriteRawAsync(this.EscapeText(value).Replace("\"", "&quot;")).ConfigureAwait(false);
		this.writer.WriteEndAttribute();
	}

	[SkipPort(true)]
	public Task WriteAttributeStringUnlessDefaultAsync(string localName, string value, string defaultValue, bool writeDefault)
	{
		// Ordinal string equality. With value "left", defaultValue "left" and writeDefault false,
		// nothing is written; two nulls also count as equal.
		if (value == defaultValue && !writeDefault)
		{
			return Task.CompletedTask;
		}

		return this.writer.WriteAttributeStringAsync(null, localName, null, this.EscapeText(value));
	}

	[SkipPort(true)]
	public void FullEndElement()
	{
		this.CloseElement(null);
		this.writer.WriteFullEndElement();
	}

	[SkipPort(true)]
	public void FullEndElement(string localName)
	{
		this.CloseElement(localName);
		this.writer.WriteFullEndElement();
	}

	[SkipPort(true)]
	public void WriteRaw(string data)
	{
		this.writer.WriteRaw(data);
	}

	public void WriteEmptyElement(string name)
	{
		this.WriteElementString(name, (string)null);
	}

	public void WriteElementString(string name, string value)
	{
		this.StartElement(name);
		this.WriteString(value);
		this.EndElement();
	}

	public void WriteElementString(string prefix, string localName, string ns, string value)
	{
		this.StartElement(prefix, localName, ns);
		this.WriteString(value);
		this.EndElement();
	}

	public void WriteProcessingInstruction(string name, string text)
	{
		this.writer.WriteProcessingInstruction(name, text);
	}

	public void WriteOptionalElementString(string name, string value)
	{
		if (UtilityHelpers.HasLength(value))
		{
			this.WriteElementString(name, value);
		}
	}

	public void WriteOptionalElementString(string name, DateTime value)
	{
		if (value.Year > 1)
		{
			this.WriteElementString(name, ValueConverter5.FormatLongDate(value));
		}
	}

	public void WriteElementString(string name, int value)
	{
		this.WriteElementString(name, ValueConverter5.FormatIntegerInvariant(value));
	}

	[SkipPort(true)]
	public void WriteString(string text)
	{
		this.writer.WriteString(this.EscapeText(text));
	}

	[SkipPort(true)]
	public void WriteAttributeString(string localName, string value)
	{
		this.writer.WriteAttributeString(localName, this.EscapeText(value));
	}

	[SkipPort(true)]
	public void WriteAttributeString(string prefix, string localName, string ns, string value)
	{
		this.writer.WriteAttributeString(prefix, localName, ns, this.EscapeText(value));
	}

	[SkipPort(true)]
	public void WriteAttributeRaw(string localName, string value)
	{
		// The start and end attribute calls bracket the raw text, so it lands inside the
		// attribute's quotes with the same filtering as the async form.
		this.writer.WriteStartAttribute(localName);
		this.writer.WriteRaw(this.EscapeText(value).Replace("\"", "&quot;"));
		this.writer.WriteEndAttribute();
	}

	[SkipPort(true)]
	public void WriteAttributeStringUnlessDefault(string localName, string value, string defaultValue, bool writeDefault)
	{
		if (value == defaultValue && !writeDefault)
		{
			return;
		}

		this.writer.WriteAttributeString(localName, this.EscapeText(value));
	}

	[SkipPort(true)]
	public void WriteBinary(Stream stream)
	{
		MemoryStream memoryStream = stream as MemoryStream;
		// Only a MemoryStream whose buffer can be exposed avoids a copy; the bytes are read in
		// place.
		if (memoryStream != null && memoryStream.TryGetBuffer(out ArraySegment<byte> segment))
		{
			// The exposed buffer can be longer than the data; output starts at its offset and
			// stream.Length limits it to the written bytes. The (int) cast assumes the
			// stream is under 2 GB.
			this.WriteBinary(segment.Array, segment.Offset, (int)stream.Length);
			return;
		}
		// Any other stream is read through UtilityHelpers.ReadAllBytes and written from index 0.
		this.WriteBinary(UtilityHelpers.ReadAllBytes(stream), 0, (int)stream.Length);
	}

	[SkipPort(true)]
	public Task WriteBinaryAsync(Stream stream)
	{
		MemoryStream memoryStream = stream as MemoryStream;
		if (memoryStream != null && memoryStream.TryGetBuffer(out ArraySegment<byte> segment))
		{
			return this.WriteBinaryAsync(segment.Array, segment.Offset, (int)stream.Length);
		}
		return this.WriteBinaryAsync(UtilityHelpers.ReadAllBytes(stream), 0, (int)stream.Length);
	}

	[SkipPort(true)]
	public async Task WriteBinaryAsync(byte[] buffer, int offset, int count)
	{
		Base64Reader reader = new Base64Reader(buffer, offset, count);
		while (!reader.IsAtEnd())
		{
			await this.WriteStringAsync(reader.NextChunk()).ConfigureAwait(false);
			await this.writer.WriteWhitespaceAsync(" ").ConfigureAwait(false);
		}
	}

	[SkipPort(true)]
	public void WriteBinary(byte[] buffer, int offset, int count)
	{
		// Each chunk from Base64Reader goes through WriteString, with its filtering, and is
		// followed by one space written as whitespace. Chunks therefore come out space-separated,
		// and a space also trails the last one.
		Base64Reader reader = new Base64Reader(buffer, offset, count);
		while (!reader.IsAtEnd())
		{
			this.WriteString(reader.NextChunk());
			this.writer.WriteWhitespace(" ");
		}
	}

	internal string EscapeText(string s, bool removeInvalidChars)
	{
		// Null, empty and fully valid strings come back as the same instance, with no buffer work.
		if (!NeedsToEncodeString(s))
		{
			return s;
		}
		this.textBuffer.Length = 0;
		int i = 0;
		int length = s.Length;
		while (i < length)
		{
			char c = s[i];
			if (IsValidXmlChar(c))
			{
				this.textBuffer.Append(c);
			}
			else if (removeInvalidChars)
			{
				this.textBuffer.Append(' ');
			}
			i++;
		}
		return this.textBuffer.ToString();
	}

	public string EscapeText(string s)
	{
		return this.EscapeText(s, false);
	}

	private static bool NeedsToEncodeString(string s)
	{
		if (!UtilityHelpers.HasLength(s))
		{
			return false;
		}
		int length = s.Length;
		for (int i = 0; i < length; i++)
		{
			if (!IsValidXmlChar(s[i]))
			{
				return true;
			}
		}
		return false;
	}

	private static bool IsValidXmlChar(char c)
	{
		// Accepts tab, LF, CR, U+0020 to U+D7FF and U+E000 to U+FFFD. Each surrogate half is
		// rejected on its own, so a character beyond U+FFFF, stored as a pair, is removed as two
		// characters.
		if (c == '\t' || c == '\n' || c == '\r' || (c >= ' ' && c <= '\ud7ff') || (c >= '\ue000' && c <= '\ufffd'))
		{
			return true;
		}

		return false;
	}

	public Stack<string> GetElementStack()
	{
		return this.elementStack;
	}

	private void InitializeOpenElements()
	{
		this.openElements = new Stack<string>();
	}

	/// <summary>
	/// Runs only after the writer accepted the start tag, so a start write that throws leaves
	/// nothing pushed.
	/// </summary>
	private void PushElement(string localName)
	{
		this.openElements.Push(localName);
		this.elementStack.Push(localName);
	}

	private void CloseElement(string localName)
	{
		// Thrown before any pop, so an end call with nothing open changes neither stack and writes
		// no end tag.
		if (this.openElements.Count <= 0)
		{
			throw new InvalidOperationException("No opened element");
		}
		// Both stacks are popped before the name check, so when a mismatch throws, the element is
		// already gone from tracking.
		this.elementStack.Pop();
		string text = this.openElements.Pop();
		// A null or empty localName skips all checks. Block and inline names match by kind only:
		// with "p" open, "div" passes, and with "span" open, "a" passes. Any other open name must
		// match exactly.
		if (UtilityHelpers.HasLength(localName))
		{
			if (IsBlockElement(text))
			{
				if (!IsBlockElement(localName))
				{
					throw new InvalidOperationException("Invalid XHTML syntax. Expecting end of block element but got " + localName);
				}
			}
			else if (IsInlineElement(text))
			{
				if (!IsInlineElement(localName))
				{
					throw new InvalidOperationException("Invalid XHTML syntax. Expecting end of inline element but got " + localName);
				}
			}
			else if (text != localName)
			{
				throw new InvalidOperationException("Invalid XHTML tag reference. Expecting </" + text + "> but got " + localName);
			}
		}
	}

	private static bool IsBlockElement(string name)
	{
		if (name == "p" || name == "div" || name == "h1" || name == "h2" || name == "h3" || name == "h4" || name == "h5" || name == "h6")
		{
			return true;
		}

		return false;
	}

	private static bool IsInlineElement(string name)
	{
		if (name == "span" || name == "a")
		{
			return true;
		}

		return false;
	}
}
