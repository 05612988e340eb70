/*
 * Loads an XML part of extended document properties into the built-in property collection of the
 * workbook held by the load context. ReadProperties first checks the root element and throws if it
 * is wrong. It returns at once on an empty root and otherwise walks the child elements, matching
 * each qualified name against a StringTable string and assigning the matching property. Integer
 * elements go through ReadIntValue, whose -1 result leaves the property untouched. Boolean
 * elements go through ReadBoolValue. Non-element nodes and unrecognised elements are skipped.
 */
using System;

internal sealed class DocumentPropertiesReader2
{
	private WorkbookLoadContext context;

	internal DocumentPropertiesReader2(WorkbookLoadContext s)
	{
		context = s;
	}

	internal void ReadProperties(XmlTokenReader dr)
	{
		CheckRootElement(dr);
		if (dr.IsEmptyElement())
			return;

		string elementName;
		Aspose.Cells.Properties.BuiltInDocumentPropertyCollection properties = context.SourceWorkbook.Worksheets.BuiltInDocumentProperties;

		// Cleared before the loop, so after loading it is true only if this part contains the
		// heading element, whatever value it held before.
		properties.HasHeadingPairs = false;

		dr.Read();
		while (dr.GetNodeType() != NodeKind2.XmlDocument)
		{
			dr.MoveToContent();
			// Every branch consumes the current node, either by reading its text or by skipping
			// it, so the reader keeps moving forward through the children.
			if (dr.GetNodeType() != NodeKind2.XmlElement)
			{
				dr.SkipElementContent();
				continue;
			}

			elementName = dr.GetQualifiedName();
			if (elementName == StringTable.GetString(-301135970))
			{
				properties.NameOfApplication = dr.ReadElementText();
			}
			else if (elementName == StringTable.GetString(-301135891))
			{
				int security = ReadIntValue(dr);
				if (security != -1)
					properties.SetSecurity(security);
			}
			else if (elementName == StringTable.GetString(-301253563))
			{
				properties.Manager = dr.ReadElementText();
			}
			else if (elementName == StringTable.GetString(-301253193))
			{
				properties.Company = dr.ReadElementText();
			}
			else if (elementName == StringTable.GetString(-301136850))
			{
				properties.HyperlinkBase = dr.ReadElementText();
			}
			else if (elementName == StringTable.GetString(-301136878))
			{
				properties.LinksUpToDate = ReadBoolValue(dr);
			}
			else if (elementName == StringTable.GetString(-301135874))
			{
				properties.Version = dr.ReadElementText();
			}
			else if (elementName == StringTable.GetString(-301136761))
			{
				int characters = ReadIntValue(dr);
				if (characters != -1)
					properties.Characters = characters;
			}
			else if (elementName == StringTable.GetString(-301136670))
			{
				int paragraphs = ReadIntValue(dr);
				if (paragraphs != -1)
					properties.Paragraphs = paragraphs;
			}
			else if (elementName == StringTable.GetString(-301136737))
			{
				int pages = ReadIntValue(dr);
				if (pages != -1)
					properties.Pages = pages;
			}
			else if (elementName == StringTable.GetString(-301136757))
			{
				int words = ReadIntValue(dr);
				if (words != -1)
					properties.Words = words;
			}
			else if (elementName == StringTable.GetString(-301136650))
			{
				int lines = ReadIntValue(dr);
				if (lines != -1)
					properties.Lines = lines;
			}
			else if (elementName == StringTable.GetString(-301136687))
			{
				// The value is read as minutes and divided by 60.0, so an element holding 90
				// stores 1.5.
				int minutes = ReadIntValue(dr);
				if (minutes != -1)
					properties.TotalEditingTime = minutes / 60.0;
			}
			else if (elementName == StringTable.GetString(-301135917))
			{
				properties.ScaleCrop = ReadBoolValue(dr);
			}
			else if (elementName == StringTable.GetString(-301136890))
			{
				properties.SetShared(ReadBoolValue(dr));
			}
			else if (elementName == StringTable.GetString(-301136722))
			{
				properties.Template = dr.ReadElementText();
			}
			else if (elementName == StringTable.GetString(-301136703))
			{
				int charactersWithSpaces = ReadIntValue(dr);
				if (charactersWithSpaces != -1)
					properties.CharactersWithSpaces = charactersWithSpaces;
			}
			else if (elementName == StringTable.GetString(-301135933))
			{
				// Only the presence of this element is recorded; its content is skipped without
				// being parsed.
				properties.HasHeadingPairs = true;
				dr.SkipElementContent();
			}
			else if (elementName == StringTable.GetString(-301136778))
			{
				properties.SetLinksChanged(ReadBoolValue(dr));
			}
			else
			{
				dr.SkipElementContent();
			}
		}
	}

	[BoolFlag(true)]
	private int ReadIntValue(XmlTokenReader dr)
	{
		// -1 doubles as "no value". Any exception from ParseInt yields -1, and text that really
		// parses to -1 looks the same, so callers skip the property in both cases.
		int val = -1;
		string v = dr.ReadElementText();
		try
		{
			val = EnumStringConverter.ParseInt(v);
		}
		catch
		{
			val = -1;
		}
		return val;
	}

	private bool ReadBoolValue(XmlTokenReader dr)
	{
		return EnumStringConverter.ParseBoolFlag(dr.ReadElementText(), true);
	}

	private void CheckRootElement(XmlTokenReader dr)
	{
		dr.MoveToContent();
		// Thrown when the first content node is not an element or when its qualified name differs
		// from the expected root name.
		if (dr.GetNodeType() != NodeKind2.XmlElement || dr.GetQualifiedName() != StringTable.GetString(-301123661))
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301150582));
	}
}
