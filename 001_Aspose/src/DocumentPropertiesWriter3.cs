/*
 * Moves workbook document properties between two property-set streams of a compound file and the
 * built-in and custom property collections. ReadProperties opens each stream by name, parses it
 * with gmu and passes every parsed entry to LoadProperties, which picks a key and converts
 * revision and edit-time values. WriteProperties runs the reverse. ClassifyProperties sorts each
 * collection entry into one of three DocumentPropertySet instances by owner, and
 * AddSheetNameProperties appends sheet-name entries. Each group of sets is then serialized into a
 * memory stream stored under the same stream names. The set fields are filled only during
 * WriteProperties, so one write must finish before another begins.
 */
using System;
using Aspose.Cells.Properties;
using System.IO;
using Aspose.Cells;

/// <summary>
/// Loads and saves document properties
/// </summary>
internal sealed class DocumentPropertiesWriter3
{
	[FieldFlag]private WorksheetCollection worksheets;
	[FieldFlag]private BuiltInDocumentPropertyCollection builtInProperties;
	[FieldFlag]private CustomDocumentPropertyCollection customProperties;
	private DocumentPropertySet summarySet;
	private DocumentPropertySet docSummarySet;
	private DocumentPropertySet userDefinedSet;

	/// <summary>
	/// Zero point for edit-time values: on read the stored date minus this value gives minutes, and
	/// on write the minutes are added back to it.
	/// </summary>
	private static readonly DateTime FileTimeEpoch = new DateTime(1601, 1, 1);

	/// <summary>
	/// Loads DocumentProperties from a compound file.
	/// </summary>
	/// <param name="root"></param>
	/// <param name="wb"></param>
	/// <param name="cdpc"></param>
	internal void ReadProperties(CompoundStorage root, BuiltInDocumentPropertyCollection wb, CustomDocumentPropertyCollection cdpc)
	{
		// cgtg is cleared here and set again by LoadProperties only if the document-summary stream
		// holds entry 0x0c or 0x0d; WriteProperties reads it to decide whether to rebuild the
		// sheet-name entries.
		builtInProperties = wb;
		wb.cgtg = false;
		customProperties = cdpc;

		//The built-in properties
		try
		{
			// Every failure is swallowed, so a missing or unreadable stream leaves the collections
			// with whatever was loaded before the error.
			System.IO.Stream stream = root.OpenStream(StringTable.xjd(-301379677));
			if (stream != null)
			{
				this.ReadSummaryInformation(stream);
			}
		}
		catch
		{
		}

		//The user defined properties.
		try
		{
			System.IO.Stream stream = root.OpenStream(StringTable.xjd(-301379703));
			if (stream != null)
			{
				ReadDocumentSummaryInformation(stream);
			}
		}
		catch (Exception)
		{
			//When it comes here, the user defined properties are not found.
		}
	}

	private void ReadSummaryInformation(System.IO.Stream stream)
	{
		// Only the first section of this stream is loaded; any further sections are ignored.
		gmu set = new gmu(stream);
		if (set.bcvu().Count > 0)
		{
			LoadProperties(set.bcvu()[0].GetProperties(), builtInProperties, PropertyOwner.Summary);
		}
	}

