/*
 * Walks a three-level XML structure and hands the text it finds to formatter. ParseDocument
 * descends into root children with one qualified name, ReadDrawing into children with a second
 * name, and ReadAnchor reads element text from a third. Every other element is skipped whole.
 */
using Aspose.Cells;

internal sealed class ChartXmlReader
{
	private LineFormatter formatter;

	internal ChartXmlReader(LineFormatter lineFormatter)
	{
		formatter = lineFormatter;
	}

	internal void ParseDocument(XmlTokenReader reader)
	{
		reader.SetTextMode(ReaderFlag.None);
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301176352))
			{
				ReadDrawing(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadDrawing(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301176364))
			{
				ReadAnchor(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadAnchor(XmlTokenReader reader)
	{
		PlaceholderExpander expander = new PlaceholderExpander();
		// The expander is registered before the empty check, so an empty anchor still adds one
		// that has no text.
		formatter.Formatters.aaqs(expander);
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301353814))
			{
				// Text mode is set per element from a boolean attribute that defaults to false,
				// then restored. When several matching children appear, the last one's text wins.
				bool textMode = reader.IsInTextMode();
				reader.SetInTextMode(reader.GetAttributeBool(StringTable.xjd(-301125596), null, false));
				expander.audi = reader.ReadElementText();
				reader.SetInTextMode(textMode);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}
}
