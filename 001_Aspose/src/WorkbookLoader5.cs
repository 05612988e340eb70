/*
 * Reads workbook-level markup embedded in a text document and applies it to the workbook being
 * built. LoadFromText cuts the text between a start marker and a closing end tag, wraps and
 * normalizes it, parses it and hands the root to ApplyDocument, which dispatches each child
 * element by name to document properties, workbook settings (which in turn load the sheet list),
 * defined names, sheet options or conditional formatting. Context supplies paths, load options,
 * the stream provider and the collection of linked sheet streams. Builder holds the worksheets
 * plus the current sheet and cells that later input is written to.
 */
using System;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Properties;

internal sealed class WorkbookLoader5
{
	/// <summary>
	/// Shared loading state read and updated here: source and base paths, output directory, load
	/// options, stream provider, linked streams and default-sheet activation.
	/// </summary>
	internal HtmlWorkbookLoader Context;

	/// <summary>
	/// Target of all settings; its current sheet receives top-level sheet options and formatting,
	/// and LoadWorksheets moves that current sheet.
	/// </summary>
	internal CellInputWriter Builder;

	internal WorkbookLoader5(HtmlWorkbookLoader context, CellInputWriter builder)
	{
		Context = context;
		Builder = builder;
	}

	internal void LoadFromText(string text)
	{
		Node root;
		// Nothing happens unless the start marker occurs and the text also ends with the end tag.
		int start = text.IndexOf(StringTable.Get(-301266601));
		string endTag = StringTable.Get(-301266749);
		if (start >= 0 && text.EndsWith(endTag))
		{
			// The slice runs from the marker up to, not including, the end tag; e.g. length 100,
			// marker at 10 and a 7-character tag give Substring(10, 83).
			string body = text.Substring(start, text.Length - endTag.Length - start);
			string document = WrapDocument(body);
			// The wrapped text goes through the literal replacements before parsing, so the parser
			// only sees normalized markup.
			root = DocumentHelpers.ParseText(NormalizeMarkup(document), null, false).DocumentElement();
			// When the root has this element name, its first child becomes the root so
			// ApplyDocument walks the inner elements.
			if (root.Name == StringTable.Get(-301426606))
			{
				root = root.FirstChild();
			}
			ApplyDocument(root);
		}
	}

	private void ApplyDocument(Node root)
	{
		Builder.GetWorksheets().GetWorkbook();
		// Direct children are handled once each, in document order; non-elements and unmatched
		// names are skipped.
		for (Node child = root.FirstChild(); child != null; child = child.NextSibling())
		{
			if (child.NodeType == NodeKind2.Element)
			{
				string name = child.Name;
				if (name == StringTable.Get(-301264586))
				{
					BuiltInDocumentPropertyCollection builtInProperties = Builder.GetWorksheets().BuiltInDocumentProperties;
					DocumentPropertyImporter.ApplyBuiltInProperties(child, builtInProperties);
				}
				else if (name == StringTable.Get(-301264486))
				{
					CustomDocumentPropertyCollection customProperties = Builder.GetWorksheets().CustomDocumentProperties;
					DocumentPropertyImporter.ApplyCustomProperties(child, customProperties);
				}
				else if (name == StringTable.Get(-301264611))
				{
					ApplyWorkbookSettings(child);
				}
				else if (name == StringTable.Get(-301264639))
				{
					AddDefinedName(child);
				}
				else if (name == StringTable.Get(-301264527))
				{
					// Sheet options and formatting at this level go to whatever sheet Builder
					// holds now, which depends on whether the settings element, and with it the
					// sheet list, came earlier.
					this.ApplyWorksheetOptions(child, Builder.GetCurrentSheet());
				}
				else if (name == StringTable.Get(-301264550))
				{
					ApplyConditionalFormatting(child, Builder.GetCurrentSheet(), Context.LoadOptions);
				}
			}
		}
	}

