/*
 * Turns text and markup collected while reading HTML into worksheet cell values, formulas, styles,
 * merged areas and pictures. ApplyCellInput and CommitActiveCell read the shared textBuffer. They
 * decide whether it becomes a formula, boolean, number, date, plain string, or a text box holding
 * equations, write it through SetCellValue or PutValue, and then call FinalizeCell. The style
 * methods build a cell's style by layering pool styles, ancestor node styles and the active cell's
 * own style. The merge helpers move columnIndex past merged areas and unmerge single-row ones, and
 * FlushShapeEntries reorders recorded pictures. Position, sheet, buffer and flag fields such as
 * rowIndex, columnIndex, cells, currentSheet and ColumnsResized are shared across all of these
 * calls, so FlushShapeEntries resets them before the next chunk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Drawing.Equations;
using Aspose.Cells.Properties;
using Aspose.Cells.Rendering;

internal sealed partial class CellInputWriter
{
	//
	// Summary:
	//     Writes the buffered text to the active cell, converting it where the load options ask for it.
	internal void ApplyCellInput()
	{
		// Cleared first so that every path below, including the early returns, leaves the header
		// flag off.
		IsHeaderRow = false;
		Cell cell = GetActiveCell();
		// An empty target gets no new value. FinalizeCell runs only when the cell exists and
		// already holds a non-empty string, and the input state is reset either way.
		if (IsCellEmpty(cell))
		{
			if (cell != null && !string.IsNullOrEmpty(cell.StringValue))
			{
				FinalizeCell(cell);
			}
			ResetInputState();
			return;
		}
		// After a column resize, whitespace-only text is dropped so it does not become a value,
		// and the flag is cleared so this happens once per resize.
		if (ColumnsResized && textBuffer.IsBlank())
		{
			textBuffer.ClearText();
			ColumnsResized = false;
		}
		// With formula loading on, trimmed text that starts with the table marker is stored as the
		// formula. The method then returns before FinalizeCell and the boolean and number
		// handling.
		if (loadOptions.HasFormula)
		{
			string text = textBuffer.GetText().Trim();
			if (text.StartsWith(StringTable.Get(-301352423)))
			{
				cell.Formula = text;
				textBuffer.ClearText();
				return;
			}
		}
		// Text matching either boolean string, compared without case, is stored as true or false.
		// The false match is skipped when the cell has a formula value, so that text falls through
		// to the general path.
		if (StringHelper.EqualsIgnoreCase(textBuffer.GetText(), StringTable.Get(-301353507)))
		{
			cell.PutValue(true);
			textBuffer.Reset();
			return;
		}
		if (StringHelper.EqualsIgnoreCase(textBuffer.GetText(), StringTable.Get(-301353503)) && !cell.HasFormulaValue())
		{
			cell.PutValue(false);
			textBuffer.Reset();
			return;
		}
		string str = null;
		bool flag = true;
		// flag records whether entity decoding left the text unchanged. The numeric and date
		// conversions below run only when it did, so text such as "1&amp;2" is stored as a string.
		if (textBuffer.GetText() == StringTable.Get(-301352415))
		{
			str = textBuffer.GetText();
		}
		else
		{
			string text2 = GetTrimmedInput();
			str = UnescapeAmpersands(text2);
			flag = text2 == str;
		}
		// Reset before conversion, so every return below and the catch block leave the buffer
		// empty.
		textBuffer.Reset();
		// An empty result writes nothing and also skips FinalizeCell.
		if (str == string.Empty)
		{
			return;
		}
		try
		{
			string text3 = str;
			// text3 is the trimmed copy used for parsing, while str keeps the untrimmed text for
			// the plain-string fallback.
			if ((loadOptions.ConvertNumericData || loadOptions.ConvertDateTimeData) & flag)
			{
				text3 = str.Trim();
			}
			if (loadOptions.ConvertNumericData & flag)
			{
				bool flag2 = true;
				// Text over 15 characters is scanned. Digits count only from the first non-zero
				// digit, and sign, separator, percent and exponent characters are skipped. Any
				// other character stops numeric parsing, as do more than 15 counted digits. For
				// example "1234567890123456" reaches 16 and stays text, while "0000000000012345"
				// counts only 5 and is parsed.
				if (loadOptions.KeepLongNumbersAsText && text3.Length > 15)
				{
					char[] array = text3.ToCharArray();
					bool flag3 = false;
					int num = 0;
					for (int i = 0; i < array.Length; i++)
					{
						switch (array[i])
						{
						case '0':
							if (flag3)
							{
								num++;
							}
							break;
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
						case '6':
						case '7':
						case '8':
						case '9':
							flag3 = true;
							num++;
							break;
						case '%':
						case '+':
						case ',':
						case '-':
						case '.':
						case 'E':
						case 'e':
							break;
						default:
							flag2 = false;
							break;
						}
						if (num > 15 || !flag2)
						{
							flag2 = false;
							break;
						}
					}
				}
				if (flag2)
				{
					// An infinite parse result, such as a number too large for a double, is kept
					// as the trimmed text instead of a numeric value.
					object obj = ValueParser.ParseObject(text3);
					if (obj is double && double.IsInfinity((double)obj))
					{
						SetCellValue(cell, text3);
						return;
					}
					// A parsed number is stored. With the ExactFormat strategy and no explicit
					// custom format already on the cell, the parser's last format is applied so
					// the cell shows the value as written. This return also skips FinalizeCell and
					// the wrap step.
					if (obj != null)
					{
						SetCellValue(cell, obj);
						Style style = cell.GetStyle(false);
						if (loadOptions.LoadStyleStrategy == TxtLoadStyleStrategy.ExactFormat && !HasExplicitNumberFormat(style))
						{
							style.SetCustomFormat(ValueParser.GetFormat());
							cell.SetStyleDirect(style);
						}
						return;
					}
				}
			}
			if (loadOptions.ConvertDateTimeData & flag)
			{
				Style style2 = cell.GetStyle();
				// A cell whose custom format equals this table string keeps the untrimmed text and
				// is not date-parsed.
				if (style2.GetCustomFormat() == StringTable.Get(-301360344))
				{
					SetCellValue(cell, str);
					return;
				}
				object obj2 = StyleParser.ParseObject(text3);
				// A parsed date is accepted only if its serial number in the workbook's date
				// system (1900 or 1904) is zero or more. Otherwise the text falls through to the
				// plain-string store.
				if (obj2 != null && CellsHelper.GetDoubleFromDateTime((DateTime)obj2, Worksheets.GetWorkbook().Settings.Date1904) >= 0.0)
				{
					SetCellValue(cell, obj2);
					if (loadOptions.LoadStyleStrategy == TxtLoadStyleStrategy.ExactFormat)
					{
						style2.SetCustomFormat(StyleParser.GetFormat());
						cell.SetStyleDirect(style2);
					}
					return;
				}
			}
			SetCellValue(cell, str);
		}
		catch
		{
			cell.PutValue(str);
		}
		FinalizeCell(cell);
		// Text containing a line feed turns on wrapping for the cell and for the merged area it
		// sits in.
		if (str != null && str.IndexOf('\n') != -1)
		{
			WrapMergedAreaText(cell);
		}
	}

	//
	// Summary:
	//     Gets the buffered text trimmed, keeping the leading and trailing white space
	//     of the first and last runs where the buffer asks for it.
	private string GetTrimmedInput()
	{
		// The leading and trailing pieces start as the table string and are replaced only when a
		// visible edge run has white space at its outer end.
		string leading = StringTable.Get(-301352415);
		string trailing = StringTable.Get(-301352415);
		if (textBuffer.Count > 0)
		{
			// From the first run, the white space before its first non-space character is kept.
			// For "  ab" that is the two spaces.
			StyleEntry first = textBuffer[0];
			int length = first.text.Length;
			if (first.isVisible)
			{
				string trimmedStart = first.text.TrimStart();
				if (trimmedStart.Length < length)
				{
					leading = first.text.Substring(0, length - trimmedStart.Length);
				}
			}
			// From the last run, the white space after its last non-space character is kept, so
			// "cd \t" gives " \t".
			StyleEntry last = textBuffer[textBuffer.Count - 1];
			length = last.text.Length;
			if (last.isVisible)
			{
				string trimmedEnd = last.text.TrimEnd();
				if (trimmedEnd.Length < length)
				{
					trailing = last.text.Substring(trimmedEnd.Length);
				}
			}
		}
		// The whole text is stripped of trimChars. The captured edge pieces are added back only
		// where the buffer reports white space at that end, so "  ab" with a leading-space flag
		// returns "  ab".
		string text = textBuffer.GetText().Trim(trimChars);
		if (textBuffer.StartsWithWhitespace())
		{
			text = leading + text;
		}
		if (textBuffer.EndsWithWhitespace())
		{
			text += trailing;
		}
		return text;
	}

	//
	// Summary:
	//     Determines whether the style has its own custom number format.
	internal static bool HasExplicitNumberFormat(Style style)
	{
		// True only when the number format was modified, the built-in number is 0, the custom
		// format is not empty, and it matches neither table string (the second is compared without
		// case).
		if (!style.IsModified(StyleModifyFlag.NumberFormat))
		{
			return false;
		}
		if (style.Number != 0)
		{
			return false;
		}
		string format = style.GetCustomFormat();
		if (string.IsNullOrEmpty(format))
		{
			return false;
		}
		if (format == StringTable.Get(-301409993) || StringHelper.EqualsIgnoreCase(format, StringTable.Get(-301360344)))
		{
			return false;
		}
		return true;
	}

	//
	// Summary:
	//     Wraps the text of the cell and spreads its style over the merged area holding the current position.
	private void WrapMergedAreaText(Cell theCell)
	{
		// Wrapping is set on the cell first, so the style spread over the merged area below
		// includes it.
		Style style = theCell.GetStyle();
		style.IsTextWrapped = true;
		theCell.SetStyle(style);
		CellArea[] mergedAreas = GetCurrentCells().GetMergedAreas();
		int i = 0;
		StyleFlag styleFlag;
		for (int num = mergedAreas.Length; i < num; i++)
		{
			CellArea cellArea = mergedAreas[i];
			// The containment test uses the writer's current rowIndex and columnIndex, not the
			// cell's own address. A matching area gets the cell's full style with every style flag
			// applied.
			if (rowIndex < cellArea.StartRow || rowIndex > cellArea.EndRow || columnIndex < cellArea.StartColumn || columnIndex > cellArea.EndColumn)
			{
				continue;
			}
			Range range = new Range(cellArea, theCell.Owner);
			styleFlag = new StyleFlag();
			styleFlag.All = true;
			range.ApplyStyle(theCell.GetStyle(), styleFlag);
		}
	}

	//
	// Summary:
	//     Imports the value to the cell.
	//
	//
	// Parameters:
	//   theCell:
	//     The target cell.
	//
	//   val:
	//     The imported value.
	private void SetCellValue(Cell theCell, object val)
	{
		// A cell with a formula keeps it, and the value becomes the formula's cached result. That
		// path does not touch the current hyperlink.
		if (theCell.HasFormulaValue())
		{
			((FormulaCell)theCell.Record.Value).SetCachedValue(theCell.Owner, val);
			return;
		}
		theCell.PutValue(val);
		ClearHyperlinkIfMoved(theCell);
	}

	//
	// Summary:
	//     Writes the buffered text of the active cell, or lays it out in a text box when it holds equations.
	internal void CommitActiveCell()
	{
		// Nothing happens when the buffer is empty or there is no active cell. In those cases the
		// buffer is not cleared.
		if (textBuffer.IsEmpty())
		{
			return;
		}
		Cell theCell = GetActiveCell();
		if (theCell == null)
		{
			return;
		}
		string text = null;
		string text2;
		int i;
		int num2;
		if (textBuffer.GetText() == StringTable.Get(-301352415))
		{
			text = textBuffer.GetText();
		}
		else
		{
			// The return value is not used here.
			GetInputIndex();
			// Text with a break is laid out in a text box anchored at the cell instead of being
			// written as a value. num is the offset into the buffer text up to which content has
			// already been emitted.
			if (textBuffer.HasBreak)
			{
				TextBox shape = theCell.Worksheet.Shapes.AddTextBox(theCell.Row, 0, theCell.Column, 0, (int)theCell.RowInfo.Height + 1, theCell.GetWidthOfValue());
				int num = 0;
				TextParagraph paragraph = shape.TextBody.GetLastParagraph();
				EquationPainter painter = new EquationPainter(false);
				RenderContext context = ImageFactory.CreateRenderContext(ImageFactory.DefaultImageType, 1, 1, System.Drawing.Imaging.ImageFormat.Bmp, null, null, null, new ImageOrPrintOptions().WithDefaultFont(Worksheets.GetDefaultFont().Name));
				for (i = 0; i < textBuffer.Count; i++)
				{
					StyleEntry entry = textBuffer[i];
					if (entry.children != null)
					{
						// For each equation child, the buffer text between num and the child's
						// start is emitted as plain lines. Then an equation paragraph is added and
						// arranged with a 1 by 1 render context, and its Dimension is stored on
						// the child.
						foreach (ChildItem childItem in entry.children)
						{
							if (entry.GetPrimaryIndex() + childItem.Index > num)
							{
								text2 = textBuffer.GetText().Substring(num, entry.GetPrimaryIndex() + childItem.Index - num);
								text2 = UnescapeAmpersands(text2);
								AppendTextBoxLines(shape, text2);
								num = entry.GetPrimaryIndex() + childItem.Index;
							}
							EquationNodeParagraph equationNodeParagraph = new EquationNodeParagraph(Worksheets.GetWorkbook(), null, paragraph);
							equationNodeParagraph.Justification = EquationHorizontalJustificationType.CenterGroup;
							equationNodeParagraph.AddChild(EquationNodeType.MathematicalEquation);
							equationNodeParagraph.SetContent(childItem.Value);
							shape.TextBody.AddSetting(equationNodeParagraph);
							painter.ArrangeParagraph(context, equationNodeParagraph, 0, 0);
							childItem.Dimension = equationNodeParagraph.Dimension;
							// The offset then jumps to the child's end index when the run has a
							// secondary index, and otherwise advances by the child's text length.
							if (entry.GetSecondaryIndex() > 0)
							{
								num = entry.GetPrimaryIndex() + childItem.EndIndex;
							}
							else
							{
								num += childItem.Text.Length;
							}
						}
						continue;
					}
					// A plain run emits any gap before its primary index plus its own decoded
					// text. The offset then advances the same way as for children, using the run's
					// secondary index or its text length.
					text2 = string.Empty;
					if (num < entry.GetPrimaryIndex())
					{
						text2 = textBuffer.GetText().Substring(num, entry.GetPrimaryIndex() - num);
					}
					text2 += UnescapeAmpersands(entry.text);
					AppendTextBoxLines(shape, text2);
					if (entry.GetSecondaryIndex() > 0)
					{
						num = entry.GetPrimaryIndex() + entry.GetSecondaryIndex();
					}
					else
					{
						num += entry.text.Length;
					}
				}
				// Remaining text after the last run is emitted up to, but not including, the
				// buffer's final character.
				if (num < textBuffer.GetLength() - 1)
				{
					text2 = textBuffer.GetText().Substring(num, textBuffer.GetLength() - num - 1);
					text2 = UnescapeAmpersands(text2);
					AppendTextBoxLines(shape, text2);
				}
				// The box is resized to the measured buffer text in the cell's display font plus
				// its margins converted to pixels, with 17 more pixels of height. The row takes
				// the box height. This path returns without writing a cell value or clearing the
				// buffer.
				System.Drawing.SizeF sizeF = textBuffer.MeasureText(theCell.GetDisplayStyle().GetFont());
				ShapeTextAlignment textAlignment = shape.TextBody.TextAlignment;
				shape.Width = TextMetrics.CeilToInt(sizeF.Width) + UnitConverter3.PointsToPixelsInt(textAlignment.LeftMarginPt + textAlignment.RightMarginPt);
				shape.Height = 17 + TextMetrics.CeilToInt(sizeF.Height) + UnitConverter3.PointsToPixelsInt(textAlignment.TopMarginPt + textAlignment.BottomMarginPt);
				theCell.Worksheet.Cells.SetRowHeight(theCell.Row, shape.Height);
				return;
			}
			string text3;
			// After a column resize, whitespace-only text is discarded and any other text is kept
			// untrimmed. Otherwise the trimmed form from GetTrimmedInput is used.
			if (ColumnsResized)
			{
				if (textBuffer.GetText().Trim().Length == 0)
				{
					textBuffer.ClearText();
					ColumnsResized = false;
				}
				text3 = textBuffer.GetText();
			}
			else
			{
				text3 = GetTrimmedInput();
			}
			text = text3;
		}
		theCell.PutValue(UnescapeAmpersands(text));
		textBuffer.ClearText();
		ClearHyperlinkIfMoved(theCell);
		FinalizeCell(theCell);
		if (text != null && text.IndexOf('\n') != -1)
		{
			WrapMergedAreaText(theCell);
		}
		// After a resize, the column is widened, never narrowed, to the text's pixel width in the
		// cell font. Each leading trim character adds one pixel, so "  abc" adds 2.
		if (ColumnsResized)
		{
			Column column = GetCurrentCells().Columns[columnIndex];
			text = theCell.StringValue;
			num2 = text.Length - text.TrimStart(trimChars).Length;
			int num3 = FontDefaults.FontTextWidth(theCell.GetStyle().Font, text) + num2;
			if (num3 > column.GetPixelWidth())
			{
				column.SetPixelWidth(num3);
			}
			TrackMinColumnWidth(column);
			ColumnsResized = false;
		}
	}

	private void AppendTextBoxLines(TextBox theTextBox, string colVal)
	{
		// Each line-feed piece becomes a text paragraph, and a separator paragraph follows every
		// piece except the last. "a\nb" gives pieces "a" and "b" with one separator.
		string[] array = UnescapeAmpersands(colVal).Split('\n');
		for (int i = 0; i < array.Length; i++)
		{
			EquationNodeParagraph equationNodeParagraph = new EquationNodeParagraph(Worksheets.GetWorkbook(), null, theTextBox.TextBody.GetLastParagraph());
			equationNodeParagraph.Justification = EquationHorizontalJustificationType.CenterGroup;
			equationNodeParagraph.AddChild(EquationNodeType.Text);
			equationNodeParagraph.SetContent(array[i]);
			theTextBox.TextBody.AddSetting(equationNodeParagraph);
			if (i != array.Length - 1)
			{
				TextParagraph node = new TextParagraph(0, array[i].Length, Worksheets.GetWorkbook(), theTextBox.TextBody);
				theTextBox.TextBody.AddSetting(node);
			}
		}
	}

	//
	// Summary:
	//     Counts the lines of the text from the start position up to the end position.
	private static int CountLines(string text, int end, int start)
	{
		// Counts line feeds from start up to, but not including, end, clipped to the text length,
		// plus one. For "a\nb\nc" with start 0 and end 3 the result is 2. Note that end comes
		// before start in the parameter list.
		int count = 1;
		for (int i = start; i < end && i < text.Length; i++)
		{
			if (text[i] == '\n')
			{
				count++;
			}
		}
		return count;
	}

	//
	// Summary:
	//     Drops the current hyperlink once it starts at the given cell.
	//
	//
	// Parameters:
	//   theCell:
	//     The target cell.
	private void ClearHyperlinkIfMoved(Cell theCell)
	{
		// Only the range's top-left corner is compared, so a hyperlink starting at this cell is
		// released whatever its size.
		if (CurrentHyperlink != null && CurrentHyperlink.CellRange.StartColumn == theCell.Column && CurrentHyperlink.CellRange.StartRow == theCell.Row)
		{
			CurrentHyperlink = null;
		}
	}

	//
	// Summary:
	//     Gets the style of the enclosing node, if any.
	internal Style GetDefaultStyle()
	{
		// PeekNode(1) is the node one level below the top of the import context. Without it, or
		// when it has no style, the result is null.
		HtmlNode node = ImportContext.PeekNode(1);
		if (node != null)
		{
			return node.GetStyle();
		}
		return null;
	}

	//
	// Summary:
	//     Sets the style of the specified node from its parent or the active cell.
	//
	//
	// Parameters:
	//   kind:
	//     The kind of the element.
	//
	//   tl:
	//     The node identified with the current style.
	internal void ApplyFormatNode(ElementKind kind, HtmlNode tl)
	{
		// The node gets a fresh style before anything else, so it has one even on the early
		// return.
		Style style = null;
		HtmlNode parent = tl.Parent;
		Style style2 = new Style(GetWorksheets());
		tl.SetStyle(style2);
		// The base comes from the parent's style if it has one, otherwise from the active cell.
		// With neither, the element kind is applied to a blank style and IsFrozen is left
		// unchanged.
		if (parent != null && parent.GetStyle() != null)
		{
			style = parent.GetStyle();
		}
		else
		{
			Cell cell = GetActiveCell();
			if (cell == null)
			{
				CellStyler.ApplyElement(kind, style2, tl);
				return;
			}
			style = cell.GetStyle();
		}
		if (style != null)
		{
			style2.CopyFrom(style, null);
		}
		CellStyler.ApplyElement(kind, style2, tl);
		IsFrozen = true;
	}

	//
	// Summary:
	//     Decodes the entities of the text when it holds an ampersand.
	internal static string UnescapeAmpersands(string text)
	{
		// The decoder runs only when an ampersand is present. Other text is returned as the same
		// string.
		string result = text;
		if (result.IndexOf('&') > -1)
		{
			return EntityDecoder.DecodeEntities(result);
		}
		return result;
	}

	//
	// Summary:
	//     Sets the title of the document.
	//
	//
	// Parameters:
	//   strBuilder:
	//     The title text.
	internal void SetDocumentTitle(StringBuilder strBuilder)
	{
		string text = strBuilder.ToString();
		text = NormalizeText(text, false);
		BuiltInDocumentPropertyCollection builtInDocumentProperties = Worksheets.BuiltInDocumentProperties;
		// Any exception from setting the title is swallowed, so a rejected title leaves loading
		// unaffected.
		try
		{
			builtInDocumentProperties.Title = text;
		}
		catch
		{
		}
	}

	private void HandleEmptyCell(object val, Cell theCell)
	{
	}

	//
	// Summary:
	//     Moves the current column over the pending column span of the current group.
	internal void AdvanceColumnSpan()
	{
		ColumnGroup group = ImportContext.GetCurrentGroup();
		// Applies only when the group has a pending column count and no offset. Column 5 with
		// ColumnIndex 3 moves to 7, and ColumnIndex is zeroed so the skip happens once.
		if (group != null && group.ColumnIndex > 0 && group.Offset == 0)
		{
			columnIndex += group.ColumnIndex - 1;
			group.ColumnIndex = 0;
		}
	}

	//
	// Summary:
	//     Checks whether there is merged cell in the layout.
	//
	//
	// Parameters:
	//   box:
	//     table layout information.
	private void ApplyMergeRules(ColumnGroup box)
	{
		// RowsSkipped holds the entry count at the last sort, so the list is re-sorted only after
		// it grows.
		ArrayList arrayList = box.Entries;
		if (arrayList.Count > RowsSkipped)
		{
			MergedAreaComparer iComparer = new MergedAreaComparer();
			arrayList.Sort(iComparer);
			RowsSkipped = arrayList.Count;
		}
		for (int i = 0; i < arrayList.Count; i++)
		{
			CellArea cellArea = (CellArea)arrayList[i];
			if (rowIndex < cellArea.StartRow || rowIndex > cellArea.EndRow)
			{
				continue;
			}
			// At an area's start column, a single-row area is dropped from the list and unmerged,
			// and RowsSkipped is zeroed so the next call sorts again. A multi-row area in the
			// current region moves the column past its full width.
			if (columnIndex == cellArea.StartColumn)
			{
				if (cellArea.StartRow == cellArea.EndRow)
				{
					arrayList.RemoveAt(i);
					RemoveMergedArea(cellArea);
					RowsSkipped = 0;
				}
				else if (box.GetIndex() == ImportContext.RegionIndex)
				{
					columnIndex += cellArea.EndColumn - cellArea.StartColumn + 1;
				}
			}
			else if (columnIndex >= cellArea.StartColumn && columnIndex <= cellArea.EndColumn && box.GetIndex() == ImportContext.RegionIndex)
			{
				columnIndex += cellArea.EndColumn - cellArea.StartColumn;
			}
		}
	}

	//
	// Summary:
	//     To remove merged area when cell column is covered.
	//
	//
	// Parameters:
	//   area:
	//     The merged area of the HTML table.
	private void RemoveMergedArea(CellArea area)
	{
		// Only the first intersecting merged area triggers work, and the loop stops after it
		// either way. The unmerge uses the given area's bounds. The key is removed from
		// MergedAreas only when the merged list actually shrank.
		int count = cells.MergedAreaList.Count;
		int i = 0;
		for (int num = count; i < num; i++)
		{
			CellArea cellArea = cells.MergedAreaList[i];
			if (!area.IntersectsWith(cellArea))
			{
				continue;
			}
			int count2 = cells.MergedAreaList.Count;
			cells.MergedAreaList.Unmerge(area.StartRow, area.StartColumn, area.EndRow - area.StartRow + 1, area.EndColumn - area.StartColumn + 1);
			ClearInnerBorders(area);
			if (count2 <= cells.MergedAreaList.Count)
			{
				break;
			}
			long key = GetCellKey(area.StartRow, area.StartColumn);
			MergedAreas.Remove(key);
			break;
		}
	}

	//
	// Summary:
	//     Removes the borders between the cells inside the area.
	private void ClearInnerBorders(CellArea area)
	{
		// Each cell loses only the borders facing another cell of the area, so the outer frame
		// stays. In a 2 by 2 area the top-left cell loses its right and bottom borders.
		Style style = null;
		for (int row = area.StartRow; row <= area.EndRow; row++)
		{
			for (int column = area.StartColumn; column <= area.EndColumn; column++)
			{
				Cell cell = cells[row, column];
				style = cell.GetStyle();
				if (column < area.EndColumn)
				{
					style.Borders[BorderType.RightBorder].LineStyle = CellBorderType.None;
				}
				if (column > area.StartColumn)
				{
					style.Borders[BorderType.LeftBorder].LineStyle = CellBorderType.None;
				}
				if (row < area.EndRow)
				{
					style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.None;
				}
				if (row > area.StartRow)
				{
					style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
				}
				cell.SetStyle(style);
			}
		}
	}

	//
	// Summary:
	//     Imports the formula text to the cell.
	//
	//
	// Parameters:
	//   val:
	//     The formula text.
	//
	//   theCell:
	//     The current cell.
	//
	//   arr:
	//     The range of the array formula, or null.
	private void SetFormulaText(string val, Cell theCell, string arr)
	{
		// Null text is ignored. Parse errors from either formula form are swallowed, and reference
		// validation is turned off for the plain formula.
		if (val != null)
		{
			val = UnescapeAmpersands(val);
			try
			{
				if (arr != null)
				{
					SetArrayFormulaText(arr, val, theCell);
				}
				else
				{
					FormulaParseOptions formulaParseOptions = new FormulaParseOptions();
					formulaParseOptions.ValidateReferences = false;
					theCell.SetFormula(val, formulaParseOptions, null);
				}
			}
			catch
			{
			}
		}
	}

	//
	// Summary:
	//     Imports the array formula text to the cell.
	//
	//
	// Parameters:
	//   arr:
	//     The range of the array formula.
	//
	//   val:
	//     The formula text.
	//
	//   theCell:
	//     The current cell.
	private void SetArrayFormulaText(string arr, string val, Cell theCell)
	{
		// "A1:B3" splits at the colon into a 3-row, 2-column array formula. Text without a colon,
		// or with one at index 0, gives a 1 by 1 array.
		int num = arr.IndexOf(':');
		if (num > 0)
		{
			CellArea cellArea = CellArea.CreateCellArea(arr.Substring(0, num), arr.Substring(num + 1));
			theCell.SetArrayFormula(UnescapeAmpersands(val), cellArea.GetRowCount(), cellArea.GetColumnCount());
		}
		else
		{
			theCell.SetArrayFormula(UnescapeAmpersands(val), 1, 1);
		}
	}

	//
	// Summary:
	//     Imports the raw value to the theCell.
	//
	//
	// Parameters:
	//   val:
	//     The raw value.
	//
	//   theCell:
	//     The current cell.
	private void SetTypedValue(string val, Cell theCell)
	{
		// Every occurrence of the table string is removed first. A value empty after that is
		// ignored.
		if (val == null)
		{
			return;
		}
		val = val.Replace(StringTable.Get(-301353964), string.Empty);
		if (val.Length == 0)
		{
			return;
		}
		try
		{
			// When IsPlainInt32 returns 0, the text is parsed as an invariant-culture double.
			// Otherwise it is converted to a 64-bit integer and stored through a record holding
			// its value type. Failures are reported, not thrown.
			if (global::StyleParser.IsPlainInt32(val) == 0)
			{
				theCell.SetValueInternal(ValueKind5.Numeric, CssValueFormatter.ParseDoubleInvariant(val));
				return;
			}
			CellRecord4 record = new CellRecord4();
			NumberCodec2.SetLongValue(EnumStringConverter.ToInt64(val), record);
			theCell.SetValueInternal(record.ValueType, record.Value);
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
		}
	}

	//
	// Summary:
	//     Applies the collected widths to the columns.
	internal void ApplyAutoFitWidths()
	{
		// Skipped entirely when auto-fit is on, and in that case the collected widths are not
		// cleared. Otherwise each collected width only widens its column.
		if (loadOptions.AutoFitColsAndRows)
		{
			return;
		}
		IDictionaryEnumerator dictionaryEnumerator = columnWidths.GetEnumerator();
		while (dictionaryEnumerator.MoveNext())
		{
			int index = (int)dictionaryEnumerator.Key;
			Column column = cells.Columns[index];
			int num = (int)dictionaryEnumerator.Value;
			if (num > column.GetPixelWidth())
			{
				column.SetPixelWidth(num);
			}
		}
		columnWidths.Clear();
	}

	//
	// Summary:
	//     Records the picture, keeping the entries ordered by position.
	//
	//
	// Parameters:
	//   picPosition:
	//     The picture position.
	//
	//   shape:
	//     The picture.
	private void InsertShapeEntry(int picPosition, Shape shape)
	{
		// Negative positions are ignored. A first entry whose position equals the newest drawing
		// index is not recorded at all.
		if (picPosition < 0)
		{
			return;
		}
		if (PendingShapes.Count == 0 && picPosition == currentSheet.DrawingShapes.Count - 1)
		{
			return;
		}
		AnchorRecord record = new AnchorRecord(shape, picPosition);
		// shapeIndex holds the index of the newest drawing shape, which is the slot the picture
		// will be moved out of later.
		record.shapeIndex = currentSheet.DrawingShapes.Count - 1;
		if (PendingShapes.Count == 0)
		{
			PendingShapes.Add(record);
			return;
		}
		int num = PendingShapes.Count - 1;
		AnchorRecord record2 = PendingShapes[num];
		// Entries stay sorted by sheetIndex. A position not below the last entry is appended;
		// otherwise the remaining entries are binary-searched.
		if (picPosition >= record2.sheetIndex)
		{
			PendingShapes.Add(record);
			return;
		}
		num--;
		int num2 = 0;
		int num3 = 0;
		while (num2 <= num)
		{
			num3 = (num2 + num) / 2;
			record2 = PendingShapes[num3];
			if (picPosition > record2.sheetIndex)
			{
				num2 = num3 + 1;
				continue;
			}
			// An equal position is inserted after its match, so pictures with the same position
			// keep their arrival order.
			if (picPosition == record2.sheetIndex)
			{
				PendingShapes.Insert(num3 + 1, record);
				return;
			}
			num = num3 - 1;
		}
		// Example with positions [1, 4, 6] and a new 3: the search ends at index 1 (value 4), 3 is
		// not greater, so it is inserted there, giving [1, 3, 4, 6].
		record2 = PendingShapes[num3];
		if (picPosition > record2.sheetIndex)
		{
			PendingShapes.Insert(num3 + 1, record);
		}
		else
		{
			PendingShapes.Insert(num3, record);
		}
	}

	//
	// Summary:
	//     Deals with the pictures in HTML doc and resets the state of the sheet.
	internal void FlushShapeEntries()
	{
		// Reordering happens only when at least two pictures are pending. The minimum recorded
		// position is found first.
		if (currentSheet != null && PendingShapes.Count > 1)
		{
			ShapeCollection shapeCollection = currentSheet.DrawingShapes;
			int num = int.MaxValue;
			List<AnchorRecord> list = new List<AnchorRecord>();
			IndexList indexList = new IndexList();
			for (int i = 0; i < PendingShapes.Count; i++)
			{
				AnchorRecord record = PendingShapes[i];
				if (record.sheetIndex < num)
				{
					num = record.sheetIndex;
				}
			}
			// Starting at the first entry above that minimum, every later entry with a valid
			// shapeIndex is collected. indexList stores each shape index by replacing the first
			// stored value that is not smaller, or else by appending it.
			for (int j = 0; j < PendingShapes.Count; j++)
			{
				if (PendingShapes[j].sheetIndex <= num)
				{
					continue;
				}
				for (int k = j; k < PendingShapes.Count; k++)
				{
					AnchorRecord record2 = PendingShapes[k];
					if (record2.shapeIndex >= 0)
					{
						bool flag = false;
						for (int l = 0; l < indexList.GetCount(); l++)
						{
							if (record2.shapeIndex <= indexList[l])
							{
								indexList.Set(l, record2.shapeIndex);
								flag = true;
								break;
							}
						}
						if (!flag)
						{
							indexList.Add(record2.shapeIndex);
						}
						list.Add(record2);
					}
				}
				break;
			}
			// Shapes are removed from the last indexList entry back to the first, and the
			// collected pictures are then reinserted at their recorded positions in list order.
			for (int num2 = indexList.GetCount() - 1; num2 >= 0; num2--)
			{
				shapeCollection.RemoveShapeAt(indexList[num2]);
			}
			for (int m = 0; m < list.Count; m++)
			{
				AnchorRecord record3 = list[m];
				shapeCollection.InsertShape(record3.sheetIndex, record3.shape);
			}
		}
		// All per-sheet state is reset: position to -1 on both axes, span, merge caches, buffer,
		// width tables and entries.
		PendingShapes = new List<AnchorRecord>();
		columnIndex = -1;
		rowIndex = -1;
		SpanCount = 0;
		ClearCachedState();
		textBuffer.Reset();
		columnWidths.Clear();
		ColumnWidthLocked.Clear();
		Entries.Clear();
		IsFrozen = false;
		// For block-level content, a row whose group level is lower than the previous row's is
		// collapsed. With levels 0, 1, 1, 0 the fourth row is collapsed.
		if (IsBlockLevel && cells != null)
		{
			int num3 = 0;
			foreach (Row row in cells.Rows)
			{
				if (row.GroupLevel < num3)
				{
					row.IsCollapsed = true;
				}
				num3 = row.GroupLevel;
			}
		}
		IsBlockLevel = false;
	}

	//
	// Summary:
	//     Resets the buffered input.
	internal void ResetInputState()
	{
		textBuffer.Reset();
		IsFrozen = false;
	}

	internal int GetInputIndex()
	{
		// Returns the buffer's link count.
		return textBuffer.GetLinkCount();
	}

	//
	// Summary:
	//     To append font from anther one.
	//
	//
	// Parameters:
	//   style:
	//     Cell style.
	//
	//   font:
	//     The appended font.
	private void MergeFontInto(Style style, Font font)
	{
		// Bold and italic are only ever switched on. Underline is overwritten whenever the source
		// has one, and strike is copied only when the target has none.
		if (font == null)
		{
			return;
		}
		if (font.IsBold && !style.Font.IsBold)
		{
			style.Font.IsBold = true;
		}
		if (font.IsItalic && !style.Font.IsItalic)
		{
			style.Font.IsItalic = true;
		}
		if (font.Underline != FontUnderlineType.None)
		{
			style.Font.Underline = font.Underline;
		}
		if (font.StrikeType != TextStrikeType.None && style.Font.StrikeType == TextStrikeType.None)
		{
			style.Font.StrikeType = font.StrikeType;
		}
		// Color is copied only when some RGB channel is non-zero, so a pure black source color is
		// treated as unset. Size is copied only when the source marks it as modified.
		if (font.Color.R != 0 || font.Color.G != 0 || font.Color.B != 0)
		{
			style.Font.Color = font.Color;
		}
		if (font.IsModified(StyleModifyFlag.FontSize))
		{
			style.Font.DoubleSize = font.DoubleSize;
		}
	}

	//
	// Summary:
	//     Applies to the cell the fonts of the buffered runs.
	internal void ApplyRunFormatting()
	{
		Cell cell = GetActiveCell();
		if (cell == null)
		{
			return;
		}
		// For a non-string cell, only a single buffered run matters. The enclosing node's style is
		// merged over a copy of the cell style.
		if (cell.Type != CellValueType.IsString)
		{
			if (GetInputIndex() == 1)
			{
				Style style = GetDefaultStyle();
				if (style == null)
				{
					return;
				}
				Style style2 = new Style(GetWorksheets());
				style2.CopyFrom(cell.GetStyle(), null);
				StyleApplier2.Merge(style2, style);
				cell.SetStyleDirect(style2);
			}
			return;
		}
		int num = GetInputIndex();
		if (num == 1)
		{
			// A single run that spans the whole string, or the whole string minus the context's
			// leading offset, merges its font into the cell style by the same rules as
			// MergeFontInto.
			if (cell.StringValue.Length == textBuffer.GetFirstRun().GetSecondaryIndex() || (ImportContext.HasLeadingOffset() && cell.StringValue.Length - ImportContext.GetLeadingOffset() == textBuffer.GetFirstRun().GetSecondaryIndex()))
			{
				Font font = textBuffer.GetFirstRun().GetFont();
				Style style3 = cell.GetStyle();
				if (font != null)
				{
					if (font.IsBold && !style3.Font.IsBold)
					{
						style3.Font.IsBold = true;
					}
					if (font.IsItalic && !style3.Font.IsItalic)
					{
						style3.Font.IsItalic = true;
					}
					if (font.Underline != FontUnderlineType.None)
					{
						style3.Font.Underline = font.Underline;
					}
					if (font.StrikeType != TextStrikeType.None && style3.Font.StrikeType == TextStrikeType.None)
					{
						style3.Font.StrikeType = font.StrikeType;
					}
					if (font.Color.R != 0 || font.Color.G != 0 || font.Color.B != 0)
					{
						style3.Font.Color = font.Color;
					}
					if (font.IsModified(StyleModifyFlag.FontSize))
					{
						style3.Font.DoubleSize = font.DoubleSize;
					}
				}
				// A full-length run sets the merged style on the cell. Otherwise the run's font
				// goes to the character range shifted by the leading offset.
				if (cell.StringValue.Length == textBuffer.GetFirstRun().GetSecondaryIndex())
				{
					cell.SetStyleDirect(style3);
					return;
				}
				StyleEntry entry = textBuffer.GetFirstRun();
				cell.Characters(entry.GetPrimaryIndex() + ImportContext.GetLeadingOffset(), entry.GetSecondaryIndex()).Font.CopyFrom(entry.GetFont(), null);
				return;
			}
		}
		if (num == 1)
		{
			// A single run is left alone when the sheet's newest hyperlink covers exactly this one
			// cell.
			int count = cell.Worksheet.HyperlinkList.Count;
			if (count > 0)
			{
				CellArea area = cell.Worksheet.HyperlinkList[count - 1].Area;
				CellsHelper.CellNameToIndex(cell.Name, out var row, out var column);
				if (area.StartRow == row && area.EndRow == row && area.StartColumn == column && area.EndColumn == column)
				{
					return;
				}
			}
		}
		for (int i = 0; i < textBuffer.Count; i++)
		{
			StyleEntry entry2 = textBuffer[i];
			// Each unlocked run gets its font on its character range, except a run whose secondary
			// index equals the whole buffer length on a numeric cell.
			if (!entry2.isLocked && (entry2.GetSecondaryIndex() != textBuffer.GetLength() || cell.Type != CellValueType.IsNumeric))
			{
				cell.Characters(entry2.GetPrimaryIndex(), entry2.GetSecondaryIndex()).Font.CopyFrom(entry2.GetFont(), null);
			}
		}
	}

	//
	// Summary:
	//     Reset the parser use before beginning to parse another Html chunk.
	internal void ClearCachedState()
	{
		// Zeroing RowsSkipped makes the next ApplyMergeRules sort its entries again.
		ColumnGroup group = ImportContext.GetCurrentGroup();
		if (group != null)
		{
			group.Entries.Clear();
			group.Lookup.Clear();
		}
		MergedAreas.Clear();
		RowsSkipped = 0;
	}

	internal bool IsSuspended()
	{
		return HasPendingRow;
	}

	internal void SetSuspended(bool value)
	{
		HasPendingRow = value;
	}

	//
	// Summary:
	//     Writes the text to the first cell of the current worksheet.
	//
	//
	// Parameters:
	//   title:
	//     The title string.
	internal void WriteTopLeftCell(string title)
	{
		if (currentSheet == null)
		{
			// With no sheet chosen yet, the first worksheet is used.
			currentSheet = Worksheets[0];
		}
		currentSheet.Cells[0, 0].PutValue(title);
	}

	//
	// Summary:
	//     Gets the current worksheet object.
	//
	// Returns:
	//     the current worksheet object.
	internal Worksheet GetCurrentSheet()
	{
		return currentSheet;
	}

	//
	// Summary:
	//     Sets the current worksheet object.
	//
	//
	// Parameters:
	//   value:
	internal void SetCurrentSheet(Worksheet value)
	{
		currentSheet = value;
		// cells is kept in step with the sheet, and becomes null when the sheet is null.
		cells = ((currentSheet == null) ? null : currentSheet.Cells);
	}

	//
	// Summary:
	//     Gets the current cells object.
	//
	// Returns:
	//     the current cells object.
	internal Cells GetCurrentCells()
	{
		return cells;
	}

	//
	// Summary:
	//     To set current cells object.
	//
	//
	// Parameters:
	//   value:
	internal void SetCurrentCells(Cells value)
	{
		cells = value;
	}

	//
	// Summary:
	//     Gets target worksheet collection to be imported.
	//
	// Returns:
	//     the target worksheet collection to be imported.
	internal WorksheetCollection GetWorksheets()
	{
		return Worksheets;
	}

	//
	// Summary:
	//     Gets target Workbook object to be imported.
	//
	// Returns:
	//     the target Workbook object to be imported.
	internal Workbook GetWorkbook()
	{
		return Worksheets.GetWorkbook();
	}

	internal Hashtable GetStyleMap()
	{
		return CachedValues;
	}

	//
	// Summary:
	//     Gets dictionary mapping style id to style index.
	internal Hashtable GetStyleIndexes()
	{
		return styleIndexes;
	}

	//
	// Summary:
	//     Sets dictionary mapping style id to style index.
	//
	//
	// Parameters:
	//   value:
	internal void SetStyleIndexes(Hashtable value)
	{
		styleIndexes = value;
		// The styler receives the same table, so lookups through either object agree.
		CellStyler.StyleIndexes = value;
	}

	//
	// Summary:
	//     Gets dictionary mapping style id of rule with style id.
	internal Hashtable GetRuleTable()
	{
		return CssRules;
	}

	//
	// Summary:
	//     Sets dictionary mapping style id of rule with style id.
	//
	//
	// Parameters:
	//   value:
	internal void SetRuleTable(Hashtable value)
	{
		CssRules = value;
		// The styler receives the same table, so both see the same rules.
		CellStyler.RuleTable = value;
	}

	internal int GetIndentLevel()
	{
		// The current group's Span takes precedence, and LastIndex applies only when there is no
		// group. The setter below writes both.
		ColumnGroup group = ImportContext.GetCurrentGroup();
		if (group != null)
		{
			return group.Span;
		}
		return LastIndex;
	}

	internal void SetIndentLevel(int value)
	{
		LastIndex = value;
		ColumnGroup group = ImportContext.GetCurrentGroup();
		if (group != null)
		{
			group.Span = value;
		}
	}

	//
	// Summary:
	//     Applies style to the cells, the area in the specified tag.
	//
	//
	// Parameters:
	//   tl:
	//     The node identified with the current style.
	internal void ApplyNodeStyles(HtmlNode tl)
	{
		// The pool style is fetched only when the node's index is not 15.
		int num = CellStyler.GetStyleIndex(tl);
		Style style2 = null;
		if (num != 15)
		{
			style2 = GetWorksheets().GetStylePool().GetAt(num);
		}
		Cell cell = GetActiveCell();
		Style style = tl.GetStyle();
		Style resolved = ResolveNodeStyle(tl);
		// Without an active cell or a pool style, a style is built for the node alone. It starts
		// from the resolved style, and the pool style is merged in when present.
		if (cell == null || style2 == null)
		{
			if (cell == null && resolved != null)
			{
				if (style == null)
				{
					style = new Style(GetWorksheets());
					style.CopyFrom(resolved, null);
				}
				else
				{
					StyleApplier2.Merge(style, resolved);
				}
				if (style2 != null)
				{
					StyleApplier2.Merge(style, style2);
				}
			}
			// The nearest ancestor with an alignment rule sets the style base, taken from the
			// parent's style or the cell's. That rule's align text then maps three table strings
			// to left, center or right.
			for (HtmlNode parent = tl.Parent; parent != null; parent = parent.Parent)
			{
				if (parent.Rule == null)
				{
					continue;
				}
				style = new Style(GetWorksheets());
				if (tl.Parent.GetStyle() == null)
				{
					if (cell != null)
					{
						style.CopyFrom(cell.GetStyle(), null);
					}
				}
				else
				{
					style.CopyFrom(tl.Parent.GetStyle(), null);
					if (cell != null)
					{
						StyleApplier2.Merge(style, cell.GetStyle());
					}
				}
				AlignmentRule rule = parent.Rule;
				if (rule.Align != null)
				{
					string align = rule.Align.ToLower();
					if (align == StringTable.Get(-301364575))
					{
						style.HorizontalAlignment = TextAlignmentType.Left;
					}
					else if (align == StringTable.Get(-301417452))
					{
						style.HorizontalAlignment = TextAlignmentType.Center;
					}
					else if (align == StringTable.Get(-301364588))
					{
						style.HorizontalAlignment = TextAlignmentType.Right;
					}
				}
				StyleApplier2.ApplyAlignment(tl.GetLayout(), rule);
				break;
			}
			// The resolved style becomes the base, with the node style merged over it. The node's
			// own rule entry is applied to its layout only when the node has no Rule.
			if (resolved != null)
			{
				style2 = new Style(GetWorksheets());
				style2.CopyFrom(resolved, null);
				if (style != null)
				{
					StyleApplier2.Merge(style2, style);
				}
				style = style2;
			}
			if (tl.Rule == null)
			{
				StyleApplier2.ApplyAlignment(tl.GetLayout(), (AlignmentRule)CssRules[tl.Id]);
			}
			StyleApplier2.ApplyNode(style, tl, GetWorksheets().GetStylePool(), CssRules);
			tl.SetStyle(style);
			return;
		}
		// With a cell and a pool style, a cell still at index 15 simply takes the node's index.
		// Otherwise the pool style is merged over a copy of the cell style.
		if (cell.GetStyleIndex() == 15)
		{
			cell.SetStyleIndex(num);
		}
		else
		{
			Style style3 = new Style(GetWorksheets());
			style3.CopyFrom(cell.GetStyle(), null);
			StyleApplier2.Merge(style3, style2);
			StyleApplier2.ApplyNode(style3, tl, GetWorksheets().GetStylePool(), CssRules);
			cell.SetStyleDirect(style3);
			tl.SetStyle(style3);
		}
		Style cellStyle = cell.GetStyle();
		tl.SetStyle(cellStyle);
		// When baseStyle is set, it is layered under the cell style, and the result is written to
		// both the cell and the node.
		if (baseStyle != null)
		{
			Style style4 = new Style(GetWorksheets());
			style4.CopyFrom(baseStyle, null);
			StyleApplier2.Merge(style4, cellStyle);
			StyleApplier2.ApplyNode(style4, tl, GetWorksheets().GetStylePool(), CssRules);
			cell.SetStyleDirect(style4);
			tl.SetStyle(style4);
		}
		IsFrozen = true;
		// Header cells get bold set on the node's style, falling back to the cell style when the
		// node has none.
		if (ImportContext.IsHeaderCell())
		{
			if (tl.GetStyle() == null)
			{
				tl.SetStyle(cell.GetStyle());
			}
			tl.GetStyle().Font.IsBold = true;
		}
	}

	//
	// Summary:
	//     Gets the style of specific tag.
	//     If the specific tag has no style, the style of its parent tag will be
	//     returned.
	//
	//
	// Parameters:
	//   tl:
	//     The node identified with the current style.
	//
	// Returns:
	//     Returns the style of current tag; or the style of current tag's closest
	//     ancestor; or null if current tag and current tag's ancestor both
	//     have no style.
	internal Style ResolveNodeStyle(HtmlNode tl)
	{
		HtmlNode current = tl;
		// If the node has no direct index, the styler's node reference supplies one and also
		// applies that reference's rule alignment.
		int num = FindStyleIndex(tl);
		int num2 = -1;
		if (num == -1)
		{
			NodeRef nodeRef = CellStyler.FindNodeRef(tl);
			if (nodeRef != null)
			{
				num = nodeRef.StyleIndex;
				StyleApplier2.ApplyAlignment(tl.GetLayout(), (AlignmentRule)CssRules[nodeRef.GetRuleId()]);
			}
		}
		// With still no index, ancestors are searched in styleIndexes from the node upward. The
		// first hit also sets the node's Rule, and a miss returns null.
		if (num == -1)
		{
			while (current != null)
			{
				object obj = styleIndexes[current.Id];
				if (obj != null)
				{
					num2 = (int)obj;
					tl.Rule = (AlignmentRule)CssRules[current.Id];
					break;
				}
				current = current.Parent;
			}
			if (num2 == -1)
			{
				return null;
			}
		}
		// The returned style is a copy when a direct index was found. current is then the node
		// itself; otherwise it is the ancestor that matched, and its Id chooses the rule applied.
		Style style = GetWorksheets().GetStylePool().GetAt((num2 == -1) ? num : num2);
		if (num != -1)
		{
			Style style2 = GetWorksheets().GetStylePool().GetAt(num);
			Style style3 = new Style(GetWorksheets());
			style3.CopyFrom(style, null);
			StyleApplier2.Merge(style3, style2);
			style = style3;
		}
		StyleApplier2.ApplyRule(tl, current.Id, CssRules);
		// An ancestor index of 15 on a simple node returns a fresh style merged from the result
		// instead of the pool object.
		if (num2 == 15 && tl.IsSimple())
		{
			Style style4 = new Style(GetWorksheets());
			StyleApplier2.Merge(style4, style);
			return style4;
		}
		return style;
	}
}
