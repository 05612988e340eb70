/*
 * Reads XML sections of a worksheet into caches that belong to one WorksheetPart, which the
 * constructor takes once from the load context's source workbook. Each top-level reader fills one
 * cache: ReadSheetProperties fills the format store, ReadSheetFormat the book store, ReadSheetView
 * the sheet cache and ReadSheetLayout the style cache. Nested readers append a new record object
 * to a list and then read that element's children into it. Most element names are first split by
 * length and then compared only with the StringTable keys of that length; unmatched or null names
 * are skipped. SkipHeader works on raw bytes, and its starting offset comes from the style cache's
 * Length, which ReadSheetLayout sets, so the order of these calls matters.
 */
using System;
internal sealed class WorksheetReader2
{
	private WorkbookLoadContext context;
	/// <summary>
	/// Every cache that the readers write into comes from this part, so all calls on one instance
	/// fill the same part.
	/// </summary>
	private WorksheetPart part;

	internal WorksheetReader2(WorkbookLoadContext loadContext)
	{
		context = loadContext;
		// GetPart is called only here, so the caches fetched later through GetFormatCache,
		// GetBookCache, GetSheetCache and GetStyleCache all come from this part.
		part = context.SourceWorkbook.Worksheets.GetPart();
	}

	/// <summary>
	/// Returns the index just past the '&gt;' that closes the element opening at start, by counting
	/// depth: '&lt;' followed by another byte raises it, and '&lt;/' or a lone '/' lowers it. For
	/// example, "&lt;a&gt;&lt;/a&gt;" from 0 goes to depth 1 at "&lt;a", back to 0 at "&lt;/", and
	/// returns 7. For "&lt;a/&gt;" the '/' at index 2 lowers the depth and the method returns 4.
	/// </summary>
	private int FindElementEnd(byte[] data, int start)
	{
		int depth = 0;
		for (int i = start; i < data.Length; i++)
		{
			if (data[i] == 60)
			{
				// Steps past '<' to test the byte after it for '/'; a '<' in the last byte counts
				// as an opening tag.
				i++;
				if (i < data.Length && data[i] == 47)
				{
					depth--;
				}
				else
				{
					depth++;
				}
			}
			else if (data[i] == 47)
			{
				depth--;
			}
			// When start is on neither '<' nor '/', depth is already zero after the first byte, so
			// the method returns just past the next '>'.
			if (depth == 0)
			{
				// The inner scan starts at the current byte. If no '>' is left, i reaches the end,
				// the outer loop stops as well, and the method returns data.Length.
				for (; i < data.Length; i++)
				{
					if (data[i] == 62)
					{
						return i + 1;
					}
				}
			}
		}
		// Reached when the depth never comes back to zero, or when no '>' follows the point where
		// it does.
		return data.Length;
	}

	internal void SkipHeader(byte[] data)
	{
		int start = 72;
		// The base offset is the style cache's Length when that is nonzero and 4096 otherwise.
		// With the two bytes added next, a Length of 100 gives a scan start of 102, and a Length
		// of zero gives 4098.
		start = (int)((part.GetStyleCache().Length != 0L) ? part.GetStyleCache().Length : 4096);
		start += 2;
		FindElementEnd(data, start);
	}