	private string NormalizeMarkup(string text)
	{
		// Six literal replacements run in sequence, each on the previous output, so reordering
		// them can change the result.
		return text.Replace(StringTable.Get(-301450335), StringTable.Get(-301224762)).Replace(StringTable.Get(-301211297), StringTable.Get(-301373166)).Replace(StringTable.Get(-301211382), StringTable.Get(-301373166)).Replace(StringTable.Get(-301264389), StringTable.Get(-301264401)).Replace(StringTable.Get(-301264417), StringTable.Get(-301264401)).Replace(StringTable.Get(-301231632), StringTable.Get(-301264441));
	}

	private string WrapDocument(string body)
	{
		// Fixed prefix and suffix text around the body let it parse as a single document.
		StringBuilder builder = new StringBuilder(StringTable.Get(-301204115));
		return builder.Append(body).Append(StringTable.Get(-301207451)).ToString();
	}

	private void ApplyWorkbookSettings(Node parent)
	{
		Workbook workbook = Builder.GetWorksheets().GetWorkbook();
		for (Node child = parent.FirstChild(); child != null; child = child.NextSibling())
		{
			if (child.NodeType == NodeKind2.Element)
			{
				string name = child.Name;
				// These flag elements only switch tabs and scroll bars off; when absent, current
				// settings are kept.
				if (name == StringTable.Get(-301264570))
				{
					workbook.Settings.ShowTabs = false;
				}
				else if (name == StringTable.Get(-301263185))
				{
					workbook.Settings.IsHScrollBarVisible = false;
				}
				else if (name == StringTable.Get(-301263223))
				{
					workbook.Settings.IsVScrollBarVisible = false;
				}
				else if (name == StringTable.Get(-301263115))
				{
					// Records that a default sheet was named and, when the element carries the
					// attribute, asks Context to activate that sheet by name.
					Context.HasDefaultSheet = true;
					string sheetName = ((NamedValueNode)child).GetAttributeValue(StringTable.Get(-301263154));
					if (sheetName != null)
					{
						Context.ActivateSheet(sheetName, null);
					}
				}
				else if (name == StringTable.Get(-301263132))
				{
					// The sheet list sits inside the settings element, so sheets exist only once
					// this child is reached.
					LoadWorksheets(child);
				}
			}
		}
	}

