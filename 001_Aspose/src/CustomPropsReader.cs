/*
 * Reads a custom document properties XML part into the workbook's custom property collection. The
 * root element is checked first, then each matching child element becomes a property. A property
 * with a short enough second attribute is created through the formula calculator, and the text of
 * its value elements is parsed according to each element's name. Other elements are skipped.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Properties;

internal sealed class CustomPropsReader
{
	private WorkbookLoadContext context;

	private CustomDocumentPropertyCollection properties;

	internal CustomPropsReader(WorkbookLoadContext loadContext)
	{
		context = loadContext;
		properties = context.SourceWorkbook.Worksheets.CustomDocumentProperties;
	}

	internal void ReadDocument(XmlTokenReader reader)
	{
		ValidateRoot(reader);
		if (reader.IsEmptyElement())
		{
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301303380))
			{
				ReadProperty(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	internal void ReadProperty(XmlTokenReader reader)
	{
		string text = reader.GetAttributeValue(StringTable.GetString(-301357850), null);
		// A property without a name, or with an empty element, is skipped entirely.
		if (string.IsNullOrEmpty(text))
		{
			reader.SkipElementContent();
			return;
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		DocumentProperty documentProperty = null;
		string text2 = reader.GetAttributeValue(StringTable.GetString(-301136598), null);
		// The attribute is used only when it is under 4096 characters; the calculator is created
		// on first use.
		if (text2 != null && text2.Length < 4096)
		{
			if (context.formulaCalculator == null)
			{
				context.InitializeCalculator();
			}
			documentProperty = properties.CreateProperty(text, text2, context.formulaCalculator);
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name != StringTable.GetString(-301150500))
			{
				string text3 = reader.ReadContentText(true);
				// Each value element is applied in turn, so when no property was created, every
				// one is added under the same name.
				SetPropertyValue(documentProperty, text, text3, name);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Dates drop one trailing Z before parsing. Three type names give ints, two give doubles, and
	/// one gives a bool that is true only on a case-insensitive match. Any failure, including empty
	/// text for a date, stores the raw text instead.
	/// </summary>
	private void SetPropertyValue(DocumentProperty property, string name, string text, string typeName)
	{
		try
		{
			if (typeName == StringTable.GetString(-301136620))
			{
				if (text[text.Length - 1] == 'Z')
				{
					text = text.Substring(0, text.Length - 1);
				}
				DateTime value = DateTimeHelper.ParseDateTimeText(text);
				if (property == null)
				{
					properties.Add(name, value);
				}
				else
				{
					property.SetValue(value);
				}
			}
			else if (typeName == StringTable.GetString(-301117824) || typeName == StringTable.GetString(-301117815) || typeName == StringTable.GetString(-301136516))
			{
				int value2 = EnumStringConverter.ParseInt(text);
				if (property == null)
				{
					properties.Add(name, value2);
				}
				else
				{
					property.SetValue(value2);
				}
			}
			else if (typeName == StringTable.GetString(-301150513) || typeName == StringTable.GetString(-301136635))
			{
				double value3 = EnumStringConverter.ParseDouble(text);
				if (property == null)
				{
					properties.Add(name, value3);
				}
				else
				{
					property.SetValue(value3);
				}
			}
			else if (typeName == StringTable.GetString(-301284133))
			{
				bool value4 = text.ToLower().Equals(StringTable.GetString(-301353507));
				if (property == null)
				{
					properties.Add(name, value4);
				}
				else
				{
					property.SetValue(value4);
				}
			}
			else if (property == null)
			{
				properties.Add(name, text);
			}
			else
			{
				property.SetValue(text);
			}
		}
		catch
		{
			if (property == null)
			{
				properties.Add(name, text);
			}
			else
			{
				property.SetValue(text);
			}
		}
	}

	private void ValidateRoot(XmlTokenReader reader)
	{
		// Escapes are left undecoded, and a root that is not the expected element throws
		// CellsException with InvalidData.
		reader.decodeEscapesInValues = false;
		reader.MoveToContent();
		if (reader.GetNodeType() != NodeKind2.Element || !(reader.GetQualifiedName() == StringTable.GetString(-301123661)))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301150522));
		}
	}
}
