/*
 * Copies document properties between the workbook held by workbookLoader and a SpreadsheetPackage.
 * ExtractPackage reads built-in then custom properties into a new package, stopping at five
 * entries unless loadAll is set, and gathers content-type properties only under loadAll.
 * ApplyPackage goes the other way: it empties the workbook's three property collections and
 * rebuilds them from the package, updating built-ins whose names match, adding other entries as
 * typed custom properties, and re-adding the package's content-type entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Cells;
using Aspose.Cells.Properties;
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Document;

internal sealed class SpreadsheetMetadataConverter
{
	private readonly WorkbookLoader workbookLoader;

	private readonly bool loadAll;

	public SpreadsheetMetadataConverter(WorkbookLoader workbookLoader, bool loadAll)
	{
		this.workbookLoader = workbookLoader;
		this.loadAll = loadAll;
	}

	/// <summary>
	/// The five-entry check runs before each property, so with eight eligible built-ins the first
	/// five fill the package and the custom loop stops at once.
	/// </summary>
	public SpreadsheetPackage ExtractPackage()
	{
		BuiltInDocumentPropertyCollection builtInDocumentProperties = workbookLoader.GetDocument().BuiltInDocumentProperties;
		CustomDocumentPropertyCollection customDocumentProperties = workbookLoader.GetDocument().CustomDocumentProperties;
		ContentTypePropertyCollection contentTypeProperties = workbookLoader.ContentTypeProperties;
		SpreadsheetPackage spreadsheetPackage2 = new SpreadsheetPackage();
		for (int i = 0; i < ((CollectionBase<DocumentProperty>)builtInDocumentProperties).Count; i++)
		{
			if (!loadAll && spreadsheetPackage2.Count >= 5)
			{
				break;
			}
			DocumentProperty documentProperty = ((DocumentPropertyCollection)builtInDocumentProperties)[i];
			// Generated names are skipped and a repeated built-in name keeps its first value;
			// custom properties below are added without this check, leaving repeats to SetValue.
			if (!documentProperty.IsGeneratedName && !spreadsheetPackage2.Contains(documentProperty.Name))
			{
				object value = documentProperty.Value;
				spreadsheetPackage2.SetValue(documentProperty.Name, value);
			}
		}
		foreach (DocumentProperty item in (CollectionBase<DocumentProperty>)customDocumentProperties)
		{
			if (!loadAll && spreadsheetPackage2.Count >= 5)
			{
				break;
			}
			object value2 = item.Value;
			spreadsheetPackage2.SetValue(item.Name, value2);
		}
		List<ContentTypeProperty> list = new List<ContentTypeProperty>();
		// Without loadAll the package still gets a content-type package, just an empty one.
		if (loadAll)
		{
			foreach (ContentTypeProperty item2 in (CollectionBase<ContentTypeProperty>)contentTypeProperties)
			{
				list.Add(item2);
			}
		}
		spreadsheetPackage2.ContentTypeProperties = new SpreadsheetContentTypePackage(new ContentTypePropertyConverter().ToSpreadsheetProperties(list.ToArray()));
		return spreadsheetPackage2;
	}

	public bool ApplyPackage(SpreadsheetPackage a)
	{
		if (a == null)
		{
			throw new ArgumentNullException(StringTable.GetTagName(-510290989));
		}
		// All three collections are cleared before writing, so the workbook ends up reflecting the
		// package rather than a merge with its old properties.
		BuiltInDocumentPropertyCollection builtInDocumentProperties = workbookLoader.GetDocument().BuiltInDocumentProperties;
		CustomDocumentPropertyCollection customDocumentProperties = workbookLoader.GetDocument().CustomDocumentProperties;
		ContentTypePropertyCollection contentTypeProperties = workbookLoader.ContentTypeProperties;
		((CollectionBase<DocumentProperty>)builtInDocumentProperties).Clear();
		((CollectionBase<DocumentProperty>)customDocumentProperties).Clear();
		((CollectionBase<ContentTypeProperty>)contentTypeProperties).Clear();
		// For Xlt and Excel97To2003 workbooks, the built-in named by this StringTable entry is set
		// to an empty string when the package does not supply it.
		if (workbookLoader.GetDocument().FileFormat == Aspose.Cells.FileFormatType.Xlt || workbookLoader.GetDocument().FileFormat == Aspose.Cells.FileFormatType.Excel97To2003)
		{
			if (!a.Contains(StringTable.GetTagName(-510287605)))
			{
				((DocumentPropertyCollection)builtInDocumentProperties)[StringTable.GetTagName(-510287605)].Value = string.Empty;
			}
		}
		foreach (MetadataProperty item in a)
		{
			PropertyValue value = item.Value;
			if (value == null)
			{
				continue;
			}
			// Nested content-type packages are skipped here and written from
			// a.ContentTypeProperties at the end.
			if (value.RawValue is SpreadsheetContentTypePackage)
			{
				continue;
			}
			// A name that resolves to a built-in updates it; any other name becomes a custom
			// property.
			DocumentProperty documentProperty = ((DocumentPropertyCollection)builtInDocumentProperties)[item.Name];
			if (documentProperty != null)
			{
				// A value is written only when its metadata type matches the built-in's type and
				// conversion yields a value; an Integer value for a Double built-in, for example,
				// is ignored without error.
				switch (documentProperty.Type)
				{
				case Aspose.Cells.Properties.PropertyType.DateTime:
					if (value.Type == MetadataPropertyType.DateTime)
					{
						DateTime? dateTime = value.ToStruct<DateTime>();
						if (dateTime.HasValue)
						{
							// Only built-in dates are relabelled as UTC; custom dates below keep
							// their kind.
							documentProperty.Value = ToUtc(dateTime.Value);
						}
					}
					break;
				case Aspose.Cells.Properties.PropertyType.Double:
					if (value.Type == MetadataPropertyType.Double)
					{
						double? num4 = value.ToStruct<double>();
						if (num4.HasValue)
						{
							documentProperty.Value = num4.Value;
						}
					}
					break;
				case Aspose.Cells.Properties.PropertyType.Number:
					if (value.Type == MetadataPropertyType.Integer)
					{
						int? num3 = value.ToStruct<int>();
						if (num3.HasValue)
						{
							documentProperty.Value = num3.Value;
						}
					}
					break;
				case Aspose.Cells.Properties.PropertyType.String:
					if (value.Type == MetadataPropertyType.String)
					{
						documentProperty.Value = value.ToClass<string>();
					}
					break;
				case Aspose.Cells.Properties.PropertyType.Boolean:
					if (value.Type == MetadataPropertyType.Boolean)
					{
						bool? arg = value.ToStruct<bool>();
						if (arg.HasValue)
						{
							documentProperty.Value = arg.Value;
						}
					}
					break;
				case Aspose.Cells.Properties.PropertyType.Blob:
				{
					if (value.Type == MetadataPropertyType.ByteArray)
					{
						byte[] array = value.ToArray<byte>();
						if (array != null)
						{
							documentProperty.Value = array;
						}
					}
					break;
				}
				}
			}
			else
			{
				switch (value.Type)
				{
				case MetadataPropertyType.Boolean:
				{
					bool? num2 = value.ToStruct<bool>();
					if (num2.HasValue)
					{
						customDocumentProperties.Add(item.Name, num2.Value);
					}
					break;
				}
				case MetadataPropertyType.DateTime:
				{
					DateTime? dateTime2 = value.ToStruct<DateTime>();
					if (dateTime2.HasValue)
					{
						customDocumentProperties.Add(item.Name, dateTime2.Value);
					}
					break;
				}
				case MetadataPropertyType.Double:
				{
					double? num5 = value.ToStruct<double>();
					if (num5.HasValue)
					{
						customDocumentProperties.Add(item.Name, num5.Value);
					}
					break;
				}
				case MetadataPropertyType.Integer:
				{
					int? num4 = value.ToStruct<int>();
					if (num4.HasValue)
					{
						customDocumentProperties.Add(item.Name, num4.Value);
					}
					break;
				}
				case MetadataPropertyType.String:
					customDocumentProperties.Add(item.Name, value.ToClass<string>());
					break;
				// Types without their own case, such as ByteArray, are stored as custom string
				// properties via ToString.
				default:
					customDocumentProperties.Add(item.Name, value.ToString());
					break;
				}
			}
		}
		// Each entry is re-added with a string value and its own SpreadsheetPropertyType.
		foreach (SpreadsheetContentTypeProperty item2 in a.ContentTypeProperties.ToList())
		{
			contentTypeProperties.Add(item2.Name, item2.Value.ToClass<string>(), item2.SpreadsheetPropertyType);
		}
		// Returns true whenever it completes; failures surface as exceptions.
		return true;
	}

	/// <summary>
	/// Relabels the kind without shifting the clock: 10:00 Local stays 10:00, now marked Utc.
	/// </summary>
	private DateTime ToUtc(DateTime a)
	{
		return DateTime.SpecifyKind(a, DateTimeKind.Utc);
	}
}
