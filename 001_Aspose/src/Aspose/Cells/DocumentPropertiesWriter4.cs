/*
 * Writes the workbook's extended document properties as XML, taken from BuiltInDocumentProperties.
 * These are the application name and version, the scale-crop flag, optional sheet heading pairs
 * and titles, text properties, positive statistics and link flags. The constructor only takes the
 * workbook from the export context. WriteContent does all the writing in one pass, then closes the
 * root element, adds a newline and flushes.
 */
using System;
using System.Diagnostics;
namespace Aspose.Cells;
internal sealed class DocumentPropertiesWriter4 : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	internal DocumentPropertiesWriter4(ExportContext7 exportContext)
	{
		context = exportContext;
		workbook = exportContext.camw;
	}

	internal override void WriteContent(XmlStreamWriter dvn)
	{
		// When the aocx check on the workbook's cisg member is true, nothing is written at all.
		if (workbook.cisg.aocx())
		{
			return;
		}
		// OOXML mode and the standalone declaration are set before the first element, so they
		// apply to everything that follows.
		dvn.SetOoxmlMode(true);
		dvn.WriteStandalone(true);
		// The same local is reused below for element names, attribute names and values.
		string titlesOfParts = "Titles of Parts";
		dvn.WriteSimpleElement(titlesOfParts);
		titlesOfParts = "Company";
		string bstrValue = "Manager";
		dvn.WriteAttributeWithNamespace(titlesOfParts, null, context.caor.abjh());
		dvn.WriteQualifiedAttribute(titlesOfParts, bstrValue, null, context.caor.abji());
		// An empty or missing application name is replaced by "Aspose.Cells".
		titlesOfParts = this.workbook.Worksheets.BuiltInDocumentProperties.NameOfApplication;
		if (string.IsNullOrEmpty(titlesOfParts))
		{
			titlesOfParts = "Aspose.Cells";
		}
		dvn.WriteElement("Application", titlesOfParts);
		titlesOfParts = "16.2100";
		// A stored "Kind" property overrides the default version only when the text before its
		// first dot parses to an integer of at least 12. For example, "15.0300" is used, while
		// "11.5" and "1500" (which has no dot) leave "16.2100".
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Contains("Kind"))
		{
			string text = this.workbook.Worksheets.BuiltInDocumentProperties["Kind"].ToString();
			int num = text.IndexOf('.');
			int major;
			if (num != -1 && int.TryParse(text.Substring(0, num), out major) && major >= 12)
			{
				titlesOfParts = text;
			}
		}
		if (string.IsNullOrEmpty(titlesOfParts))
		{
			titlesOfParts = "16.2100";
		}
		dvn.WriteElement("AppVersion", titlesOfParts);
		dvn.WriteElement("ScaleCrop", EnumStringConverter.adba(this.workbook.Worksheets.BuiltInDocumentProperties.cgtm()));
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Contains("Scale Crop"))
		{
			dvn.WriteElement("Scale Crop", this.workbook.Worksheets.BuiltInDocumentProperties.ScaleCrop ? "true" : "false");
		}
		// When cgtg is set, this writes a two-entry heading vector holding the label "Worksheets"
		// and the sheet count. It then writes a titles vector sized to the sheet count, with one
		// name per sheet in collection order. Each WriteFullEndElement closes the most recently
		// opened element.
		if (this.workbook.Worksheets.BuiltInDocumentProperties.cgtg)
		{
			dvn.WriteSimpleElement("HeadingPairs");
			dvn.WriteSimpleElement("vt:vector");
			dvn.WriteEscapedAttribute("size", "2");
			dvn.WriteEscapedAttribute("baseType", "variant");
			dvn.WriteSimpleElement("vt:variant");
			dvn.WriteElement("vt:lpstr", "Worksheets");
			dvn.WriteFullEndElement();
			dvn.WriteSimpleElement("vt:variant");
			dvn.WriteElement("vt:i4", EnumStringConverter.adba(this.workbook.Worksheets.Count));
			dvn.WriteFullEndElement();
			dvn.WriteFullEndElement();
			dvn.WriteFullEndElement();
			dvn.WriteSimpleElement("TitlesOfParts");
			dvn.WriteSimpleElement("vt:vector");
			dvn.WriteEscapedAttribute("size", EnumStringConverter.adba(this.workbook.Worksheets.Count));
			dvn.WriteEscapedAttribute("baseType", "lpstr");
			foreach (Worksheet worksheet in this.workbook.Worksheets)
			{
				dvn.WriteElement("vt:lpstr", worksheet.Name);
			}
			dvn.WriteFullEndElement();
			dvn.WriteFullEndElement();
		}
		dvn.WriteElement("Template", this.workbook.Worksheets.BuiltInDocumentProperties.Template);
		dvn.WriteElement("Manager", this.workbook.Worksheets.BuiltInDocumentProperties.Manager);
		dvn.WriteElement("Company", this.workbook.Worksheets.BuiltInDocumentProperties.Company);
		// Statistics are written only when positive, so a zero count produces no element.
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Pages > 0)
		{
			dvn.WriteElement("Pages", EnumStringConverter.adba(this.workbook.Worksheets.BuiltInDocumentProperties.Pages));
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Words > 0)
		{
			dvn.WriteElement("Words", EnumStringConverter.adba(this.workbook.Worksheets.BuiltInDocumentProperties.Words));
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Characters > 0)
		{
			dvn.WriteElement("Characters", EnumStringConverter.adba(this.workbook.Worksheets.BuiltInDocumentProperties.Characters));
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Lines > 0)
		{
			dvn.WriteElement("Lines", EnumStringConverter.adba(this.workbook.Worksheets.BuiltInDocumentProperties.Lines));
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Paragraphs > 0)
		{
			dvn.WriteElement("Paragraphs", EnumStringConverter.adba(this.workbook.Worksheets.BuiltInDocumentProperties.Paragraphs));
		}
		// Editing time is multiplied by 60 and truncated, so 1.5 becomes 90 and 0.01 becomes 0.
		if (this.workbook.Worksheets.BuiltInDocumentProperties.TotalEditingTime > 0.0)
		{
			dvn.WriteElement("TotalTime", EnumStringConverter.adba((int)(this.workbook.Worksheets.BuiltInDocumentProperties.TotalEditingTime * 60.0)));
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.CharactersWithSpaces > 0)
		{
			dvn.WriteElement("CharactersWithSpaces", EnumStringConverter.adba(this.workbook.Worksheets.BuiltInDocumentProperties.CharactersWithSpaces));
		}
		// HyperlinkBase is written only when there is both a stored entry and a non-empty value.
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Contains("HyperlinkBase") && this.workbook.Worksheets.BuiltInDocumentProperties.HyperlinkBase != string.Empty)
		{
			dvn.WriteElement("HyperlinkBase", this.workbook.Worksheets.BuiltInDocumentProperties.HyperlinkBase);
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Contains("LinksUpToDate"))
		{
			dvn.WriteElement("LinksUpToDate", this.workbook.Worksheets.BuiltInDocumentProperties.LinksUpToDate ? "true" : "false");
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Contains("SharedDoc"))
		{
			dvn.WriteElement("SharedDoc", this.workbook.Worksheets.BuiltInDocumentProperties.cgto() ? "true" : "false");
		}
		if (this.workbook.Worksheets.BuiltInDocumentProperties.Contains("HyperlinksChanged"))
		{
			dvn.WriteElement("HyperlinksChanged", this.workbook.Worksheets.BuiltInDocumentProperties.cgtn() ? "true" : "false");
		}
		// Closes the root element opened at the start.
		dvn.WriteFullEndElement();
		dvn.WriteNewLineIfIndented();
		dvn.Flush();
	}
}
