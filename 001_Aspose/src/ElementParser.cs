/*
 * Reads a list of PictureFormatSettings from XML using XmlTokenReader. ReadItems checks the root
 * and walks its children, passing each matching non-empty child to ReadItem. ReadItem keeps an
 * item only when its name attribute is one of a fixed set. It then reads the nested elements:
 * ReadProperties fills crop, colour and flag values, and another element sets lockAspectRatio.
 * Numeric attributes go through ParseNumber.
 */
using System.Collections;
using Aspose.Cells;

internal sealed class ElementParser
{
	public ElementParser()
	{
	}

	[BoolFlag(true)]
	internal ArrayList ReadItems(XmlTokenReader reader)
	{
		this.CheckRoot(reader);
		// An empty root returns null rather than an empty list, so callers must handle both.
		if (reader.IsEmptyElement())
		{
			return null;
		}
		ArrayList arrayList = new ArrayList();
		reader.Read();
		// Every branch moves the reader forward, so the loop stops at the parent's end element.
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301264466) && !reader.IsEmptyElement())
			{
				PictureFormatSettings value = this.ReadItem(reader);
				// ReadItem returns null for items whose name was rejected, and those items are
				// dropped.
				if (value != null)
				{
					arrayList.Add(value);
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		return arrayList;
	}

	private PictureFormatSettings ReadItem(XmlTokenReader reader)
	{
		PictureFormatSettings settings = new PictureFormatSettings();
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301379500))
				{
					string text = reader.GetValue();
					// The name is kept only if it equals one of 18 fixed strings. Otherwise it
					// stays null and the item is skipped below.
					if (text != null
						&& (text == StringTable.GetString(-301453461) || text == StringTable.GetString(-301253270)
						|| text == StringTable.GetString(-301152461) || text == StringTable.GetString(-301152470)
						|| text == StringTable.GetString(-301152479) || text == StringTable.GetString(-301152488)
						|| text == StringTable.GetString(-301152489) || text == StringTable.GetString(-301152510)
						|| text == StringTable.GetString(-301152387) || text == StringTable.GetString(-301152408)
						|| text == StringTable.GetString(-301152421) || text == StringTable.GetString(-301152426)
						|| text == StringTable.GetString(-301152447) || text == StringTable.GetString(-301153101)
						|| text == StringTable.GetString(-301153107) || text == StringTable.GetString(-301153121)
						|| text == StringTable.GetString(-301153143) || text == StringTable.GetString(-301153029)))
					{
						settings.name = text;
					}
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301208447))
				{
					settings.style = reader.ReadValueString();
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301153035))
				{
					settings.relativeSize = reader.ReadValueBool(false);
				}
			}
			// Moves the reader from the attributes back to the element before its content is read.
			reader.ResetToRoot();
		}
		if (settings.name == null)
		{
			// The whole element is skipped so the reader is past it when null is returned.
			reader.SkipElementContent();
			return null;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.GetString(-301253166))
			{
				this.ReadProperties(reader, settings);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301153064))
			{
				// The attribute is read before SkipElementContent moves past the element. If it is
				// missing, lockAspectRatio keeps its earlier value.
				ContextState attribute = reader.GetAttributeNode(StringTable.GetString(-301133692), null);
				reader.SkipElementContent();
				if (attribute != null)
				{
					settings.lockAspectRatio = attribute.ToBoolean(false);
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// Consumes the item's end element so the caller's loop continues at the next sibling.
		reader.SkipNode();
		return settings;
	}

	[BoolFlag(true)]
	private void ReadProperties(XmlTokenReader reader, PictureFormatSettings settings)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				if (reader.GetQualifiedName() == StringTable.GetString(-301153067))
				{
					settings.title = reader.ReadValueString();
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301426609))
				{
					settings.caption = reader.ReadValueString();
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301133460))
				{
					settings.topCrop = ElementParser.ParseNumber(reader.GetValue());
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301133474))
				{
					settings.bottomCrop = ElementParser.ParseNumber(reader.GetValue());
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301133491))
				{
					settings.leftCrop = ElementParser.ParseNumber(reader.GetValue());
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301132098))
				{
					settings.rightCrop = ElementParser.ParseNumber(reader.GetValue());
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301132133))
				{
					settings.brightness = ElementParser.ParseNumber(reader.GetValue());
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301132114))
				{
					settings.contrast = ElementParser.ParseNumber(reader.GetValue());
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301153035))
				{
					// This attribute may also appear on the item itself. Because properties are
					// read later, this value wins when both are present.
					settings.relativeSize = reader.ReadValueBool(false);
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301132150))
				{
					settings.isGray = reader.ReadValueBool(false);
				}
				else if (reader.GetQualifiedName() == StringTable.GetString(-301132038))
				{
					settings.isBiLevel = reader.ReadValueBool(false);
				}
			}
			reader.ResetToRoot();
		}
		reader.SkipElementContent();
	}

	/// <summary>
	/// One suffix divides the number by 65536 and another multiplies it by 0.01; in both cases the
	/// last character is removed first. Examples: "131072" with the first suffix gives 2.0, and
	/// "50" with the second gives 0.5. A null value or a parse failure is caught and returns 0.
	/// </summary>
	internal static double ParseNumber(string value)
	{
		double result = 0.0;
		try
		{
			if (value.EndsWith(StringTable.GetString(-301285976)))
			{
				value = value.Substring(0, value.Length - 1);
				result = EnumStringConverter.ParseDouble(value) / 65536.0;
			}
			else if (value.EndsWith(StringTable.GetString(-301423968)))
			{
				value = value.Substring(0, value.Length - 1);
				result = EnumStringConverter.ParseDouble(value) * 0.01;
			}
			else
			{
				result = EnumStringConverter.ParseDouble(value);
			}
		}
		catch
		{
		}
		return result;
	}

	private void CheckRoot(XmlTokenReader reader)
	{
		reader.MoveToContent();
		// Throws CellsException InvalidData unless the current node is the expected root element.
		if (reader.GetNodeType() != NodeKind2.Element || !(reader.GetQualifiedName() == StringTable.GetString(-301381404)))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.GetString(-301153087));
		}
	}
}
