/*
 * Writes a fixed XML fragment from string-table constants. Three nested elements are opened; the
 * outer and inner ones carry two escaped attributes each, and then the elements are closed. The
 * constructor stores a string-table value in the inherited tvg. formatVersion defaults to
 * (TableKind)3.
 */
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class WorkbookSchemaWriter : PartWriterBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private Aspose.Cells.Workbook workbook;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal ExportContext6 exportOptions;

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	internal TableKind formatVersion = (TableKind)3;

	public WorkbookSchemaWriter(Aspose.Cells.Workbook book)
	{
		workbook = book;
		tvg = StringTable.xjd(-301426504);
	}

	internal override void WriteSchema(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301424744));
		writer.WriteEscapedAttribute(StringTable.xjd(-301380479), StringTable.xjd(-301425778));
		writer.WriteEscapedAttribute(StringTable.xjd(-301424990), StringTable.xjd(-301424760));
		writer.WriteSimpleElement(StringTable.xjd(-301425064));
		writer.WriteSimpleElement(StringTable.xjd(-301425080));
		writer.WriteEscapedAttribute(StringTable.xjd(-301424711), StringTable.xjd(-301424762));
		writer.WriteEscapedAttribute(StringTable.xjd(-301424727), StringTable.xjd(-301425148));
		// Closes the innermost element with WriteEndElement and the two outer ones with
		// WriteFullEndElement, so three elements are closed in total.
		writer.WriteEndElement();
		writer.WriteFullEndElement();
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}
}
