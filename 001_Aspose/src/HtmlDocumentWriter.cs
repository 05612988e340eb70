/// <summary>
/// Writes HTML text through a StreamWriter that has a chosen encoding and a 65535-character buffer,
/// picking doctype and meta markup by whether the version is Html5, XHtml or another. WriteLine and
/// WriteNewLine emit a fixed string before the text rather than after it. Text stays buffered until
/// Flush or Close, and Close also closes the underlying stream.
/// </summary>
internal sealed class HtmlDocumentWriter
{
	internal System.IO.StreamWriter Writer;

	private System.Text.Encoding encoding = System.Text.Encoding.UTF8;

	private Aspose.Cells.HtmlVersion htmlVersion;

	internal bool IncludeGenerator;

	internal HtmlDocumentWriter(System.IO.Stream stream, System.Text.Encoding textEncoding, Aspose.Cells.HtmlVersion version, bool includeGenerator)
	{
		encoding = textEncoding;
		// StreamWriter throws on a null encoding, so textEncoding must be supplied.
		Writer = CreateWriter(stream, encoding);
		htmlVersion = version;
		IncludeGenerator = includeGenerator;
	}

	/// <summary>
	/// FileMode.Create truncates any existing file. This constructor leaves htmlVersion at the
	/// enum's default value and IncludeGenerator false.
	/// </summary>
	internal HtmlDocumentWriter(string path, System.Text.Encoding textEncoding)
	{
		string directory = System.IO.Path.GetDirectoryName(path);
		if (!string.IsNullOrEmpty(directory))
		{
			System.IO.Directory.CreateDirectory(directory);
		}
		System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create);
		encoding = textEncoding;
		Writer = CreateWriter(stream, encoding);
	}

	public System.Text.Encoding GetEncoding()
	{
		return encoding;
	}

	public void SetEncoding(System.Text.Encoding textEncoding)
	{
		encoding = textEncoding;
		// Meant to be called before any text is written. The old writer is not flushed, because
		// a flush would put its byte-order mark ahead of the text in the new encoding.
		Writer = CreateWriter(Writer.BaseStream, encoding);
	}

	internal bool IsXHtml()
	{
		return htmlVersion == Aspose.Cells.HtmlVersion.XHtml;
	}

	internal bool IsHtml5()
	{
		return htmlVersion == Aspose.Cells.HtmlVersion.Html5;
	}

	internal void Write(string text)
	{
		Writer.Write(text);
	}

	internal void WriteHeader(bool writeExtra, string value)
	{
		// HTML5 gets a short header that writes value directly. Other versions write a fixed
		// prolog, choose the doctype by IsXHtml and ignore value.
		if (IsHtml5())
		{
			WriteLine(StringTable.xjd(-301265523));
			Writer.Write(value);
			Writer.Write(StringTable.xjd(-301352431));
			if (writeExtra)
			{
				Writer.Write(StringTable.xjd(-301265507));
			}
			Writer.Write(StringTable.xjd(-301382549));
			return;
		}
		Write(StringTable.xjd(-301265775));
		WriteLine(StringTable.xjd(-301265691));
		WriteLine(StringTable.xjd(-301265875));
		if (IsXHtml())
		{
			WriteLine(StringTable.xjd(-301265802));
		}
		else
		{
			WriteLine(StringTable.xjd(-301265853));
		}
		if (writeExtra)
		{
			Writer.Write(StringTable.xjd(-301265507));
		}
		Writer.Write(StringTable.xjd(-301382549));
	}

	internal void WriteOpenBlock()
	{
		WriteLine(StringTable.xjd(-301207451));
	}

	internal void WriteCloseBlock()
	{
		WriteLine(StringTable.xjd(-301204136));
	}

	internal void WriteSeparator()
	{
		WriteLine(StringTable.xjd(-301207445));
	}

	internal void Close()
	{
		Writer.Close();
	}

	internal void WriteLine(string text)
	{
		Writer.Write(StringTable.xjd(-301373166));
		Writer.Write(text);
	}

	internal void WriteNewLine()
	{
		Writer.Write(StringTable.xjd(-301373166));
	}

	internal void Flush()
	{
		Writer.Flush();
	}

	internal void WriteGeneratorMeta(bool includeExtraMeta)
	{
		string version = Aspose.Cells.CellsHelper.GetVersion();
		// The same meta lines end with one closing string for HTML5 and another for other
		// versions. encoding.WebName is inserted into the second line, so it reflects any earlier
		// SetEncoding call.
		if (IsHtml5())
		{
			if (includeExtraMeta)
			{
				WriteLine(StringTable.xjd(-301265422));
			}
			WriteLine(StringTable.xjd(-301265605) + encoding.WebName + StringTable.xjd(-301376888));
			WriteLine(StringTable.xjd(-301265544));
			WriteLine(StringTable.xjd(-301265585) + version + StringTable.xjd(-301376888));
		}
		else
		{
			if (includeExtraMeta)
			{
				WriteLine(StringTable.xjd(-301268333));
			}
			WriteLine(StringTable.xjd(-301265605) + encoding.WebName + StringTable.xjd(-301226311));
			WriteLine(StringTable.xjd(-301268261));
			WriteLine(StringTable.xjd(-301265585) + version + StringTable.xjd(-301226311));
		}
		// The generator line appears only when IncludeGenerator was set, either by the stream
		// constructor or later by a caller.
		if (IncludeGenerator)
		{
			WriteLine(StringTable.xjd(-301268439));
		}
	}

	private System.IO.StreamWriter CreateWriter(System.IO.Stream stream, System.Text.Encoding textEncoding)
	{
		return new System.IO.StreamWriter(stream, textEncoding, 65535);
	}
}
