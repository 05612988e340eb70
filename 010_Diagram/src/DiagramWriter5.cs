/*
 * Serializes an Aspose.Diagram Diagram into an XmlStreamWriter as one root element, with each
 * section written by its own writer. Every section writer gets the same _writer, so the call order
 * in Export is the order of the elements in the output. Each writer must close its own elements
 * before the next one starts.
 */
using Aspose.Diagram;

internal sealed class DiagramWriter5
{
	private global::Aspose.Diagram.Diagram _diagram;

	private XmlStreamWriter _writer;

	internal DiagramWriter5(global::Aspose.Diagram.Diagram source, XmlStreamWriter dest)
	{
		_diagram = source;
		_writer = dest;
	}

	/// <summary>
	/// Opens the root element, writes the sections in a fixed order, closes the root, and then
	/// flushes the shared writer.
	/// </summary>
	internal void Export()
	{
		_writer.WriteBoolLiteral(false);
		_writer.StartElement(StringTable.GetString2(-231421833));
		WriteHeader();
		WriteDocumentSettings();
		WriteColors();
		WriteFonts();
		WriteStyleSheets();
		WriteDocumentSheet();
		WriteHeaderFooter();
		WriteEventItems();
		// The root is closed only after every section has run, because all of them nest inside it.
		_writer.EndEmptyOrFullElement();
		_writer.WriteLineIfIndented();
		_writer.Flush();
	}

	[ConditionalWriteAttribute(true)]
	private void WriteHeader()
	{
		AttributeWriter.WriteHeader(_writer);
	}

	private void WriteDocumentSheet()
	{
		new DocumentSheetWriter(_diagram.DocumentSheet, _writer).WriteSheet();
	}

	private void WriteDocumentSettings()
	{
		new DocumentSettingsWriter(_diagram.DocumentSettings, _writer).WriteSettings();
	}

	private void WriteColors()
	{
		// The colors container is written even when the collection is empty, and fonts and style
		// sheets follow the same rule.
		_writer.StartElement(StringTable.GetString2(-231423671));
		foreach (ColorEntry color in _diagram.Colors)
		{
			new ColorEntryWriter(color, _writer).Write();
		}
		_writer.EndEmptyOrFullElement();
	}

	private void WriteEventItems()
	{
		// When there are no event items, no container element is written for them at all.
		if (_diagram.EventItems.Count != 0)
		{
			_writer.StartElement(StringTable.GetString2(-231436836));
			foreach (EventItem eventItem in _diagram.EventItems)
			{
				new EventItemWriter(eventItem, _writer).WriteEvent();
			}
			_writer.EndEmptyOrFullElement();
		}
	}

	private void WriteHeaderFooter()
	{
		// An empty header/footer produces no output, rather than an empty element.
		if (!_diagram.HeaderFooter.IsEmpty())
		{
			new HeaderFooterWriter2(_diagram.HeaderFooter, _writer).WriteHeaderFooter();
		}
	}

	private void WriteFonts()
	{
		_writer.StartElement(StringTable.GetString2(-231437198));
		foreach (Font font in _diagram.Fonts)
		{
			new FontWriter(font, _writer).WriteFont();
		}
		_writer.EndEmptyOrFullElement();
	}

	private void WriteStyleSheets()
	{
		_writer.StartElement(StringTable.GetString2(-231437023));
		foreach (StyleSheet styleSheet in _diagram.StyleSheets)
		{
			new StyleSheetWriter2(styleSheet, _writer).WriteSheet();
		}
		_writer.EndEmptyOrFullElement();
	}
}
