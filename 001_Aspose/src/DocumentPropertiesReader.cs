/*
 * Reads workbook document properties from an XML token stream into the workbook's custom and
 * built-in property collections. The constructor caches those two collections from the context's
 * worksheets. ReadDocumentProperties walks the children of the current element, passes one
 * recognized child (matched by lowercased qualified name) to ReadPropertyRecords, and skips every
 * other child. ReadPropertyRecords matches each child by lowercased name. Typed custom-property
 * elements are converted according to their type attribute, known metadata elements set built-in
 * properties, and unrecognized elements are skipped whole.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Properties;

internal sealed class DocumentPropertiesReader
{
	[FieldFlag]
	private WorkbookContext2 context;
	[FieldFlag]
	private WorksheetCollection worksheets;
	[FieldFlag]
	private XmlTokenReader reader;
	[FieldFlag]
	private CustomDocumentPropertyCollection customProperties;
	[FieldFlag]
	private BuiltInDocumentPropertyCollection builtInProperties;
	/// <summary>
	/// Caching the collections here means later reads write straight into the workbook that owns
	/// this context.
	/// </summary>
	internal DocumentPropertiesReader(WorkbookContext2 w)
	{
		this.context = w;
		worksheets = w.Workbook.Worksheets;
		customProperties = worksheets.CustomDocumentProperties;
		builtInProperties = worksheets.BuiltInDocumentProperties;
	}

	internal void ReadDocumentProperties(XmlTokenReader xmlReader)
	{
		reader = xmlReader;
		// An empty element has no children to walk, so it is skipped and the method returns at
		// once.
		if (xmlReader.IsEmptyElement())
		{
			xmlReader.SkipElementContent();
			return;
		}
		// Positions on the element itself, then Read steps inside it so that the loop visits its
		// children rather than the container.
		xmlReader.MoveToContent();
		xmlReader.Read();
		while (DocumentHelpers.AdvanceToStart(xmlReader))
		{
			
			// Names are lowercased before comparison, so the case of element names in the stream
			// does not affect matching.
			string elementName = xmlReader.GetQualifiedName().ToLower();
			if (elementName == StringTable.GetString(-301426245))
			{
				ReadPropertyRecords(xmlReader);
			}
			else
			{
				xmlReader.SkipElementContent();
			}
		}
	}

	internal void ReadPropertyRecords(XmlTokenReader xmlReader)
	{
		reader = xmlReader;
		if (xmlReader.IsEmptyElement())
		{
			xmlReader.SkipElementContent();
			return;
		}
		// Unlike the outer method, there is no MoveToContent call here, so the reader must already
		// be on this element's start.
		xmlReader.Read();
		while (DocumentHelpers.AdvanceToStart(xmlReader))
		{
			xmlReader.GetPrefix();
			string name = xmlReader.GetQualifiedName();
			string elementName = name.ToLower();
			if (elementName == StringTable.GetString(-301304799))
			{
				// A missing name or type attribute comes back as null. A null type takes the
				// plain-string branch below.
				string propertyName =xmlReader.GetAttributeValue(StringTable.GetString(-301357850), null);
				string propertyType =xmlReader.GetAttributeValue(StringTable.GetString(-301334395), null);
				string propertyValue =xmlReader.ReadElementText();
				// An element with empty text adds no custom property, whatever its type.
				if (String.IsNullOrEmpty(propertyValue))
					continue;

				if (propertyType == null)
					customProperties.Add(propertyName, propertyValue);
				else if (propertyType == StringTable.GetString(-301406199))
				{
					double d =EnumStringConverter.ParseDouble(propertyValue);
					customProperties.Add(propertyName, d);
				}
				else if (propertyType ==StringTable.GetString(-301425420))
				{
					DateTime dt =ConversionHelper.ParseDateTime(propertyValue);
					customProperties.Add(propertyName, dt);
				}
				else if (propertyType == StringTable.GetString(-301406203))
				{
					// The text is parsed as elapsed time, then converted to a DateTime using the
					// workbook's 1904 date setting. A value that fails either step is dropped and
					// no property is added.
					try
					{
						DateTime dt = Aspose.Cells.CellsHelper.GetDateTimeFromDouble( ConversionHelper.ParseElapsedTime(propertyValue), context.Workbook.Settings.Date1904);
						customProperties.Add(propertyName, dt);
					}
					catch
					{
					}
				}
				else if (propertyType ==StringTable.GetString(-301353481))
				{
					// The stored boolean is true only when the text equals that one string
					// exactly. Any other text, including a different casing, gives false.
					customProperties.Add(propertyName, (propertyValue == StringTable.GetString(-301353507)));
				}
				else
				{
					customProperties.Add(propertyName, propertyValue);
				}
			}
			else if (elementName == StringTable.GetString(-301304832))
			{
				string creator =xmlReader.ReadElementText();
				builtInProperties.Author = creator;
			}
			else if (elementName == StringTable.GetString(-301352220))
			{
				string lastsaveby =xmlReader.ReadElementText();
				builtInProperties.LastSavedBy = lastsaveby;
			}
			else if (elementName == StringTable.GetString(-301424788))
			{
				string subject =xmlReader.ReadElementText();
				builtInProperties.Subject = subject;
			}
			else if (elementName == StringTable.GetString(-301304810))
			{
				string keys =xmlReader.ReadElementText();
				builtInProperties.Keywords = keys;
			}
			else if (elementName == StringTable.GetString(-301426609))
			{
				string title =xmlReader.ReadElementText();
				builtInProperties.Title = title;
			}
			else if (elementName == StringTable.GetString(-301424802))
			{
				string comments =xmlReader.ReadElementText();
				builtInProperties.Comments = comments;
			}
			else if (elementName == StringTable.GetString(-301304726))
			{
				string screateddate =xmlReader.ReadElementText();
				// Empty text leaves CreatedUniversalTime at its previous value.
				if (String.IsNullOrEmpty(screateddate))
					continue;
				builtInProperties.CreatedUniversalTime = DateTimeHelper.ParseDateTimeText(screateddate);
			}
			else if (elementName == StringTable.GetString(-301425420))
			{
				string smodifieddate =xmlReader.ReadElementText();
				if (String.IsNullOrEmpty(smodifieddate))
					continue;
				// A last-saved date that fails to parse does not stop the read. If logging is
				// enabled, the raw text is logged, and the property keeps its previous value.
				try
				{
					builtInProperties.LastSavedUniversalTime = DateTimeHelper.ParseDateTimeText(smodifieddate);
				}
				catch
				{
					if (ExceptionFormatter.ShouldLog())
					{
						ExceptionFormatter.LogMessage(StringTable.GetString(-301334445) + smodifieddate);
					}
				}
			}
			else if (elementName == StringTable.GetString(-301304738))
			{
				string sprintdate =xmlReader.ReadElementText();
				builtInProperties.LastPrintedUniversalTime = DateTimeHelper.ParseDateTimeText(sprintdate);
			}
			else if (elementName == StringTable.GetString(-301428117))
			{
				string app =xmlReader.ReadElementText();
				builtInProperties.NameOfApplication = app;
			}
			else if (elementName == StringTable.GetString(-301304755) || elementName == StringTable.GetString(-301304394))
			{
				string val =xmlReader.ReadElementText();
				// These two elements are stored as string custom properties under the
				// original-case qualified name, not the lowercased name used for matching.
				customProperties.Add(name, val);
			}
			else
			{
				// Unrecognized elements are skipped together with their content, so the loop
				// resumes at the next sibling.
				xmlReader.SkipElementContent();
			}
		}
	}
}
