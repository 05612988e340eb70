/*
 * Turns image-bearing HTML nodes and cell background values into pictures or embedded cell images
 * on the current worksheet during HTML import. DrawPicture reads the target size and the id, src,
 * name and title attributes. Without ids it resolves one source through a chain: a cached anchor
 * stream, base64 data, a provider-loaded source, a rooted file, then a path relative to the base
 * directory. With ids it adds one picture per cached anchor record. All of this shares rowIndex,
 * columnIndex, currentSheet, CachedStyles and the pending link text, and a placed picture may grow
 * the current row and column and pad the text buffer. ApplyCellBackground follows a similar chain
 * to set a cell's embedded image or gradient fill, and the remaining methods move the row cursor
 * and carry a single-row area's style down.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed partial class CellInputWriter
{
	/// <summary>
	/// Returns the last picture it added, or null when no source is usable, when a rooted file is
	/// missing, or when the stream provider asks to skip. It moves rowIndex and columnIndex and
	/// sets several writer flags along the way, so callers must treat it as advancing the write
	/// position.
	/// </summary>
	internal Picture DrawPicture(HtmlNode node, HtmlNode styleNode)
	{
		// Negative indices are clamped to 0 because every Add call below uses them as the
		// picture's top-left cell.
		if (rowIndex < 0)
		{
			rowIndex = 0;
		}
		if (columnIndex < 0)
		{
			columnIndex = 0;
		}
		Picture picture = null;
		AlignmentRule alignment = CellStyler.bokw(styleNode);
		// These stay at -100000 unless alignment gives a value, and they are passed to
		// ParseLengthPixels as the base for the width and height text below.
		int baseWidth = -100000;
		int baseHeight = -100000;
		if (alignment != null)
		{
			if (alignment.bccw() != null)
			{
				baseWidth = (int)CssValueFormatter.ParseLengthPixels(-100000.0, alignment.bccw(), -1);
			}
			if (alignment.bccx() != null)
			{
				baseHeight = (int)CssValueFormatter.ParseLengthPixels(-100000.0, alignment.bccx(), -1);
			}
		}
		string widthText = node.buqm;
		string heightText = node.buqn;
		// -1 marks a size that was not given. Later steps treat a value of 0 or less as absent
		// when resizing, and a negative value as a cue to copy the last picture's size.
		int width = -1;
		if (widthText != null)
		{
			width = (int)CssValueFormatter.ParseLengthPixels(baseWidth, widthText, -1);
		}
		int height = -1;
		if (heightText != null)
		{
			height = (int)CssValueFormatter.ParseLengthPixels(baseHeight, heightText, -1);
		}
		// For an image sitting directly in td > tr > tbody > table, the write position is taken
		// from the span record in node.buqs. The row counter is then moved back by rwt() before
		// anything is placed.
		if (node.buqc != null && node.buqc.buqh == ElementKind.Td && node.buqc.buqc != null && node.buqc.buqc.buqh == ElementKind.Tr && node.buqc.buqc.buqc != null && node.buqc.buqc.buqc.buqh == ElementKind.Tbody && node.buqc.buqc.buqc.buqc != null && node.buqc.buqc.buqc.buqc.buqh == ElementKind.Table)
		{
			FindSpanAnchor(node);
			node.buqs.rwp = true;
			columnIndex = node.buqs.rws();
			rowIndex = node.buqs.rwr();
			AdvanceRows(node, -node.buqs.rwt());
			ImportContext.bdiv = true;
		}
		string idList = null;
		string source = null;
		string name = null;
		string backgroundImage = null;
		string positionX = null;
		string positionY = null;
		string title = null;
		bool noRepeat = false;
		// Only these attributes are read and all others are ignored. css-rich-data is stored in
		// LinkTarget rather than on the picture.
		foreach (CssDeclaration item in node.buqb)
		{
			string attributeName = item.biqj();
			switch (attributeName)
			{
			case "id":
				idList = item.biqk();
				continue;
			case "src":
				source = item.biqk();
				continue;
			case "name":
				name = item.biqk();
				continue;
			case "title":
				title = item.biqk();
				continue;
			case "css-rich-data":
				LinkTarget = item.biqk();
				continue;
			}
		}
		// The inline style is parsed only for the background values used by the crop step and for
		// PlaceInCell. noRepeat is true only for the exact text no-repeat.
		if (node.buqj != null)
		{
			SettingsParser parser = new SettingsParser();
			parser.SetSourceText(node.buqj);
			foreach (CssDeclaration declaration in parser.ParseAll())
			{
				string propertyName = declaration.biqj();
				switch (propertyName)
				{
				case "background-image":
					backgroundImage = declaration.biqk();
					continue;
				case "background-position-x":
					positionX = declaration.biqk();
					continue;
				case "background-position-y":
					positionY = declaration.biqk();
					continue;
				case "background-repeat":
					noRepeat = declaration.biqk() == "no-repeat";
					continue;
				}
			}
		}
		// A missing src or a url(...) value returns null before any picture is added to the sheet.
		if (source == null || source.StartsWith("url("))
		{
			return null;
		}
		if (source.StartsWith("islpath") && source.IndexOf('\\') > -1)
		{
			source = source.Replace('\\', '/');
		}
		bool isPlaceholder = false;
		// With no id list, exactly one picture is resolved from src, and the first matching branch
		// below wins.
		if (idList == null)
		{
			if (currentSheet == null)
			{
				SetCurrentSheet(Worksheets[0]);
			}
			// A pending anchor record may be waiting in CachedStyles. It is removed here so it
			// applies to this picture only and not to the next one.
			AnchorRecord anchor = (AnchorRecord)CachedStyles["czpxoainaio"];
			StreamProviderOptions streamProviderOptions = null;
			if (anchor != null)
			{
				CachedStyles.Remove("czpxoainaio");
			}
			// Inline style is applied to the anchor, creating a fresh record if needed, so its
			// offsets can reposition the picture later.
			if (node.buqj != null)
			{
				if (anchor == null)
				{
					anchor = new AnchorRecord();
				}
				anchor.ApplyOptions(node.buqj, -100000);
			}
			// An image stream already held by the anchor takes priority over src, and the stream
			// is closed once the picture has been added.
			if (anchor != null && anchor.GetImageStream() != null)
			{
				int pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, anchor.GetImageStream());
				picture = currentSheet.ciyo[pictureIndex];
				anchor.GetImageStream().Close();
			}
			else if (ImageLoader.IsSvgString(source))
			{
				// Only the text after the first comma is base64-decoded, so any prefix before it
				// is dropped.
				System.IO.MemoryStream dataStream = new System.IO.MemoryStream(System.Convert.FromBase64String(source.Substring(source.IndexOf(',') + 1)));
				try
				{
					int pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, dataStream);
					picture = currentSheet.ciyo[pictureIndex];
				}
				finally
				{
					((System.IDisposable)dataStream).Dispose();
				}
			}
			else if (FormulaParser5.ltm(source))
			{
				streamProviderOptions = new StreamProviderOptions();
				picture = LoadPictureFromSource(source, streamProviderOptions);
			}
			else if (System.IO.Path.IsPathRooted(source))
			{
				// A rooted path that does not exist returns null at once, without the placeholder
				// used for other failures.
				if (!System.IO.File.Exists(source))
				{
					return picture;
				}
				int pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, source);
				picture = currentSheet.ciyo[pictureIndex];
			}
			else
			{
				// The base directory is normalised to forward slashes and a trailing slash. For
				// example, C:\docs with img/a.png becomes C:/docs/img/a.png.
				string baseDir = ImportContext.bdmx();
				if (baseDir != null)
				{
					baseDir = baseDir.Replace('\\', '/');
				}
				if (baseDir != null && !baseDir.EndsWith("/") && !baseDir.EndsWith("\\"))
				{
					baseDir += "/";
				}
				if (baseDir == null)
				{
					baseDir = string.Empty;
				}
				string fullPath = baseDir + source;
				if (System.IO.File.Exists(fullPath))
				{
					int pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, baseDir + source);
					picture = currentSheet.ciyo[pictureIndex];
				}
				else
				{
					// When the file is missing, a cached stream is looked up by the full path (for
					// cflt or CHM input) or by bare file name after ResolveEmbeddedRef (for cflu).
					// A miss falls through to the stream provider.
					if (loadOptions.cflt() || loadOptions.LoadFormat == LoadFormat.Chm)
					{
						if (CachedStyles.ContainsKey(fullPath))
						{
							System.IO.Stream cachedStream = (System.IO.Stream)CachedStyles[fullPath];
							int pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, cachedStream);
							picture = currentSheet.ciyo[pictureIndex];
						}
					}
					else if (loadOptions.cflu())
					{
						fullPath = FilePathMapper.ResolveEmbeddedRef(fullPath);
						fullPath = System.IO.Path.GetFileName(fullPath);
						if (CachedStyles.ContainsKey(fullPath))
						{
							System.IO.Stream cachedStream = (System.IO.Stream)CachedStyles[fullPath];
							int pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, cachedStream);
							picture = currentSheet.ciyo[pictureIndex];
						}
					}
					if (picture == null)
					{
						streamProviderOptions = new StreamProviderOptions();
						picture = LoadPictureFromSource(fullPath, streamProviderOptions);
					}
				}
			}
			// If every source failed and the provider did not ask to skip, an empty placeholder
			// spanning 10 rows and 5 columns is added, and the source text is recorded on it with
			// ceds.
			if (picture == null)
			{
				if (streamProviderOptions.ResourceLoadingType == ResourceLoadingType.Skip)
				{
					return picture;
				}
				picture = currentSheet.cjaw().AddPicture(rowIndex, columnIndex, rowIndex + 10, columnIndex + 5, (System.IO.Stream)null);
				isPlaceholder = true;
				picture.ceds(source);
			}
			if (picture != null)
			{
				picture.cegr = alignment;
				// When only one dimension is given, the other is scaled to keep the aspect ratio.
				// For a 200x100 picture with height 50 and no width, the width becomes 50*200/100
				// = 100.
				if (width > 0 || height > 0)
				{
					if (width <= 0)
					{
						picture.Width = (int)((double)height * (double)picture.Width / (double)picture.Height);
						picture.Height = height;
					}
					else if (height <= 0)
					{
						picture.Height = (int)((double)width * (double)picture.Height / (double)picture.Width);
						picture.Width = width;
					}
					else
					{
						picture.Width = width;
						picture.Height = height;
					}
				}
				else if (isPlaceholder)
				{
					picture.Width = 195;
					picture.Height = 293;
				}
				// Anchor offsets override the picture's size and position: GetBottomOffset gives
				// the width, GetRightOffset or a positive akff gives the height, GetLeftOffset
				// gives the top and GetTopOffset gives the left. Any override sets moved.
				if (anchor != null)
				{
					InsertShapeEntry(anchor.sheetIndex, picture);
					bool moved = false;
					int pictureWidth = picture.Width;
					if (CssValueFormatter.IsValidNumber(anchor.GetBottomOffset()))
					{
						pictureWidth = anchor.GetBottomOffset();
						moved = true;
					}
					int pictureHeight = picture.Height;
					if (CssValueFormatter.IsValidNumber(anchor.GetRightOffset()))
					{
						moved = true;
						pictureHeight = anchor.GetRightOffset();
					}
					if (anchor.akff > 0)
					{
						moved = true;
						pictureHeight = anchor.akff;
					}
					int top = picture.Top;
					if (CssValueFormatter.IsValidNumber(anchor.GetLeftOffset()))
					{
						moved = true;
						top = anchor.GetLeftOffset();
					}
					int left = picture.Left;
					if (CssValueFormatter.IsValidNumber(anchor.GetTopOffset()))
					{
						moved = true;
						left = anchor.GetTopOffset();
					}
					// When the enclosing td is centred or right-aligned, the picture is shifted by
					// half or all of the spare column width, and never by a negative amount. A 60
					// px picture in a 100 px column gets +20 when centred and +40 when
					// right-aligned.
					if (styleNode != null && styleNode.buqc != null && styleNode.buqc.buqh == ElementKind.Td && styleNode.buqc.buqr != null)
					{
						_ = styleNode.buqc.buqm;
						Style style = styleNode.buqc.buqr.GetStyle();
						if (style.HorizontalAlignment == TextAlignmentType.Center)
						{
							left += System.Math.Max(0, (cells.GetColumnWidthPixel(GetCurrentColumn()) - pictureWidth) / 2);
							moved = true;
						}
						else if (style.HorizontalAlignment == TextAlignmentType.Right)
						{
							left += System.Math.Max(0, cells.GetColumnWidthPixel(GetCurrentColumn()) - pictureWidth);
							moved = true;
						}
					}
					if (moved)
					{
						Aspose.Cells.Cells sheetCells = GetCurrentSheet().Cells;
						int anchorColumn = columnIndex;
						int columnWidth = 0;
						columnWidth = sheetCells.GetColumnWidthPixel(anchorColumn);
						// The pixel offset is turned into a column plus a remainder. With 64 px
						// columns and left = 150, the loop steps two columns and leaves left = 22.
						// An offset exactly equal to the column width stays in that column.
						while (left > columnWidth)
						{
							anchorColumn++;
							left -= columnWidth;
							columnWidth = sheetCells.GetColumnWidthPixel(anchorColumn);
						}
						picture.ceia(rowIndex, top, anchorColumn, left, pictureHeight, pictureWidth);
						if (ImportContext.bdix != 0 && NestingDepth == 1 && !ImportContext.bdmv())
						{
							picture.ceif(Aspose.Cells.Drawing.PlacementType.FreeFloating);
						}
					}
				}
				// Pending link text is attached once and then cleared, so the next picture does
				// not inherit it.
				if (GetRowStarted() && !string.Empty.Equals(GetPendingText()))
				{
					picture.AddHyperlink(GetPendingText());
					SetPendingText(string.Empty);
				}
			}
			if (!string.IsNullOrEmpty(name))
			{
				picture.Name = name;
			}
			if (!string.IsNullOrEmpty(title))
			{
				picture.Title = title;
			}
			// For an ispritemap background with data, the region at the position offsets is drawn
			// into a 16x16 bitmap. The picture data is then replaced by that bitmap encoded as
			// PNG.
			if (backgroundImage == "ispritemap" && picture.Data != null)
			{
				int offsetY = ((positionY != null) ? ((int)CssValueFormatter.ParseLengthPixels(baseHeight, positionY, -1)) : 0);
				int offsetX = ((positionX != null) ? ((int)CssValueFormatter.ParseLengthPixels(baseWidth, positionX, -1)) : 0);
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(16, 16);
				try
				{
					System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
					System.Drawing.Image image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(picture.Data));
					try
					{
						graphics.DrawImage(image, new System.Drawing.Rectangle(0, 0, width, height), new System.Drawing.Rectangle(-offsetX, -offsetY, width, height), System.Drawing.GraphicsUnit.Pixel);
					}
					finally
					{
						((System.IDisposable)image)?.Dispose();
					}
					graphics.Dispose();
					System.IO.MemoryStream pngStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
					try
					{
						bitmap.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
						pngStream.Flush();
						picture.Data = pngStream.ToArray();
					}
					finally
					{
						((System.IDisposable)pngStream)?.Dispose();
					}
				}
				finally
				{
					((System.IDisposable)bitmap).Dispose();
				}
			}
			// A no-repeat background makes the picture placed in its cell.
			if (noRepeat)
			{
				picture.PlaceInCell();
			}
		}
		else
		{
			AnchorRecord anchor = null;
			// Ids are split on single spaces, and ids with no cached anchor are skipped. Each
			// remaining anchor adds its own picture at the same row and column.
			string[] ids = idList.Split(' ');
			foreach (string id in ids)
			{
				anchor = null;
				anchor = (AnchorRecord)CachedStyles[id];
				if (anchor == null)
				{
					continue;
				}
				anchor.ApplyOptions(node.buqj, -100000);
				try
				{
					int pictureIndex = -1;
					if (anchor.GetImageStream() == null)
					{
						// Both stream options start as src. The second is prefixed with the
						// anchor's hyperlink when one exists, so the provider can resolve it
						// against that link.
						StreamProviderOptions options = new StreamProviderOptions
						{
							chxo = source,
							chxp = source
						};
						if (anchor.GetHyperlink() != null)
						{
							options.chxp = anchor.GetHyperlink() + source;
						}
						ImportContext.bdly().InitStream(options);
						System.IO.Stream stream = options.chxu();
						// A null stream together with a skip request returns null at once and
						// abandons any remaining ids.
						if (stream == null && options.ResourceLoadingType == ResourceLoadingType.Skip)
						{
							return null;
						}
						pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, stream);
						ImportContext.bdly().CloseStream(options);
					}
					else
					{
						pictureIndex = currentSheet.cjao().Add(rowIndex, columnIndex, anchor.GetImageStream());
					}
					picture = currentSheet.ciyo[pictureIndex];
					// Here the anchor offsets are used as they are, with no aspect scaling and no
					// alignment shift.
					int pictureWidth = anchor.GetBottomOffset();
					int bottomRowOffsetPixel = anchor.GetRightOffset();
					int y = anchor.GetLeftOffset();
					int left = anchor.GetTopOffset();
					picture.ceia(rowIndex, y, columnIndex, left, bottomRowOffsetPixel, pictureWidth);
					picture.IsPrintable = anchor.GetIsPrintable();
					picture.IsLocked = anchor.GetIsLocked();
					if (GetRowStarted() && !string.Empty.Equals(GetPendingText()))
					{
						picture.AddHyperlink(GetPendingText());
						SetPendingText(string.Empty);
					}
				}
				catch
				{
				}
				finally
				{
					if (!anchor.isVisible && anchor.GetImageStream() != null)
					{
						anchor.GetImageStream().Close();
					}
				}
			}
		}
		// When cjan() is true, a width or height that was not given is taken from the last picture
		// on the sheet, so the row and column sizing below has real numbers.
		int count = 0;
		if (currentSheet.cjan())
		{
			count = currentSheet.ciyo.Count;
			if (width < 0)
			{
				width = currentSheet.ciyo[count - 1].Width;
			}
			if (height < 0)
			{
				height = currentSheet.ciyo[count - 1].Height;
			}
		}
		if (ImportContext.bdlu() && NestingDepth <= 0)
		{
			IsFooterRow = true;
		}
		// Row and column sizing runs only for real pictures at nesting depth 0 or below.
		// Placeholders never resize the grid.
		if (!isPlaceholder && NestingDepth <= 0)
		{
			if (ImportContext.bdix > 0 || ImportContext.bdmd() || (NestingDepth <= 0 && !ImportContext.bdlu()))
			{
				Row row = GetCurrentSheet().Cells.Rows[rowIndex];
				// Row height is kept in points, so it is converted to pixels at the current DPI
				// before comparing it with the picture height.
				int rowHeight = CssValueFormatter.ConvertFromPoints(UnitConverter3.GetDpi(), row.Height);
				if (count > 1)
				{
					Picture last = currentSheet.ciyo[count - 1];
					Picture previous = currentSheet.ciyo[count - 2];
					// When the last two pictures share the same bcuk and bcun values, they are
					// stacked. The row grows by the picture height (20 px + 30 px gives 50 px) and
					// the newest picture is offset down by the old row height through bcuf.
					// Otherwise the row only grows to fit.
					if (last.ceis().bcuk() == previous.ceis().bcuk() && last.ceis().bcun() == previous.ceis().bcun())
					{
						row.Height = CssValueFormatter.ConvertToPoints(UnitConverter3.GetDpi(), rowHeight + height);
						last.ceis().bcuf(rowHeight);
					}
					else if (height > rowHeight)
					{
						row.Height = CssValueFormatter.ConvertToPoints(UnitConverter3.GetDpi(), height);
					}
				}
				else if (height > rowHeight)
				{
					row.Height = CssValueFormatter.ConvertToPoints(UnitConverter3.GetDpi(), height);
				}
				Column column = GetCurrentCells().Columns[columnIndex];
				// The column is widened only for widths under 1000 px. Under the bdix/bdmd
				// conditions, the cursor also moves to the next column so later content does not
				// overlap.
				if (width > column.ccvl())
				{
					if (width < 1000)
					{
						column.ccvm(width);
					}
					if (!ImportContext.bdlu() && (ImportContext.bdix > 0 || ImportContext.bdmd()))
					{
						columnIndex++;
					}
				}
				// In this inline mode the column is widened by the text width plus 5, or by one
				// character width, and the buffer is padded with spaces. For example, width 40 at
				// 8 px per character gives 40*2/8 = 10 spaces.
				if (count > 0 && ImportContext.bdlu())
				{
					if (!textBuffer.IsEmpty())
					{
						int textWidth = FontDefaults.FontTextWidth(GetActiveCell().GetStyle().Font, textBuffer.GetText()) + 5;
						column.ccvm(column.ccvl() + textWidth);
						TrackMinColumnWidth(column);
						currentSheet.ciyo[count - 1].Left = textWidth;
						int pixelsPerChar = textWidth / textBuffer.GetLength();
						int spaces = width * 2 / pixelsPerChar;
						textBuffer.AppendSpaces(spaces);
					}
					else
					{
						int charWidth = FontDefaults.CharWidth(GetActiveCell().GetStyle().Font, 'H', false) - 1;
						column.ccvm(column.ccvl() + charWidth);
						TrackMinColumnWidth(column);
						int spaces = width * 2 / charWidth;
						textBuffer.AppendSpaces(spaces);
						ColumnsResized = true;
					}
				}
			}
		}
		return picture;
	}

	/// <summary>
	/// Applies one background value to the active cell. Null values, a missing cell and url(...)
	/// values are ignored, and each prefix is handled by its own branch before the image chain.
	/// </summary>
	private void ApplyCellBackground(string background)
	{
		if (background == null)
		{
			return;
		}
		Cell cell = GetActiveCell();
		if (cell == null || background.StartsWith("url("))
		{
			return;
		}
		if (background.StartsWith("islpath") && background.IndexOf('\\') > -1)
		{
			background = background.Replace('\\', '/');
		}
		else if (background.StartsWith("linear-gradient("))
		{
			int closeIndex = background.LastIndexOf(")");
			background = background.Substring(5, closeIndex - 5);
		}
		else
		{
			if (background.StartsWith("cell-background:"))
			{
				Style style = cell.GetStyle();
				// The cell style is written back only when bokq reports that it changed something.
				if (StyleApplier2.bokq(style, background))
				{
					cell.SetStyle(style);
				}
				return;
			}
			if (background.StartsWith("css-grad-linear("))
			{
				// The first loop finds the parenthesis that closes the argument list, skipping
				// nested ones such as rgb(...). The second loop splits on commas at nesting depth
				// 0 only.
				string args = background.Substring(16);
				int depth = 0;
				int end = -1;
				for (int i = 0; i < args.Length; i++)
				{
					if (args[i] == '(')
					{
						depth++;
					}
					else if (args[i] == ')')
					{
						if (depth == 0)
						{
							end = i;
							break;
						}
						depth--;
					}
				}
				if (end > 0)
				{
					args = args.Substring(0, end);
				}
				List<string> parts = new List<string>();
				int nesting = 0;
				int start = 0;
				for (int j = 0; j < args.Length; j++)
				{
					if (args[j] == '(')
					{
						nesting++;
						continue;
					}
					if (args[j] == ')')
					{
						nesting--;
						continue;
					}
					if (args[j] == ',' && nesting == 0)
					{
						parts.Add(args.Substring(start, j - start).Trim());
						start = j + 1;
					}
				}
				parts.Add(args.Substring(start).Trim());
				// At least a kind and two colour stops are required, and a trailing percentage on
				// a stop is dropped. Given circle, red 0%, blue 100%, this yields red to blue with
				// FromCenter variant 1. An unlisted kind writes the style back without a gradient.
				if (parts.Count > 2)
				{
					Style gradientStyle = cell.GetStyle();
					string kind = parts[0].Trim().ToLower();
					string startText = parts[1];
					string endText = parts[2];
					int spaceIndex = startText.LastIndexOf(' ');
					if (spaceIndex > 0 && startText.Substring(spaceIndex + 1).Trim().EndsWith("%"))
					{
						startText = startText.Substring(0, spaceIndex).Trim();
					}
					spaceIndex = endText.LastIndexOf(' ');
					if (spaceIndex > 0 && endText.Substring(spaceIndex + 1).Trim().EndsWith("%"))
					{
						endText = endText.Substring(0, spaceIndex).Trim();
					}
					System.Drawing.Color beginColor = StyleParser.ParseColor(startText);
					System.Drawing.Color endColor = StyleParser.ParseColor(endText);
					if (kind == "circle" || kind == "ellipse" || kind == "radial-gradient")
					{
						gradientStyle.SetTwoColorGradient(beginColor, endColor, GradientStyleType.FromCenter, 1);
					}
					else if (kind == "radial-gradient-corner")
					{
						gradientStyle.SetTwoColorGradient(beginColor, endColor, GradientStyleType.FromCorner, 1);
					}
					else if (kind == "radial-gradient-fromcorner-linear-2")
					{
						gradientStyle.SetTwoColorGradient(beginColor, endColor, GradientStyleType.FromCorner, 4);
					}
					else if (kind == "radial-gradient-fromcorner-linear-3")
					{
						gradientStyle.SetTwoColorGradient(beginColor, endColor, GradientStyleType.FromCorner, 2);
					}
					else if (kind == "radial-gradient-fromcorner-linear-4")
					{
						gradientStyle.SetTwoColorGradient(beginColor, endColor, GradientStyleType.FromCorner, 3);
					}
					cell.SetStyle(gradientStyle);
				}
				return;
			}
		}
		// The image is decoded from the text after the first comma. If it is narrower than the
		// column or shorter than 17 px, it is tiled into a bitmap the size of the cell and
		// re-encoded as PNG before being embedded.
		if (ImageLoader.IsSvgString(background))
		{
			byte[] imageBytes = System.Convert.FromBase64String(background.Substring(background.IndexOf(',') + 1));
			System.IO.MemoryStream imageStream = new System.IO.MemoryStream(imageBytes);
			try
			{
				System.Drawing.Image image = System.Drawing.Image.FromStream(imageStream);
				System.Drawing.TextureBrush brush = new System.Drawing.TextureBrush(image);
				brush.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
				int columnWidthPixel = GetCurrentSheet().Cells.GetColumnWidthPixel(cell.Column);
				int rowHeightPixel = GetCurrentSheet().Cells.GetRowHeightPixel(cell.Row);
				if (image.Width < columnWidthPixel || image.Height < 17)
				{
					System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(columnWidthPixel, rowHeightPixel);
					System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
					try
					{
						graphics.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
					}
					finally
					{
						if (graphics != null)
						{
							((System.IDisposable)graphics).Dispose();
						}
					}
					System.IO.MemoryStream pngStream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
					try
					{
						bitmap.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
						imageBytes = pngStream.ToArray();
					}
					finally
					{
						if (pngStream != null)
						{
							((System.IDisposable)pngStream).Dispose();
						}
					}
					bitmap.Dispose();
				}
				cell.EmbeddedImage = imageBytes;
				brush.Dispose();
				image.Dispose();
			}
			finally
			{
				((System.IDisposable)imageStream)?.Dispose();
			}
			return;
		}
		// Provider sources are gunzipped when needed, and then their bytes become the cell's
		// embedded image.
		if (FormulaParser5.ltm(background))
		{
			StreamProviderOptions options = new StreamProviderOptions();
			IStreamProvider provider = ImportContext.bdly();
			options.chxo = background;
			options.chxp = background;
			provider.InitStream(options);
			System.IO.Stream stream = options.chxu();
			stream = DecompressGZip(stream);
			cell.EmbeddedImage = StreamUtilities.ReadStreamBytes(stream, true);
			return;
		}
		// Unlike in DrawPicture, rooted paths are ignored here. Only paths relative to the base
		// directory are read from disk.
		if (System.IO.Path.IsPathRooted(background))
		{
			return;
		}
		string baseDir = ImportContext.bdmx();
		if (baseDir != null)
		{
			baseDir = baseDir.Replace('\\', '/');
		}
		if (baseDir != null && !baseDir.EndsWith("/") && !baseDir.EndsWith("\\"))
		{
			baseDir += "/";
		}
		if (baseDir == null)
		{
			baseDir = string.Empty;
		}
		string fullPath = baseDir + background;
		if (System.IO.File.Exists(fullPath))
		{
			System.IO.FileStream fileStream = new System.IO.FileStream(fullPath, System.IO.FileMode.Open);
			try
			{
				byte[] embeddedImage = StreamUtilities.ReadStreamBytes(fileStream, false);
				cell.EmbeddedImage = embeddedImage;
			}
			finally
			{
				((System.IDisposable)fileStream)?.Dispose();
			}
		}
	}

	/// <summary>
	/// Records the first width seen for the current column in ColumnMinWidths, and afterwards keeps
	/// only the smallest width seen.
	/// </summary>
	private void TrackMinColumnWidth(Column column)
	{
		if (ColumnMinWidths[columnIndex] == null)
		{
			ColumnMinWidths.Add(columnIndex, column.ccvl());
		}
		else if ((int)ColumnMinWidths[columnIndex] > column.ccvl())
		{
			ColumnMinWidths[columnIndex] = column.ccvl();
		}
	}

	/// <summary>
	/// Returns the input unchanged unless its format is detected as GZip. In that case the
	/// decompressed bytes are copied in 1 KB chunks into a new memory stream, which is returned
	/// instead.
	/// </summary>
	internal static System.IO.Stream DecompressGZip(System.IO.Stream stream)
	{
		if (FileFormatUtil.cfcl(null, stream, null, null).FileFormatType == FileFormatType.GZip)
		{
			System.IO.Compression.GZipStream gZipStream = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress);
			byte[] buffer = new byte[1024];
			stream = CellsHelper.CustomImplementationFactory.CreateMemoryStream();
			while (gZipStream.CanRead)
			{
				int read = gZipStream.Read(buffer, 0, buffer.Length);
				if (read == 0)
				{
					break;
				}
				stream.Write(buffer, 0, read);
			}
		}
		return stream;
	}

	/// <summary>
	/// Loads a source through the import's stream provider and adds it at the current cell. Both
	/// option fields are set to the path, and the options object is filled in so callers can read
	/// ResourceLoadingType afterwards.
	/// </summary>
	private Picture LoadPictureFromSource(string path, StreamProviderOptions options)
	{
		try
		{
			int index = -1;
			System.IO.Stream stream = null;
			IStreamProvider streamProvider = ImportContext.bdly();
			options.chxo = path;
			options.chxp = path;
			streamProvider.InitStream(options);
			stream = options.chxu();
			// A null stream returns null, and the caller decides between a placeholder and
			// skipping.
			if (stream == null)
			{
				return null;
			}
			stream = DecompressGZip(stream);
			index = currentSheet.cjao().Add(rowIndex, columnIndex, stream);
			// Streams are closed here unless they came from a ResourceStreamProvider.
			if (!(streamProvider is ResourceStreamProvider))
			{
				if (options != null)
				{
					streamProvider.CloseStream(options);
				}
				if (stream != null)
				{
					stream.Close();
				}
			}
			return currentSheet.ciyo[index];
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Applies a node's inline style, lowercased, on top of the active cell's current style. Nodes
	/// without style text are left alone.
	/// </summary>
	internal void ApplyCellStyle(HtmlNode node)
	{
		string styleText = node.buqj;
		if (styleText == null)
		{
			return;
		}
		Cell cell = GetActiveCell();
		if (cell != null)
		{
			Style style = ApplyRuleSet(styleText.ToLower(), cell.GetStyle(), node, false);
			cell.cbjy(style);
		}
	}

	internal void ApplyCurrentCellStyle()
	{
		Cell cell = GetActiveCell();
		ApplyPreviousRowStyle(cell);
	}

	/// <summary>
	/// When cflv() is set, batch mode takes over. Otherwise the cursor moves down one row only if
	/// the active cell holds non-blank text, so empty cells do not leave gaps.
	/// </summary>
	internal void WriteCellAndAdvance(HtmlNode node)
	{
		if (loadOptions.cflv())
		{
			WriteCellsBatch(node);
			return;
		}
		Cell cell = GetActiveCell();
		if (cell != null && !string.IsNullOrEmpty(cell.StringValue.Trim()))
		{
			rowIndex++;
			AdvanceRows(node, 1);
			ApplyPreviousRowStyle(cell);
		}
	}

	/// <summary>
	/// Moves down two rows, carrying the previous row's area style each time. Under bdlu this
	/// happens only when the active cell holds non-blank text. AdvanceRowsWithOffset receives the
	/// count actually moved, which may be 0.
	/// </summary>
	internal void WriteCellsBatch(HtmlNode node)
	{
		Cell cell = GetActiveCell();
		int advanced = 0;
		if (!ImportContext.bdlu() || (ImportContext.bdlu() && cell != null && !string.IsNullOrEmpty(cell.StringValue.Trim())))
		{
			rowIndex++;
			advanced++;
			ApplyPreviousRowStyle(cell);
			rowIndex++;
			advanced++;
			cell = GetActiveCell();
			ApplyPreviousRowStyle(cell);
		}
		AdvanceRowsWithOffset(node, advanced, columnIndex);
	}

	/// <summary>
	/// When the last area in cbmu is a single row directly above the cursor, a matching area is
	/// added on the current row. If that succeeds, the td node's style is copied onto it, or the
	/// previous cell's style when the node has none.
	/// </summary>
	private void ApplyPreviousRowStyle(Cell previousCell)
	{
		int count = cells.cbmu.Count;
		if (count == 0)
		{
			return;
		}
		CellArea lastArea = cells.cbmu[count - 1];
		if (lastArea.StartRow == rowIndex - 1 && lastArea.StartRow == lastArea.EndRow)
		{
			CellArea nextArea = CellArea.CreateCellArea(rowIndex, lastArea.StartColumn, rowIndex, lastArea.EndColumn);
			if (TryAddArea(nextArea, ImportContext.bdmp().aiwx))
			{
				HtmlNode cellNode = FindChildNode(ImportContext.bdlw(1), ElementKind.Td, false);
				Style style = null;
				if (cellNode != null)
				{
					style = cellNode.burb();
				}
				if (style != null)
				{
					cells[rowIndex, lastArea.StartColumn].SetStyle(style);
				}
				else if (previousCell != null)
				{
					cells[rowIndex, lastArea.StartColumn].SetStyle(previousCell.GetStyle());
				}
			}
		}
	}
}