	/// <summary>
	/// A null reader returns at once. An empty root element reads nothing and skips nothing.
	/// Otherwise each child's value is written into the format store, and nested lists are handed
	/// to the helper readers.
	/// </summary>
	internal void ReadSheetProperties(XmlTokenReader reader)
	{
		if (reader == null)
		{
			return;
		}
		FormatStore store = part.GetFormatCache();
		reader.MoveToContent();
		if (!reader.IsEmptyElement())
		{
			reader.Read();
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				string name = reader.GetQualifiedName();
				if (name == null)
				{
					reader.SkipElementContent();
					continue;
				}
				// The name length picks a group of keys, so each name is compared with at most
				// four StringTable entries. A name whose length matches no group is skipped.
				int length = name.Length;
				if (length != 5)
				{
					if (length != 8)
					{
						if (length != 9)
						{
							if (length != 10)
							{
								if (length != 14)
								{
									if (length != 15)
									{
										if (length != 17)
										{
											if (length != 21)
											{
												if (length != 23)
												{
													// The same key is read as an int ReadBufferSize in
													// ReadSheetLayout; here the value is parsed to a
													// long.
													if (length == 24 && name == StringTable.Get(-301147515))
													{
														store.NumericId = EnumStringConverter.ToLong(reader.ReadContentText());
														reader.SkipElementContent();
													}
													else
													{
														reader.SkipElementContent();
													}
												}
												else if (name == StringTable.Get(-301147538))
												{
													// Only text that matches this entry clears IsLinked;
													// any other text sets it. IsEnabled and IsLocked
													// follow the same rule.
													if (reader.ReadContentText() == StringTable.Get(-301353503))
													{
														store.IsLinked = false;
													}
													else
													{
														store.IsLinked = true;
													}
													reader.SkipElementContent();
												}
												else
												{
													reader.SkipElementContent();
												}
											}
											else if (name == StringTable.Get(-301147646))
											{
												// ReadValueBool gets false as its fallback, unlike
												// the text comparisons used for the other flags.
												store.IsScaled = reader.ReadValueBool(false);
												reader.SkipElementContent();
											}
											else
											{
												reader.SkipElementContent();
											}
										}
										else if (name == StringTable.Get(-301147622))
										{
											// This is the opposite rule: only a match with this
											// second entry sets IsShared, and any other text
											// clears it. IsChanged uses the same rule.
											if (reader.ReadContentText() == StringTable.Get(-301353507))
											{
												store.IsShared = true;
											}
											else
											{
												store.IsShared = false;
											}
											reader.SkipElementContent();
										}
										else
										{
											reader.SkipElementContent();
										}
									}
									else if (name == StringTable.Get(-301147576))
									{
										if (reader.ReadContentText() == StringTable.Get(-301353507))
										{
											store.IsChanged = true;
										}
										else
										{
											store.IsChanged = false;
										}
										reader.SkipElementContent();
									}
									else
									{
										reader.SkipElementContent();
									}
								}
								else if (name == StringTable.Get(-301147214))
								{
									if (reader.ReadContentText() == StringTable.Get(-301353503))
									{
										store.IsEnabled = false;
									}
									else
									{
										store.IsEnabled = true;
									}
									reader.SkipElementContent();
								}
								else
								{
									reader.SkipElementContent();
								}
							}
							else if (name == StringTable.Get(-301147452))
							{
								// Nested readers have no SkipElementContent after them here, so
								// the caller relies on ReadValues, ReadSheetData and
								// ReadStyleIndexes to move past their own element.
								ReadValues(reader, store);
							}
							else if (name == StringTable.Get(-301147605))
							{
								ReadSheetData(reader, store);
							}
							else if (name == StringTable.Get(-301147435))
							{
								store.Owner = reader.ReadContentText();
								reader.SkipElementContent();
							}
							else if (name == StringTable.Get(-301147418))
							{
								store.Source = reader.ReadContentText();
								reader.SkipElementContent();
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						else if (name == StringTable.Get(-301147149))
						{
							ReadStyleIndexes(reader, store);
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					else if (name == StringTable.Get(-301147227))
					{
						store.Label = reader.ReadContentText();
						reader.SkipElementContent();
					}
					else if (name == StringTable.Get(-301147242))
					{
						if (reader.ReadContentText() == StringTable.Get(-301353503))
						{
							store.IsLocked = false;
						}
						else
						{
							store.IsLocked = true;
						}
						reader.SkipElementContent();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
				else if (name == StringTable.Get(-301147257))
				{
					// This calls the string overload of ValueTypeMapper.Map, whereas ReadRow
					// parses an int first and maps that.
					store.FieldType = ValueTypeMapper.Map(reader.ReadContentText());
					reader.SkipElementContent();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
	}

	/// <summary>
	/// Checks IsEmptyElement before MoveToContent, unlike ReadRow. An empty element is skipped
	/// whole and adds no rows, and each child that matches the row key goes to ReadRow.
	/// </summary>
	internal void ReadSheetData(XmlTokenReader reader, FormatStore store)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.MoveToContent();
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301147165))
			{
				ReadRow(reader, store);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// An empty row element adds nothing. Otherwise a new Element is appended to the store's rows
	/// before its children are read, so it stays in the list even when some children are missing;
	/// those fields keep their defaults.
	/// </summary>
	internal void ReadRow(XmlTokenReader reader, FormatStore store)
	{
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		Element element = new Element();
		store.GetRows().Add(element);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			string text = reader.GetQualifiedName();
			if (text != null)
			{
				int length = text.Length;
				// Dispatch is by name length, with groups 2, 4, 5, 8, 13, 15 and 19; any other
				// length is skipped.
				if (length != 2)
				{
					if (length != 4)
					{
						if (length != 5)
						{
							if (length != 8)
							{
								if (length != 13)
								{
									if (length != 15)
									{
										if (length != 19)
										{
											reader.SkipElementContent();
										}
										else if (text == StringTable.Get(-301147355))
										{
											element.PrimaryText = reader.ReadContentText();
											reader.SkipElementContent();
										}
										else if (text == StringTable.Get(-301147389))
										{
											element.SecondaryText = reader.ReadContentText();
											reader.SkipElementContent();
										}
										else
										{
											reader.SkipElementContent();
										}
									}
									else if (text == StringTable.Get(-301147341))
									{
										element.Level = EnumStringConverter.ToInt(reader.ReadContentText());
										reader.SkipElementContent();
									}
									else
									{
										reader.SkipElementContent();
									}
								}
								else if (text == StringTable.Get(-301147185))
								{
									element.Index = EnumStringConverter.ToInt(reader.ReadContentText());
									reader.SkipElementContent();
								}
								else
								{
									reader.SkipElementContent();
								}
							}
							else if (text == StringTable.Get(-301147287))
							{
								element.Owner = reader.ReadContentText();
								reader.SkipElementContent();
							}
							else if (text == StringTable.Get(-301147302))
							{
								// The cells child goes to ReadRowCells, which appends one
								// RecordOptions2 per non-empty cell to this Element.
								ReadRowCells(reader, element);
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						else if (text == StringTable.Get(-301147181))
						{
							// The text is parsed to an int first, and the int overload of Map
							// converts it to the Type value.
							int num = EnumStringConverter.ToInt(reader.ReadContentText());
							element.Type = ValueTypeMapper.Map(num);
							reader.SkipElementContent();
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					else if (text == StringTable.Get(-301357869))
					{
						// The same key fills format.Name in ReadFormatEntries.
						element.Name = reader.ReadContentText();
						reader.SkipElementContent();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
				else if (text == StringTable.Get(-301405704))
				{
					element.Id = reader.ReadContentText();
					reader.SkipElementContent();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Uses the same empty check and loop as ReadSheetData. The child key it accepts is also the
	/// one that selects view entries in ReadSheetView.
	/// </summary>
	internal void ReadRowCells(XmlTokenReader reader, Element element)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.MoveToContent();
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301147317))
			{
				ReadCell(reader, element);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Matches the four names directly, with no length dispatch. A RecordOptions2 is appended to
	/// the element's records only when the cell element is not empty, and it is added before its
	/// fields are read.
	/// </summary>
	internal void ReadCell(XmlTokenReader reader, Element element)
	{
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		RecordOptions2 options = new RecordOptions2();
		element.GetRecords().Add(options);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			string text = reader.GetQualifiedName();
			// This first key is the one read as entry.name in ReadViewEntries.
			if (!(text == StringTable.Get(-301293969)))
			{
				if (text == StringTable.Get(-301147974))
				{
					options.Path = reader.ReadContentText();
					reader.SkipElementContent();
				}
				else if (text == StringTable.Get(-301147992))
				{
					// Shares its key with entry.checksum in ReadViewEntries, and both are parsed
					// to long; Priority shares its key with entry.createdTicks there.
					options.Timestamp = EnumStringConverter.ToLong(reader.ReadContentText());
					reader.SkipElementContent();
				}
				else if (text == StringTable.Get(-301251629))
				{
					options.Priority = EnumStringConverter.ToInt(reader.ReadContentText());
					reader.SkipElementContent();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				options.Name = reader.ReadContentText();
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Each matching child adds one int to the store's style index list, in document order.
	/// Repeated values are kept as separate entries.
	/// </summary>
	internal void ReadStyleIndexes(XmlTokenReader reader, FormatStore store)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.MoveToContent();
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301148004))
			{
				int value = EnumStringConverter.ToInt(reader.ReadContentText());
				store.GetStyleIndexes().Add(value);
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Collects the text of each matching child, unconverted, into the store's value list in
	/// document order.
	/// </summary>
	internal void ReadValues(XmlTokenReader reader, FormatStore store)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.MoveToContent();
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301148019))
			{
				store.GetValues().Add(reader.ReadContentText());
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// The book cache is fetched before the null check, and a null reader then returns without
	/// reading. Each matching child becomes one CellFormat through ReadFormatEntries.
	/// </summary>
	internal void ReadSheetFormat(XmlTokenReader reader)
	{
		BookStore store = part.GetBookCache();
		if (reader == null)
		{
			return;
		}
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301147907))
			{
				ReadFormatEntries(reader, store);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Appends a new CellFormat to the BookStore before reading its children; an empty element adds
	/// nothing.
	/// </summary>
	internal void ReadFormatEntries(XmlTokenReader reader, BookStore store)
	{
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		CellFormat format = new CellFormat();
		store.Add(format);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			string text = reader.GetQualifiedName();
			if (text != null)
			{
				int length = text.Length;
				// Length groups 4, 8, 10, 12, 14 and 16 select the candidate keys, and any other
				// length is skipped.
				if (length != 4)
				{
					if (length != 8)
					{
						if (length != 10)
						{
							if (length != 12)
							{
								if (length != 14)
								{
									if (length != 16)
									{
										reader.SkipElementContent();
									}
									else if (text == StringTable.Get(-301148123))
									{
										format.DefaultText = reader.ReadContentText();
										reader.SkipElementContent();
									}
									else
									{
										reader.SkipElementContent();
									}
								}
								else if (text == StringTable.Get(-301148110))
								{
									format.DisplayText = reader.ReadContentText();
									reader.SkipElementContent();
								}
								else
								{
									reader.SkipElementContent();
								}
							}
							else if (text == StringTable.Get(-301147955))
							{
								format.Category = reader.ReadContentText();
								reader.SkipElementContent();
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						else if (text == StringTable.Get(-301147923))
						{
							format.Code = reader.ReadContentText();
							reader.SkipElementContent();
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					else if (text == StringTable.Get(-301147940))
					{
						format.Id = EnumStringConverter.ToLong(reader.ReadContentText());
						reader.SkipElementContent();
					}
					else if (text == StringTable.Get(-301263422))
					{
						format.Language = reader.ReadContentText();
						reader.SkipElementContent();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
				else if (text == StringTable.Get(-301357869))
				{
					format.Name = reader.ReadContentText();
					reader.SkipElementContent();
				}
				else
				{
					reader.SkipElementContent();
				}
				// This continue bypasses the SkipElementContent below, so that call runs only for
				// a null name.
				continue;
			}
			reader.SkipElementContent();
		}
	}

	/// <summary>
	/// Built like ReadSheetFormat, but it fills the sheet cache with one FileEntryHeader for each
	/// matching child.
	/// </summary>
	internal void ReadSheetView(XmlTokenReader reader)
	{
		ItemCollection5 items = part.GetSheetCache();
		if (reader == null)
		{
			return;
		}
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			if (reader.GetQualifiedName() == StringTable.Get(-301147317))
			{
				ReadViewEntries(reader, items);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	internal void ReadViewEntries(XmlTokenReader reader, ItemCollection5 items)
	{
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// The header is added to the collection before its fields are read, so fields with no
		// matching child keep their defaults.
		FileEntryHeader entry = new FileEntryHeader();
		items.Add(entry);
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			string text = reader.GetQualifiedName();
			if (text != null)
			{
				int length = text.Length;
				if (length != 4)
				{
					if (length != 6)
					{
						if (length != 13)
						{
							if (length != 16)
							{
								reader.SkipElementContent();
							}
							else if (text == StringTable.Get(-301148041))
							{
								entry.compressedSize = EnumStringConverter.ToLong(reader.ReadContentText());
								reader.SkipElementContent();
							}
							else if (text == StringTable.Get(-301148146))
							{
								entry.modifiedTicks = EnumStringConverter.ToLong(reader.ReadContentText());
								reader.SkipElementContent();
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						else if (text == StringTable.Get(-301147992))
						{
							entry.checksum = EnumStringConverter.ToLong(reader.ReadContentText());
							reader.SkipElementContent();
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					else if (text == StringTable.Get(-301148072))
					{
						// Only a match with this entry clears isCompressed; any other text sets
						// it.
						if (reader.ReadContentText() == StringTable.Get(-301353503))
						{
							entry.isCompressed = false;
						}
						else
						{
							entry.isCompressed = true;
						}
						reader.SkipElementContent();
					}
					else if (text == StringTable.Get(-301148085))
					{
						entry.uncompressedSize = EnumStringConverter.ToLong(reader.ReadContentText());
						reader.SkipElementContent();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
				else if (text == StringTable.Get(-301293969))
				{
					entry.name = reader.ReadContentText();
					reader.SkipElementContent();
				}
				else if (text == StringTable.Get(-301251629))
				{
					entry.createdTicks = EnumStringConverter.ToLong(reader.ReadContentText());
					reader.SkipElementContent();
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Fills the style cache. The Length stored here is the base offset SkipHeader reads, so
	/// running this first moves where that scan starts.
	/// </summary>
	internal void ReadSheetLayout(XmlTokenReader reader)
	{
		ExportOptions2 options = part.GetStyleCache();
		if (reader == null)
		{
			return;
		}
		reader.MoveToContent();
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			reader.MoveToContent();
			string name = reader.GetQualifiedName();
			if (name != null)
			{
				int length = name.Length;
				if (length != 5)
				{
					if (length != 8)
					{
						if (length != 9)
						{
							if (length != 13)
							{
								if (length != 14)
								{
									if (length != 16)
									{
										if (length != 24)
										{
											reader.SkipElementContent();
										}
										else if (name == StringTable.Get(-301147515))
										{
											options.ReadBufferSize = EnumStringConverter.ToInt(reader.ReadContentText());
											reader.SkipElementContent();
										}
										else
										{
											reader.SkipElementContent();
										}
									}
									else if (name == StringTable.Get(-301147675))
									{
										if (reader.ReadContentText() == StringTable.Get(-301353503))
										{
											options.isLocked = false;
										}
										else
										{
											options.isLocked = true;
										}
										reader.SkipElementContent();
									}
									else if (name == StringTable.Get(-301148146))
									{
										options.Size = EnumStringConverter.ToLong(reader.ReadContentText());
										reader.SkipElementContent();
									}
									else
									{
										reader.SkipElementContent();
									}
								}
								else if (name == StringTable.Get(-301147214))
								{
									if (reader.ReadContentText() == StringTable.Get(-301353503))
									{
										options.isEncrypted = false;
									}
									else
									{
										options.isEncrypted = true;
									}
									reader.SkipElementContent();
								}
								else if (name == StringTable.Get(-301147762))
								{
									// SkipHeader reads this Length back; if it stays zero,
									// SkipHeader falls back to an offset of 4096.
									options.Length = EnumStringConverter.ToLong(reader.ReadContentText());
									reader.SkipElementContent();
								}
								else
								{
									reader.SkipElementContent();
								}
							}
							else if (name == StringTable.Get(-301147663))
							{
								options.Version = EnumStringConverter.ToInt(reader.ReadContentText());
								reader.SkipElementContent();
							}
							else
							{
								reader.SkipElementContent();
							}
						}
						else if (name == StringTable.Get(-301147746))
						{
							if (reader.ReadContentText() == StringTable.Get(-301353503))
							{
								options.isVisible = false;
							}
							else
							{
								options.isVisible = true;
							}
							reader.SkipElementContent();
						}
						else if (name == StringTable.Get(-301147730))
						{
							// Parsed as an unsigned int through ToUInt, unlike the long checksum
							// in ReadViewEntries.
							options.Checksum = EnumStringConverter.ToUInt(reader.ReadContentText());
							reader.SkipElementContent();
						}
						else
						{
							reader.SkipElementContent();
						}
					}
					else if (name == StringTable.Get(-301147940))
					{
						options.Offset = EnumStringConverter.ToLong(reader.ReadContentText());
						reader.SkipElementContent();
					}
					else if (name == StringTable.Get(-301147287))
					{
						options.Identifier = reader.ReadContentText();
						reader.SkipElementContent();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
				else if (name == StringTable.Get(-301148090))
				{
					if (reader.ReadContentText() == StringTable.Get(-301353503))
					{
						options.isCompressed = false;
					}
					else
					{
						options.isCompressed = true;
					}
					reader.SkipElementContent();
				}
				else if (name == StringTable.Get(-301147726))
				{
					// Unlike the other branches, no SkipElementContent follows here;
					// ReadElementInt takes 0 as its fallback.
					options.Count = reader.ReadElementInt(0);
				}
				else
				{
					reader.SkipElementContent();
				}
				// The continue keeps the SkipElementContent below for null names only.
				continue;
			}
			reader.SkipElementContent();
		}
	}
}