	private void ReadDocumentSummaryInformation(System.IO.Stream stream)
	{
		gmu set = new gmu(stream);
		if (set.bcvu().Count > 0)
		{
			// Section 0 feeds the built-in collection and section 1, when present, the custom one.
			LoadProperties(set.bcvu()[0].GetProperties(), builtInProperties, PropertyOwner.DocumentSummary);
		}
		if (set.bcvu().Count > 1)
		{
			LoadProperties(set.bcvu()[1].GetProperties(), customProperties, PropertyOwner.UserDefined);
		}
	}
	[BoolFlag(true)]
	private static void LoadProperties(EntryList4 puis, DocumentPropertyCollection wb, PropertyOwner fmtid)
	{
		for (int i = 0; i < puis.Count; i++)
		{
			NamedItem puit = puis[i];
			string key;

			// Built-in entries get a name from cgtj by index, and custom entries keep their stored
			// name; a null key is replaced below by a generated one.
			switch (fmtid)
			{
				case PropertyOwner.Summary:
					key = BuiltInDocumentPropertyCollection.cgtj(puit.Index, fmtid);
					{
						switch ((eeo)puit.Index)
						{
							case eeo.RevisionNumber:
								{
									if ((string)puit.Value == string.Empty)
										continue;

									int n;
									try
									{
										// A non-numeric revision becomes 0; the int stored here is
										// turned back into a string by ClassifyProperties.
										n = int.Parse((string)puit.Value);
									}
									catch (Exception)
									{
										n = 0;
									}
									puit.Value = n;
									break;
								}
							case eeo.EditTime: // transit FILETIME to DateTime
								{
									// Example: a stored date of 1601-01-01 02:30 becomes 150.0
									// minutes.
									TimeSpan ts = (DateTime)puit.Value - FileTimeEpoch;
									puit.Value = ts.TotalMinutes;
									break;
								}
						}
						break;
					}
				case PropertyOwner.DocumentSummary:
					{
						switch (puit.Index)
						{
							case 0x0c:
								{
									// Entries 0x0c and 0x0d are never stored; they only set cgtg,
									// and AddSheetNameProperties rebuilds them from the current
									// sheets on write.
									if (!(wb is BuiltInDocumentPropertyCollection))
									{
										continue;
									}
									((BuiltInDocumentPropertyCollection)wb).cgtg = true;
									continue;
								}

							case 0x0d:
								{
									if (!(wb is BuiltInDocumentPropertyCollection))
									{
										continue;
									}
									((BuiltInDocumentPropertyCollection)wb).cgtg = true;
									continue;
								}

							default:
								{
									key = BuiltInDocumentPropertyCollection.cgtj(puit.Index, fmtid);
									break;
								}
						}
						break;
					}
				case PropertyOwner.UserDefined:
					key = puit.Name;
					break;
				default:
					throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301927486));
			}

			bool isGeneratedName = false;
			if (key == null)
			{
				// A generated key joins the owner number and the entry index; isGeneratedName
				// makes ClassifyProperties write such entries without a name.
				key = StringTable.xjd(-301927641) + NumberFormatter.FormatInt((int)fmtid) + StringTable.xjd(-301356944) + NumberFormatter.FormatInt(puit.Index);
				isGeneratedName = true;
			}

