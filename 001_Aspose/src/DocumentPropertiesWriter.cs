/*
 * Writes the workbook's built-in document properties as a core-properties XML part. It opens a
 * cp:coreProperties root and declares its namespaces, then emits the text properties. Timestamps
 * are written only when they are later than DateTime.MinValue. Most optional strings are written
 * only when non-empty. Finally it closes the root, adds a newline when indenting and flushes.
 * Nothing at all is written when workbook.cisg.aocx() is true.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Aspose.Cells;
using Aspose.Cells.Properties;

internal sealed class DocumentPropertiesWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	internal DocumentPropertiesWriter(ExportContext7 c)
	{
		workbook = c.camw;
		context = c;
	}

	internal override void WriteProperties(XmlStreamWriter c)
	{
		// This early return also skips the root element and the flush, so the output gets no
		// core-properties content.
		if (workbook.cisg.aocx())
		{
			return;
		}
		c.SetOoxmlMode(false);
		c.WriteStandalone(true);
		c.WriteSimpleElement("cp:coreProperties");
		c.WriteQualifiedAttribute("cp:coreProperties", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties", null, "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
		c.WriteQualifiedAttribute("cp:coreProperties", "http://www.w3.org/2001/XMLSchema", null, "http://www.w3.org/2001/XMLSchema");
		c.WriteQualifiedAttribute("cp:coreProperties", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties", null, "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties");
		c.WriteQualifiedAttribute("cp:coreProperties", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", null, "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
		c.WriteQualifiedAttribute("cp:coreProperties", "http://purl.org/dc/elements/1.1/", null, "http://purl.org/dc/elements/1.1/");
		BuiltInDocumentPropertyCollection builtInDocumentProperties = workbook.Worksheets.BuiltInDocumentProperties;
		// These six elements are written unconditionally, unlike the optional ones further down,
		// so the writer is handed null or empty values as they are.
		c.WriteElement("dc:title", builtInDocumentProperties.Title);
		c.WriteElement("dc:subject", builtInDocumentProperties.Subject);
		c.WriteElement("dc:creator", builtInDocumentProperties.Author);
		c.WriteElement("cp:keywords", builtInDocumentProperties.Keywords);
		c.WriteElement("dc:description", builtInDocumentProperties.Comments);
		c.WriteElement("cp:lastModifiedBy", builtInDocumentProperties.LastSavedBy);
		// DateTime.MinValue serves as the unset marker: a property still at MinValue produces no
		// element.
		if (builtInDocumentProperties.LastPrintedUniversalTime > DateTime.MinValue)
		{
			c.WriteStartElement("cp:lastPrinted", null);
			// The format string comes from the string table and is applied with the invariant
			// culture, so the text does not change with the thread's culture.
			c.WriteText(builtInDocumentProperties.LastPrintedUniversalTime.ToString(StringTable.xjd(-301449587), CultureInfo.InvariantCulture));
			c.WriteFullEndElement();
		}
		if (builtInDocumentProperties.CreatedUniversalTime > DateTime.MinValue)
		{
			c.WriteStartElement("dcterms:created", null);
			// Only created and modified carry the xsi:type attribute with value dcterms:W3CDTF;
			// lastPrinted gets no type attribute.
			c.WriteAttributeWithNamespace("xsi:type", null, "dcterms:W3CDTF");
			c.WriteText(CellFormatHelper2.FormatUtcInvariant(builtInDocumentProperties.CreatedUniversalTime));
			c.WriteFullEndElement();
		}
		if (builtInDocumentProperties.LastSavedUniversalTime > DateTime.MinValue)
		{
			c.WriteStartElement("dcterms:modified", null);
			c.WriteAttributeWithNamespace("xsi:type", null, "dcterms:W3CDTF");
			c.WriteText(CellFormatHelper2.FormatUtcInvariant(builtInDocumentProperties.LastSavedUniversalTime));
			c.WriteFullEndElement();
		}
		c.WriteElement("cp:category", builtInDocumentProperties.Category);
		// The contentType local is reused in turn for content type, content status, version and
		// language, each guarded by the same non-empty check.
		string contentType = builtInDocumentProperties.ContentType;
		if (!string.IsNullOrEmpty(contentType))
		{
			c.WriteElement("cp:contentType", contentType);
		}
		contentType = builtInDocumentProperties.ContentStatus;
		if (!string.IsNullOrEmpty(contentType))
		{
			c.WriteElement("cp:contentStatus", contentType);
		}
		// Revision is omitted when it equals a fixed string-table value. cgtl() is called twice:
		// once to compare and once to write.
		if (builtInDocumentProperties.cgtl() != StringTable.xjd(-301355666))
		{
			c.WriteElement("cp:revision", builtInDocumentProperties.cgtl());
		}
		contentType = builtInDocumentProperties.DocumentVersion;
		if (!string.IsNullOrEmpty(contentType))
		{
			c.WriteElement("cp:version", contentType);
		}
		contentType = builtInDocumentProperties.Language;
		if (!string.IsNullOrEmpty(contentType))
		{
			c.WriteElement("dc:language", contentType);
		}
		// This closes cp:coreProperties; the Flush afterwards pushes everything buffered to the
		// underlying output.
		c.WriteFullEndElement();
		c.WriteNewLineIfIndented();
		c.Flush();
	}
}