	private void LoadWorksheets(Node parent)
	{
		string path;
		string name;
		Worksheet sheet;
		Node entry;
		string fullPath;
		NamedValueNode item;
		StreamProviderOptions options;
		int sheetIndex;
		Node child;
		SheetType sheetType = SheetType.Worksheet;
		// sheetIndex counts sheet entries from 0 and picks which worksheet each entry fills.
		sheetIndex = -1;
		for (entry = parent.FirstChild(); entry != null; entry = entry.NextSibling())
		{
			if (entry.NodeType == NodeKind2.Element)
			{
				name = entry.Name;
				// Two element names count as sheet entries; any other child of the list is
				// ignored.
				if (name == StringTable.Get(-301263301) || name == StringTable.Get(-301263314))
				{
					sheetIndex++;
					fullPath = string.Empty;
					Stream stream = null;
					path = null;
					sheet = null;
					// Existing worksheets are reused by position and new ones appended after; e.g.
					// with 2 sheets and 3 entries, entries 0 and 1 reuse them and the third adds
					// one.
					if (sheetIndex < Builder.GetWorksheets().Count)
					{
						sheet = Builder.GetWorksheets()[sheetIndex];
					}
					else
					{
						int addedIndex = Builder.GetWorksheets().Add();
						sheet = Builder.GetWorksheets()[addedIndex];
					}
					for (child = entry.FirstChild(); child != null; child = child.NextSibling())
					{
						if (child.NodeType == NodeKind2.Element)
						{
							item = (NamedValueNode)child;
							name = item.Name;
							if (name == StringTable.Get(-301263330))
							{
								// Only the exact chart text marks a chart; other type text leaves
								// the default Worksheet.
								if (item.InnerText().Equals(StringTable.Get(-301218955)))
								{
									sheetType = SheetType.Chart;
								}
							}
							else if (name == StringTable.Get(-301263358))
							{
								path = item.GetAttributeValue(StringTable.Get(-301263154));
								// A path with the fixed prefix is only normalized; any other path
								// is resolved against the source file's folder and then against
								// BaseDirectory, which wins when both are set because it is
								// assigned last.
								if (path.StartsWith(StringTable.Get(-301439085)))
								{
									fullPath = StyleParser.NormalizeText(path);
								}
								else
								{
									string folder = string.Empty;
									// folder is the part before the last separator, preferring '/'
									// when present; e.g. "a\b/c.htm" gives "a\b" and "dir\s.htm"
									// gives "dir".
									if (path.IndexOf('/') != -1 || path.IndexOf('\\') != -1)
									{
										folder = path.Substring(0, (path.LastIndexOf('/') == -1) ? path.LastIndexOf('\\') : path.LastIndexOf('/'));
									}
									if (Context.SourceName != null)
									{
										fullPath = Path.GetDirectoryName(Context.SourceName) + StringTable.Get(-301357307) + StyleParser.NormalizeText(path);
										// OutputDirectory is the resolving folder plus the path's
										// own subfolder, with a separator after each.
										Context.OutputDirectory = Path.GetDirectoryName(Context.SourceName) + StringTable.Get(-301357307) + folder + StringTable.Get(-301357307);
									}
									if (Context.BaseDirectory != null)
									{
										fullPath = string.Concat(new string[]
										{
											Context.BaseDirectory,
											StringTable.Get(-301357307),
											StyleParser.NormalizeText(path)
										});
										Context.OutputDirectory = Context.BaseDirectory + StringTable.Get(-301357307) + folder + StringTable.Get(-301357307);
									}
								}
								options = new StreamProviderOptions();
								options.SourcePath = path;
								// A raw path starting with this prefix loses its first character
								// before it is handed to the stream provider.
								if (path.StartsWith(StringTable.Get(-301358065)))
								{
									options.SourcePath = options.SourcePath.Substring(1);
								}
								options.FullPath = fullPath;
								// The provider fills the options from the raw and resolved paths;
								// the stream it leaves there is linked to the sheet after all
								// children are read.
								Context.GetStreamProvider().InitStream(options);
								stream = options.GetStream();
							}
							else if (name == StringTable.Get(-301357869))
							{
								// HTML entities in the name text are decoded, then CreateValidName
								// adjusts it before it is set.
								string sheetName = CssValueFormatter.UnescapeHtmlEntities(item.InnerText());
								sheetName = sheet.CreateValidName(sheetName, false);
								sheet.SetName(sheetName);
							}
							else if (name == StringTable.Get(-301264527))
							{
								this.ApplyWorksheetOptions((Node)item, sheet);
							}
							else if (name == StringTable.Get(-301264550))
							{
								ApplyConditionalFormatting((Node)item, sheet, Context.LoadOptions);
							}
						}
					}
					// The type is applied only after every child is read, then reset so the next
					// entry defaults to Worksheet again.
					sheet.Type = sheetType;
					sheetType = SheetType.Worksheet;
					if (stream != null)
					{
						// The key is sheet name, '/', and the resolved path, or the raw path when
						// none was resolved; it is built after the children, so it uses the
						// sheet's final name.
						string key = (fullPath == string.Empty) ? path : fullPath;
						Context.LinkedStreams.Add(sheet.Name + "/" + key, stream);
					}
					// The first worksheet becomes current after the first entry, and after any
					// later entry while no stream has been linked yet.
					if (sheetIndex == 0 || Context.LinkedStreams.Count == 0)
					{
						Builder.SetCurrentSheet(Builder.GetWorksheets()[0]);
						Builder.SetCurrentCells(Builder.GetCurrentSheet().Cells);
					}
				}
			}
		}
		// An empty list still leaves one worksheet, made current, so later input has a target.
		if (Builder.GetWorksheets().Count == 0)
		{
			Builder.GetWorksheets().Add();
			Builder.SetCurrentSheet(Builder.GetWorksheets()[0]);
			Builder.SetCurrentCells(Builder.GetCurrentSheet().Cells);
		}
	}