			wb.cgvd(fmtid, puit.Index, key, puit.Value, isGeneratedName);
		}
	}

	/// <summary>
	/// Produces UTF-16LE bytes followed by two zero bytes; for example, "ab" yields 6 bytes.
	/// </summary>
	internal static byte[] ToUnicodeBytes(string s)
	{
		byte[] buf = System.Text.Encoding.Unicode.GetBytes(s);
		byte[] tmp = new byte[buf.Length + 2];
		Array.Copy(buf, tmp, buf.Length);
		return tmp;
	}

	/// <summary>
	/// Converts DocumentPropertySets back to Binary 
	/// </summary>
	[BoolFlag(true)]
	internal void WriteProperties(WorksheetCollection worksheets, CompoundStorage root)
	{
		this.worksheets = worksheets;
		BuiltInDocumentPropertyCollection dpc = worksheets.BuiltInDocumentProperties;
		CustomDocumentPropertyCollection cdpc = worksheets.CustomDocumentProperties;
		string hyperlinkBase = null;

		builtInProperties = dpc;

		// The hyperlink base is taken out of the built-in collection for the write and, if
		// non-empty, added as a custom entry of Unicode bytes; both changes are undone after the
		// streams are stored.
		if (dpc.Contains(StringTable.xjd(-301136850)))
		{
			hyperlinkBase = dpc.HyperlinkBase;
			dpc.Remove(StringTable.xjd(-301136850));

			if (!string.IsNullOrEmpty(hyperlinkBase))
			{
				cdpc.Remove(StringTable.xjd(-301136511));
				// Write property for compatibility that saved by other programs.
				cdpc.cguk(StringTable.xjd(-301136511), ToUnicodeBytes(hyperlinkBase));
			}
		}
		customProperties = cdpc;
		gmu si = new gmu();
		summarySet = new DocumentPropertySet(DocumentPropertySet.SummaryInfoFormatId);
		si.bcvu().Add(summarySet);
		gmu dsi = new gmu();
		docSummarySet = new DocumentPropertySet(DocumentPropertySet.DocSummaryFormatId);
		dsi.bcvu().Add(docSummarySet);
		userDefinedSet = new DocumentPropertySet(DocumentPropertySet.UserDefinedFormatId);
		dsi.bcvu().Add(userDefinedSet);

		// Custom properties are classified after the hyperlink entry was added to them, so it
		// lands in the user-defined set.
		ClassifyProperties(builtInProperties);
		ClassifyProperties(customProperties);
		this.AddSheetNameProperties();
		// An empty user-defined set is dropped, so the second stream then carries only the
		// document-summary section.
		if (userDefinedSet.GetProperties().Count == 0)
		{
			dsi.bcvu().Remove(userDefinedSet);
		}
		System.IO.MemoryStream ms0 = new System.IO.MemoryStream();
		si.bcvu(ms0);
		// Both streams are stored under the same names that ReadProperties opens.
		root[StringTable.xjd(-301379677)] = ms0;

		System.IO.MemoryStream ms1 = new System.IO.MemoryStream();
		dsi.bcvu(ms1);
		root[StringTable.xjd(-301379703)] = ms1;

		if (!string.IsNullOrEmpty(hyperlinkBase))
		{
			dpc.HyperlinkBase = hyperlinkBase;
			cdpc.Remove(StringTable.xjd(-301136511));
		}
	}

	private void AddSheetNameProperties()
	{
		if (!builtInProperties.cgtg)
		{
			return;
		}

		// Entry 0x0d gets the sheet names in order, and 0x0c gets a two-item array of a table
		// string and the sheet count.
		string[] sheetNames = new string[worksheets.Count];
		for (int i = 0; i < sheetNames.Length; i++)
		{
			sheetNames[i] = worksheets[i].Name;
		}

		docSummarySet.GetProperties().Add(new NamedItem(0x0d, null, sheetNames));
		docSummarySet.GetProperties().Add(new NamedItem(0x0c, null, new object[] { StringTable.xjd(-301136029), sheetNames.Length }));
	}

	/// <summary>
	/// Classifies the DocumentProperties into DocumentPropertiesMap and UserDefinedPropertiesMap.
	/// </summary>
	[BoolFlag(true)]
	private void ClassifyProperties(DocumentPropertyCollection dpc)
	{
		foreach (DocumentProperty v in dpc)
		{
			object value;
			// The owner decides the target set; any other owner throws CellsException.
			switch (v.cgva())
			{
				case PropertyOwner.Summary:
					{
						value = v.Value;
						// Revision numbers go out as strings and edit times as dates offset from
						// FileTimeEpoch, reversing LoadProperties.
						switch ((eeo)v.cgux())
						{
							case eeo.RevisionNumber:
								{
									value = value.ToString();
									break;
								}
							case eeo.EditTime: // transit DateTime to FILETIME
								{
									TimeSpan ts = TimeSpan.FromMinutes((double)value);
									value = FileTimeEpoch + ts;
									break;
								}
						}

						summarySet.GetProperties().Add(new NamedItem((int)v.cgux(), null, value));
						break;
					}
				case PropertyOwner.DocumentSummary:
					docSummarySet.GetProperties().Add(new NamedItem((int)v.cgux(), null, v.Value));
					break;
				case PropertyOwner.UserDefined:
					{
						string name = null;
						if (!v.IsGeneratedName)
						{
							name = v.Name;
						}
						userDefinedSet.GetProperties().Add(new NamedItem((int)v.cgux(), name, v.Value));
						break;
					}
				default:
					throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301927680));
			}
		}
	}
}
