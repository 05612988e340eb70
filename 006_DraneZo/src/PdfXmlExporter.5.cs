/*
 * Base class for sessions that write an XML report about a Document to an XmlTextWriter. IsOpen
 * and IsDirty each check that a document is set and write a header with document details. They
 * then run the subclass hook, write a closing marker element and end the root element before
 * closing or flushing the writer. The document and writer must be assigned through the setters
 * before either method runs. Subclass hooks can call HasPages and WriteElementWithAttribute while
 * the root element is still open.
 */
using System;
using System.IO;
using System.Xml;
using DraneZo;

internal abstract class PdfXmlExporter : IDocumentSession2
{
	protected Document document;

	protected XmlTextWriter writer;

	protected object[] parameters;

	protected abstract bool OnOpen();

	protected abstract bool OnCheckDirty();

	public Document Document()
	{
		return document;
	}

	public void SetDocument(Document value)
	{
		document = value;
	}

	public XmlTextWriter Writer()
	{
		return writer;
	}

	public void SetWriter(XmlTextWriter value)
	{
		writer = value;
	}

	public object[] Arguments()
	{
		return parameters;
	}

	public void SetArguments(object[] value)
	{
		parameters = value;
	}

	protected void EnsureDocument()
	{
		if (document == null)
		{
			throw new NullReferenceException(StringTable2.GetString2(2122051580));
		}
	}

	protected void EnsureParameters()
	{
		if (parameters == null)
		{
			throw new NullReferenceException(StringTable2.GetString2(2121597516));
		}
	}

	protected void WriteHeader(bool opening)
	{
		// This opens the root element, which stays open until WriteFooter ends it; only the nested
		// document element is closed here. The timestamp uses local time formatted with the
		// current culture.
		writer.WriteStartElement(StringTable2.GetString2(2121663534));
		writer.WriteAttributeString(StringTable2.GetString2(2122290804), StringTable2.GetString2(2121663519));
		writer.WriteAttributeString(StringTable2.GetString2(2121663497), opening ? StringTable2.GetString2(2121663609) : StringTable2.GetString2(2121663549));
		writer.WriteElementString(StringTable2.GetString2(2122181816), StringTable2.GetString2(2121663594));
		writer.WriteElementString(StringTable2.GetString2(2122271221), DateTime.Now.ToString());
		writer.WriteStartElement(StringTable2.GetString2(2122051244));
		// Version, file name and page count are read from document, which EnsureDocument has
		// already checked is not null.
		writer.WriteAttributeString(StringTable2.GetString2(2121783561), document.Version.ToString());
		writer.WriteAttributeString(StringTable2.GetString2(2122290804), document.FileName);
		writer.WriteAttributeString(StringTable2.GetString2(2122299105), document.Pages.Count.ToString());
		writer.WriteEndElement();
	}

	protected void WriteFooter()
	{
		writer.WriteEndElement();
		FinishOutput();
	}

	private void FinishOutput()
	{
		// A writer over a FileStream is closed, which also closes the file. Writers over other
		// streams are only flushed, so their streams stay open.
		if (writer.BaseStream is FileStream)
		{
			writer.Close();
		}
		else
		{
			writer.Flush();
		}
	}

	protected void WriteSummaryElement()
	{
		// The element name comes from formatting one looked-up pattern with two looked-up parts,
		// and the element is written empty.
		writer.WriteStartElement(string.Format(StringTable2.GetString2(2121597629), StringTable2.GetString2(2121663497), StringTable2.GetString2(2121844320)));
		writer.WriteEndElement();
	}

	protected void WriteDetailElement()
	{
		writer.WriteStartElement(string.Format(StringTable2.GetString2(2121597629), StringTable2.GetString2(2121663497), StringTable2.GetString2(2121597612)));
		writer.WriteEndElement();
	}

	protected void WriteElementWithAttribute(string elementName, string attributeName, string value)
	{
		writer.WriteStartElement(elementName);
		// The attribute is written only when both name and value are non-null; otherwise the
		// element is written bare.
		if (attributeName != null && value != null)
		{
			writer.WriteAttributeString(attributeName, value);
		}
		writer.WriteEndElement();
	}

	public virtual bool IsOpen()
	{
		EnsureDocument();
		WriteHeader(opening: true);
		// OnOpen runs between the header and the marker element, so anything it writes lands
		// inside the root element.
		bool result = OnOpen();
		WriteSummaryElement();
		WriteFooter();
		return result;
	}

	public virtual bool IsDirty()
	{
		EnsureDocument();
		WriteHeader(opening: false);
		bool flag = OnCheckDirty();
		// A true result writes the same marker element as IsOpen; false writes the detail element
		// instead.
		if (flag)
		{
			WriteSummaryElement();
		}
		else
		{
			WriteDetailElement();
		}
		WriteFooter();
		return flag;
	}

	protected bool HasPages()
	{
		// If pages are null or empty, an empty marker element is written and false is returned.
		// Because this writes, it belongs between WriteHeader and WriteFooter.
		if (document.Pages != null && document.Pages.Count > 0)
		{
			return true;
		}
		WriteElementWithAttribute(StringTable2.GetString2(2121597593), null, null);
		return false;
	}
}