	private void AddDefinedName(Node parent)
	{
		Node child;
		string name;
		string definedName = string.Empty;
		int sheetIndex = -1;
		string formula = string.Empty;
		// Name, sheet number and formula are read from children; each defaults to empty or -1 when
		// its child is absent.
		for (child = parent.FirstChild(); child != null; child = child.NextSibling())
		{
			name = child.Name;
			if (name == StringTable.Get(-301357869))
			{
				// Defined names are stored lower-cased.
				definedName = child.InnerText().ToLower();
			}
			else if (name == StringTable.Get(-301263252))
			{
				// The sheet number is 1-based in the markup; e.g. 3 becomes index 2.
				sheetIndex = EnumStringConverter.ParseInt(child.InnerText()) - 1;
			}
			else if (name == StringTable.Get(-301339006))
			{
				formula = child.InnerText();
			}
		}
		// The name is always added, even when its children were missing and the name or formula
		// stays empty.
		int nameIndex = Builder.GetWorksheets().NameList.AddName(sheetIndex, definedName);
		// Ampersand escapes in the formula text are undone before the text becomes the reference.
		Builder.GetWorksheets().NameList[nameIndex].SetRefersTo(CellInputWriter.UnescapeAmpersands(formula), false, false, false);
	}

	private void ApplyWorksheetOptions(Node parent, Worksheet sheet)
	{
		string name;
		bool frozen = false;
		int splitRow;
		int splitColumn;
		bool hasFrozenPanes = false;
		int frozenRows = 0;
		int frozenColumns = 0;
		splitRow = 0;
		splitColumn = 0;
		int activePane = 3;
		// The sheet is deselected first; no branch below selects it again.
		sheet.IsSelected = false;
		Node child = parent.FirstChild();
		// Every child node is examined, not only elements; nodes without a name are skipped.
		while (child != null)
		{
			name = child.Name;
			if (name != null)
			{
				if (name == StringTable.Get(-301263277))
				{
					// Marks this sheet active by writing its index into the parent collection.
					sheet.ParentWorksheets.ActiveSheetIndex = sheet.Index;
				}
				else if (name == StringTable.Get(-301263284))
				{
					sheet.IsGridlinesVisible = false;
				}
				else if (name == StringTable.Get(-301262936))
				{
					sheet.FirstVisibleRow = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301262900))
				{
					int firstColumn = EnumStringConverter.ParseInt(child.InnerText());
					// A negative value is ignored and keeps the current first visible column.
					if (firstColumn > -1)
					{
						sheet.FirstVisibleColumn = firstColumn;
					}
				}
				else if (name == StringTable.Get(-301263076))
				{
					// The value is divided by 15 and scaled by 72/96; e.g. 300 gives 20, then a
					// StandardHeight of 15.
					double rowHeight = CssValueFormatter.ParseDoubleInvariant(child.InnerText()) / 15.0;
					sheet.Cells.StandardHeight = rowHeight * 72.0 / 96.0;
				}
				else if (name == StringTable.Get(-301262994))
				{
					// The pane values gathered in these branches are applied together after the
					// loop, so their order among siblings does not matter.
					frozen = true;
				}
				else if (name == StringTable.Get(-301262948))
				{
					hasFrozenPanes = true;
				}
				else if (name == StringTable.Get(-301263012))
				{
					frozenRows = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301262976))
				{
					frozenColumns = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263099))
				{
					splitRow = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263034))
				{
					splitColumn = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263700))
				{
					activePane = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263621))
				{
					// The first zoom slot is set here; page break preview zoom goes to slot 1
					// below.
					sheet.GetViewState().ZoomScales[0] = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301262860))
				{
					int activeRow = EnumStringConverter.ParseInt(child.InnerText());
					sheet.SetActiveRow(activeRow);
				}
				else if (name == StringTable.Get(-301263632))
				{
					sheet.IsRowColumnHeadersVisible = false;
				}
				else if (name == StringTable.Get(-301339130))
				{
					string visibility = DocumentHelpers.Serialize(child);
					// Either of two values hides the sheet, but only when the collection has more
					// than one sheet; any other text, or a lone sheet, makes it visible.
					if ((visibility.Equals(StringTable.Get(-301263667)) || visibility.Equals(StringTable.Get(-301263821))) && sheet.ParentWorksheets.Count > 1)
					{
						sheet.IsVisible = false;
					}
					else
					{
						sheet.IsVisible = true;
					}
				}
				else if (name == StringTable.Get(-301263052))
				{
					sheet.IsPageBreakPreview = true;
				}
				else if (name == StringTable.Get(-301262888))
				{
					sheet.GetViewState().ZoomScales[1] = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263729))
				{
					ApplyPrintSettings(child, sheet);
				}
				else if (name == StringTable.Get(-301263651))
				{
					sheet.GetPageSetup().IsPercentScale = false;
				}
			}
			child = child.NextSibling();
		}
		// Panes are frozen only when the frozen flag appeared and a split row or column is
		// nonzero; e.g. split row 2, column 0 freezes, while both 0 do nothing. activePane stays 3
		// unless an element set it.
		if (frozen && (splitRow != 0 || splitColumn != 0))
		{
			SheetViewState viewState = sheet.GetViewState();
			sheet.FreezePanes(splitRow, splitColumn, frozenRows, frozenColumns);
			PaneCollection panes = viewState.EnsurePanes();
			viewState.SetFrozen(frozen);
			viewState.SetHasFrozenPanes(hasFrozenPanes);
			panes.SetActivePane((byte)activePane);
		}
	}

	private void ApplyPrintSettings(Node parent, Worksheet sheet)
	{
		// Each recognized child sets one page setup value from its text or switches a flag on;
		// nothing here switches a flag off.
		for (Node child = parent.FirstChild(); child != null; child = child.NextSibling())
		{
			if (child.NodeType == NodeKind2.Element)
			{
				string name = child.Name;
				if (name == StringTable.Get(-301263835))
				{
					sheet.GetPageSetup().FitToPagesWide = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263850))
				{
					sheet.GetPageSetup().FitToPagesTall = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263754))
				{
					sheet.GetPageSetup().Zoom = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301263774))
				{
					// The number is cast to PaperSizeType as given.
					sheet.GetPageSetup().PaperSize = (PaperSizeType)EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301376445))
				{
					sheet.GetPageSetup().PrintQuality = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301376091))
				{
					sheet.GetPageSetup().PrintQuality = EnumStringConverter.ParseInt(child.InnerText());
				}
				else if (name == StringTable.Get(-301338911))
				{
					sheet.GetPageSetup().Order = PrintOrderType.OverThenDown;
				}
				else if (name == StringTable.Get(-301263471))
				{
					sheet.GetPageSetup().BlackAndWhite = true;
				}
				else if (name == StringTable.Get(-301263395))
				{
					sheet.GetPageSetup().PrintDraft = true;
				}
				else if (name == StringTable.Get(-301263866))
				{
					sheet.GetPageSetup().PrintGridlines = true;
				}
				else if (name == StringTable.Get(-301263787))
				{
					sheet.GetPageSetup().PrintHeadings = true;
				}
				else if (name == StringTable.Get(-301263432))
				{
					// Comment and error print modes come from the text mappers below, which fall
					// back to defaults on unmatched text.
					sheet.GetPageSetup().PrintComments = ParsePrintComments(child);
				}
				else if (name == StringTable.Get(-301263453))
				{
					sheet.GetPageSetup().PrintErrors = ParsePrintErrors(child);
				}
				else if (name == StringTable.Get(-301263483))
				{
					// The flag picks header or footer; the same routine handles both.
					this.ApplyHeaderFooterPicture(child, sheet.GetPageSetup(), true);
				}
				else if (name == StringTable.Get(-301263383))
				{
					this.ApplyHeaderFooterPicture(child, sheet.GetPageSetup(), false);
				}
			}
		}
	}

	private void ApplyHeaderFooterPicture(Node parent, PageSetup pageSetup, bool isHeader)
	{
		string name;
		Picture picture;
		string source = string.Empty;
		Node child;
		char separator;
		byte[] data;
		double height;
		string fileName;
		string position = string.Empty;
		// -1 marks a height or crop value as not given; only values of 0 or more are applied after
		// the picture exists.
		height = -1.0;
		double leftCrop = -1.0;
		double topCrop = -1.0;
		double rightCrop = -1.0;
		double bottomCrop = -1.0;
		string brightness = null;
		string colorMode = null;
		string contrast = null;
		bool lockAspectRatio = false;
		// Brightness, contrast and color mode are kept as text and parsed only if a picture is
		// created.
		for (child = parent.FirstChild(); child != null; child = child.NextSibling())
		{
			name = child.Name;
			if (name == null)
			{
				continue;
			}
			if (name == StringTable.Get(-301263422))
			{
				position = child.InnerText();
			}
			else if (name == StringTable.Get(-301263587))
			{
				source = child.InnerText();
			}
			else if (name == StringTable.Get(-301263608))
			{
				height = CssValueFormatter.ParseDoubleInvariant(child.InnerText());
			}
			else if (name == StringTable.Get(-301263493))
			{
				CssValueFormatter.ParseDoubleInvariant(child.InnerText());
			}
			else if (name == StringTable.Get(-301263497))
			{
				topCrop = CssValueFormatter.ParseDoubleInvariant(child.InnerText());
			}
			else if (name == StringTable.Get(-301263519))
			{
				rightCrop = CssValueFormatter.ParseDoubleInvariant(child.InnerText());
			}
			else if (name == StringTable.Get(-301263565))
			{
				leftCrop = CssValueFormatter.ParseDoubleInvariant(child.InnerText());
			}
			else if (name == StringTable.Get(-301263551))
			{
				bottomCrop = CssValueFormatter.ParseDoubleInvariant(child.InnerText());
			}
			else if (name == StringTable.Get(-301241680))
			{
				brightness = child.InnerText();
			}
			else if (name == StringTable.Get(-301263572))
			{
				contrast = child.InnerText();
			}
			else if (name == StringTable.Get(-301263535))
			{
				colorMode = child.InnerText();
			}
			else if (name == StringTable.Get(-301241689))
			{
				lockAspectRatio = true;
			}
		}
		picture = null;
		fileName = Context.GetFileName();
		// Without a source no picture is set, so none of the formatting below applies.
		if (!string.IsNullOrEmpty(source))
		{
			if (source.StartsWith(StringTable.Get(-301439085)))
			{
				source = StyleParser.NormalizeText(source);
			}
			else
			{
				// A bare file name is looked up in a folder named after the loaded file without
				// its extension plus a fixed suffix; e.g. "C:\d\book.htm" and "img.png" give
				// "C:\d\book", suffix, separator, "img.png". Other relative paths are prefixed
				// with Context's directory.
				if (string.IsNullOrEmpty(Path.GetDirectoryName(source)) && fileName != null)
				{
					string baseName = Path.ChangeExtension(fileName, null);
					string folderSuffix = StringTable.Get(-301214411);
					separator = Path.DirectorySeparatorChar;
					source = string.Concat(new string[]
					{
						baseName,
						folderSuffix,
						separator.ToString(),
						StyleParser.NormalizeText(source)
					});
				}
				else
				{
					source = Context.GetDirectory() + source;
				}
			}
			// A missing file is retried once with the folder suffix swapped for a second fixed
			// text; if that also fails, the method returns without a picture.
			if (!File.Exists(source))
			{
				source = source.Replace(StringTable.Get(-301214411), StringTable.Get(-301241719));
			}
			if (!File.Exists(source))
			{
				return;
			}
			FileStream stream = new FileStream(source, FileMode.Open, FileAccess.Read);
			try
			{
				// The picture bytes are read into an array sized to the file length.
				data = new byte[(int)stream.Length];
				stream.Read(data, 0, (int)stream.Length);
				// One position value selects section 0 and two others select 1 and 2; any other
				// text leaves picture null, so formatting is skipped.
				if (!(position == StringTable.Get(-301214877)))
				{
					if (position == StringTable.Get(-301214888))
					{
						picture = ((!isHeader) ? pageSetup.SetFooterPicture(1, data) : pageSetup.SetHeaderPicture(1, data));
					}
					else if (position == StringTable.Get(-301214901))
					{
						picture = ((!isHeader) ? pageSetup.SetFooterPicture(2, data) : pageSetup.SetHeaderPicture(2, data));
					}
				}
				else
				{
					picture = ((!isHeader) ? pageSetup.SetFooterPicture(0, data) : pageSetup.SetHeaderPicture(0, data));
				}
			}
			finally
			{
				stream.Dispose();
			}
		}
		if (picture == null)
		{
			return;
		}
		// Height is truncated to an integer; e.g. 37.8 becomes 37.
		if (height >= 0.0)
		{
			picture.Height = (int)height;
		}
		if (height >= 0.0)
		{
			picture.Height = (int)height;
		}
		if (topCrop >= 0.0)
		{
			picture.FormatPicture.TopCrop = topCrop;
		}
		if (leftCrop >= 0.0)
		{
			picture.FormatPicture.LeftCrop = leftCrop;
		}
		if (rightCrop >= 0.0)
		{
			picture.FormatPicture.RightCrop = rightCrop;
		}
		if (bottomCrop >= 0.0)
		{
			picture.FormatPicture.BottomCrop = bottomCrop;
		}
		if (!string.IsNullOrEmpty(brightness))
		{
			// Brightness and contrast text is parsed with the invariant culture at this point.
			picture.FormatPicture.SetBrightness(CssValueFormatter.ParseDoubleInvariant(brightness));
		}
		if (!string.IsNullOrEmpty(contrast))
		{
			picture.FormatPicture.Contrast = CssValueFormatter.ParseDoubleInvariant(contrast);
		}
		if (!string.IsNullOrEmpty(colorMode))
		{
			// One mode sets both bi-level and gray, another sets gray only; any other text changes
			// neither.
			if (colorMode == StringTable.Get(-301263471))
			{
				picture.FormatPicture.IsBiLevel = true;
				picture.FormatPicture.IsGray = true;
			}
			else if (colorMode == StringTable.Get(-301241724))
			{
				picture.FormatPicture.IsGray = true;
				picture.FormatPicture.IsBiLevel = false;
			}
		}
		if (lockAspectRatio)
		{
			picture.IsLockAspectRatio = true;
		}
	}

	private static PrintErrorsType ParsePrintErrors(Node node)
	{
		// Three recognized texts give Blank, Dash or NA; anything else keeps Displayed.
		PrintErrorsType result = PrintErrorsType.PrintErrorsDisplayed;
		string text = node.InnerText();
		if (!(text == StringTable.Get(-301241612)))
		{
			if (text == StringTable.Get(-301360757))
			{
				result = PrintErrorsType.PrintErrorsDash;
			}
			else if (text == StringTable.Get(-301464441))
			{
				result = PrintErrorsType.PrintErrorsNA;
			}
		}
		else
		{
			result = PrintErrorsType.PrintErrorsBlank;
		}
		return result;
	}

	private static PrintCommentsType ParsePrintComments(Node node)
	{
		// Two recognized texts give InPlace or SheetEnd; anything else means comments are not
		// printed.
		PrintCommentsType result = PrintCommentsType.PrintNoComments;
		string text = node.InnerText();
		if (!(text == StringTable.Get(-301241632)))
		{
			if (text == StringTable.Get(-301241646))
			{
				result = PrintCommentsType.PrintSheetEnd;
			}
		}
		else
		{
			result = PrintCommentsType.PrintInPlace;
		}
		return result;
	}

	public static void ApplyConditionalFormatting(Node node, Worksheet sheet, LoadOptions options)
	{
		// The whole element is skipped unless the load filter includes conditional formatting.
		if ((options.LoadFilter.LoadDataFilterOptions & LoadDataFilterOptions.ConditionalFormatting) == 0)
		{
			return;
		}
		ConditionalFormattingCollection formattings = sheet.GetConditionalFormattings();
		// Each call adds a new formatting entry and fills it from the node, so repeated elements
		// make separate entries; the cast below throws if the node is not a NamedValueNode.
		int index = formattings.Add();
		FormatConditionCollection conditions = formattings[index];
		DocumentPropertyImporter.ApplyConditionalFormats((NamedValueNode)node, conditions, sheet);
	}
}
