/*
 * Writes one XML part that describes a workbook export. After the declaration and the root
 * element, it writes a document-properties block, a file list and a sheet list, then closes the
 * root. The layout field must be assigned before WriteContent runs, because both lists read
 * layout.Sheets. Paths added to extraFiles are listed after the sheet files. The mode field only
 * switches the value of one root attribute between two strings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Diagnostics;
using Aspose.Cells;
using Aspose.Cells.Utility;

internal sealed class WorkbookPropertiesWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Workbook workbook;

	/// <summary>
	/// Must be set before WriteContent is called. The length of its Sheets array decides how many
	/// sheet entries appear in both the file list and the sheet list.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ExportContext6 layout;

	/// <summary>
	/// Defaults to Normal; only Alternative changes the root attribute value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal TableKind mode = TableKind.Normal;

	/// <summary>
	/// Each path becomes one file entry: its id is the name without extension and its reference is
	/// the name with extension, with any folder removed.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal List<string> extraFiles = new List<string>();

	/// <summary>
	/// EntryName is fixed here, so every instance writes to the same part name.
	/// </summary>
	public WorkbookPropertiesWriter(Workbook wb)
	{
		workbook = wb;
		EntryName = StringTable.GetString(-301424762);
	}

	/// <summary>
	/// The three blocks are written in a fixed order between the root start and end. The root
	/// attributes are written first, before any child element.
	/// </summary>
	internal override void WriteContent(XmlStreamWriter xmlWriter)
	{
		xmlWriter.WriteDeclaration();
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301424875));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301380479), XmlNamespaces.Main);
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425394), StringTable.GetString(-301425290));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301424990), (mode == TableKind.Alternative) ? StringTable.GetString(-301425199) : StringTable.GetString(-301425189));
		WriteDocumentProperties(xmlWriter);
		WriteFileList(xmlWriter);
		WriteSheetList(xmlWriter);
		xmlWriter.WriteFullEndElement();
		xmlWriter.WriteNewLineIfIndented();
	}

	private void WriteDocumentProperties(XmlStreamWriter xmlWriter)
	{
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301352213));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425311), XmlNamespaces.Main);
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425327), XmlNamespaces.Secondary);
		// The title falls back to the workbook file name without its extension, and then to a
		// fixed StringTable string if that is empty too. For example, no title and FileName
		// C:\out\Report.xlsx give Report.
		string text = workbook.BuiltInDocumentProperties.Title;
		if (string.IsNullOrEmpty(text))
		{
			text = Path.GetFileNameWithoutExtension(workbook.FileName);
		}
		xmlWriter.WriteElement(StringTable.GetString(-301425342), string.IsNullOrEmpty(text) ? StringTable.GetString(-301373072) : text);
		// When Author is empty, the element is left out entirely rather than written empty.
		if (!string.IsNullOrEmpty(workbook.BuiltInDocumentProperties.Author))
		{
			xmlWriter.WriteElement(StringTable.GetString(-301428045), workbook.BuiltInDocumentProperties.Author);
		}
		// Three elements with the same name follow, told apart by one attribute value: created
		// time, last-saved time and today's date. All three use the same format string.
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301428062));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301428068), StringTable.GetString(-301428084));
		xmlWriter.WriteRawText(workbook.BuiltInDocumentProperties.CreatedTime.ToString(StringTable.GetString(-301427971)));
		xmlWriter.WriteFullEndElement();
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301428062));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301428068), StringTable.GetString(-301427988));
		xmlWriter.WriteRawText(workbook.BuiltInDocumentProperties.LastSavedTime.ToString(StringTable.GetString(-301427971)));
		xmlWriter.WriteFullEndElement();
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301428062));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301428068), StringTable.GetString(-301428015));
		// DateTime.Today is the local date at midnight, so this value changes only with the day
		// the export runs.
		xmlWriter.WriteRawText(DateTime.Today.ToString(StringTable.GetString(-301427971)));
		xmlWriter.WriteFullEndElement();
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301428025));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301379500), StringTable.GetString(-301425290));
		xmlWriter.WriteRawText(StringTable.GetString(-301424918) + VersionInfo.Version);
		xmlWriter.WriteFullEndElement();
		// A Default language code is treated as USA, so the culture element is always written from
		// a concrete country.
		CountryCode countryCode = workbook.Settings.LanguageCode;
		if (countryCode == CountryCode.Default)
		{
			countryCode = CountryCode.USA;
		}
		xmlWriter.WriteElement(StringTable.GetString(-301428181), LocaleCodeMapper.GetCultureName(LocaleCodeMapper.CountryToLcid(countryCode)));
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301428199));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301428212), StringTable.GetString(-301428099));
		xmlWriter.WriteRawText(ApplicationInfo.GetName());
		xmlWriter.WriteFullEndElement();
		// The application name is written twice: as the text of the element above and as an
		// attribute of this one.
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301426245));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301357850), StringTable.GetString(-301428117));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301426237), ApplicationInfo.GetName());
		xmlWriter.WriteFullEndElement();
		xmlWriter.WriteFullEndElement();
	}

	/// <summary>
	/// Two fixed file entries come first, then one entry per sheet, numbered from 1, then one entry
	/// per extra file. For example, with three sheets the ids are the shared prefix plus 1, 2 and
	/// 3, and the file names come from GetSheetFileName(0), (1) and (2).
	/// </summary>
	private void WriteFileList(XmlStreamWriter xmlWriter)
	{
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301424889));
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301425545));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301379500), StringTable.GetString(-301428133));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425542), StringTable.GetString(-301428144));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301424727), StringTable.GetString(-301426441));
		xmlWriter.WriteEndElement();
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301425545));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301379500), StringTable.GetString(-301424972));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425542), StringTable.GetString(-301427781));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301424727), StringTable.GetString(-301424658));
		xmlWriter.WriteEndElement();
		for (int i = 0; i < layout.Sheets.Length; i++)
		{
			int num = i + 1;
			xmlWriter.WriteSimpleElement(StringTable.GetString(-301425545));
			xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301379500), StringTable.GetString(-301426270) + num.ToString());
			xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425542), HtmlSheetExporter.GetSheetFileName(i));
			xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301424727), StringTable.GetString(-301427787));
			xmlWriter.WriteEndElement();
		}
		for (int j = 0; j < extraFiles.Count; j++)
		{
			string fileName = extraFiles[j];
			xmlWriter.WriteSimpleElement(StringTable.GetString(-301425545));
			xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301379500), Path.GetFileNameWithoutExtension(fileName));
			xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425542), Path.GetFileName(fileName));
			xmlWriter.WriteAttributeValue(StringTable.GetString(-301424727), StringTable.GetString(-301427823));
			xmlWriter.WriteEndElement();
		}
		xmlWriter.WriteFullEndElement();
	}

	/// <summary>
	/// Uses the same prefix-plus-number ids as WriteFileList, so each sheet entry here matches a
	/// file entry there. The list attribute reuses the id string of the second fixed file entry.
	/// </summary>
	private void WriteSheetList(XmlStreamWriter xmlWriter)
	{
		xmlWriter.WriteSimpleElement(StringTable.GetString(-301424784));
		xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425273), StringTable.GetString(-301424972));
		for (int i = 0; i < layout.Sheets.Length; i++)
		{
			int num = i + 1;
			xmlWriter.WriteSimpleElement(StringTable.GetString(-301425155));
			xmlWriter.WriteEscapedAttribute(StringTable.GetString(-301425169), StringTable.GetString(-301426270) + num.ToString());
			xmlWriter.WriteEndElement();
		}
		xmlWriter.WriteFullEndElement();
	}
}
