/*
 * Turns parsed HTML nodes into worksheet content: it computes a Style for each node from inline
 * CSS, the parent's stored style and table styles, and keeps that style on the node through
 * bura/burb. Text fragments go into textBuffer as styled runs that later calls read back. rowIndex
 * and pxe act as the row/column cursor, and they are moved here, in ApplyRowLayout and in
 * ApplyMergedRowBottom. The pxm flag is set by the style methods and cleared by TryWriteText once
 * it has opened a new run, so a node's style must be stored before its text arrives. Pending items
 * pya, pyb and pye are consumed by CommitPendingEdits, and WriteCell flushes the collected input
 * into the active cell.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Tables;
using System.Text;
using Font = Aspose.Cells.Font;

internal sealed partial class CellInputWriter
{
	/// <summary>
	/// Returns early when there is no active cell or no inline style text. When pxr.bdle is set,
	/// the style is built fresh from the parent's stored style plus the rule result and kept only
	/// on the node, and pxm asks for a separate run. Otherwise the rule result is written straight
	/// to the active cell. In both paths StyleApplier2.bokq then merges node-specific settings into
	/// the stored style.
	/// </summary>
	internal void ApplyCellStyle2(HtmlNode elem)
	{
		Cell cell = GetActiveCell();

		string s = elem.buqj;
		if (cell == null || s == null)
		{
			return;
		}
		Style evStyle;
		if (pxr.bdle)
		{
			evStyle = new Style(pwo);
			if (elem.buqc != null && elem.buqc.burb() != null)
			{
				StyleApplier2.bokq(evStyle, elem.buqc.burb());
			}
			// ApplyRuleSet starts from the cell's current style, and its result is merged onto the
			// parent-seeded copy built above.
			Style elemStyle = ApplyRuleSet(s, cell.GetStyle(), elem, false);
			StyleApplier2.bokq(evStyle, elemStyle);
			elem.bura(evStyle);
			pxm = true;
		}
		else
		{
			evStyle = ApplyRuleSet(s, cell.GetStyle(), elem, false);
			cell.cbjy(evStyle);
			elem.bura(evStyle);
		}
		StyleApplier2.bokq(elem.burb(), elem, GetWorksheets().cjfi(), pwt);
	}

	/// <summary>
	/// Acts only for direct children of a table cell and only before any input is collected
	/// (GetInputIndex() == 0). It passes inlineElem as false, so a Bold node may write its style to
	/// the cell.
	/// </summary>
	internal void ApplyPendingStyle(HtmlNode elem)
	{
		HtmlNode parentElem = elem.buqc;

		if (parentElem != null && parentElem.buqh == ElementKind.TableCell && GetInputIndex() == 0)
		{
			ApplyStyleToRun(elem, false);
		}
	}

	internal void ReadCellText(HtmlNode elem)
	{
		_ = elem.buqj;
	}

	/// <summary>
	/// The base style for the rule set is chosen in this order: the node's own stored style, then
	/// the parent's, then the active cell's style, then a blank Style. A table style, when found,
	/// is then layered on top, and the result is stored on the node.
	/// </summary>
	internal void ApplyStyleToRun(HtmlNode elem, bool inlineElem)
	{
		string s = elem.buqj;
		HtmlNode parentElem = elem.buqc;
		Style evStyle = null;
		Cell cell = null;
		// With no inline style text, the method continues only when pxr.bdlu() is true; evStyle
		// then stays null and is filled from a table style or from the parent.
		if (s == null)
		{
			if (!pxr.bdlu())
			{
				return;
			}
		}
		else
		{
			Style tmpStyle = null;
			if (elem.burb() != null)
			{
				tmpStyle = elem.burb();
			}
			else if (parentElem != null && parentElem.burb() != null)
			{
				tmpStyle = parentElem.burb();
			}
			if (tmpStyle != null)
			{
				// A stored style is run through chyq into a new Style, so ApplyRuleSet works on
				// that new object and not on the one held by the node or parent.
				Style tmpStyle2 = new Style(pwo);
				tmpStyle2.chyq(tmpStyle, null);
				tmpStyle = tmpStyle2;
			}
			else
			{
				cell = GetActiveCell();
				if (cell != null)
				{
					tmpStyle = cell.GetStyle();
				}
			}
			if (tmpStyle == null)
			{
				tmpStyle = new Style(pwo);
			}
			// The style text is lowercased here, unlike in ApplyCellStyle2, which passes it
			// unchanged.
			evStyle = ApplyRuleSet(s.ToLower(), tmpStyle, elem, true);
		}
		Style tableStyle = null;
		bool hasTableStyle = false;
		string tableStyleName = elem.buqk;
		// 15 is the value the code treats as "no table style from CellStyler.bokr". A name that
		// bokr does not resolve still counts when GetStyleIndexes() contains it; its index is then
		// read from pws below.
		int evTableStyle = 15;
		if (tableStyleName != null)
		{
			evTableStyle = CellStyler.bokr(elem);
			if (evTableStyle != 15)
			{
				hasTableStyle = true;
			}
			else if (tableStyleName != null && GetStyleIndexes().ContainsKey(tableStyleName))
			{
				hasTableStyle = true;
			}
		}
		if (hasTableStyle)
		{
			if (evTableStyle == 15)
			{
				evTableStyle = (int)pws[tableStyleName];
			}
			tableStyle = GetWorksheets().cjfi().yan(evTableStyle);
			if (evStyle == null)
			{
				evStyle = tableStyle;
			}
			else
			{
				// When an inline rule style already exists, the table style is merged into it with
				// chys instead of replacing it.
				evStyle.chys(tableStyle, null);
			}
		}
		else
		{
			Style tableStyle2 = CellStyler.boks(elem);
			if (tableStyle2 != null)
			{
				if (evStyle == null)
				{
					evStyle = new Style(pwo);
				}
				StyleApplier2.bokq(evStyle, tableStyle2);
			}
		}
		// This fallback runs only when neither the inline text nor a table style produced
		// anything; the new style is seeded from the parent's stored style.
		if (evStyle == null)
		{
			evStyle = new Style(pwo);
			if (elem.buqc != null)
			{
				StyleApplier2.bokq(evStyle, elem.buqc.burb());
			}
		}
		StyleApplier2.bokq(evStyle, elem, GetWorksheets().cjfi(), pwt);
		elem.bura(evStyle);
		// An inline element only raises pxm so that its text gets its own run. A Bold element
		// reached through the non-inline path writes the style to the active cell, reusing the
		// cell fetched earlier when there is one.
		if (inlineElem)
		{
			pxm = true;
		}
		else if (elem.buqh == ElementKind.Bold)
		{
			if (cell == null)
			{
				cell = GetActiveCell();
			}
			if (cell != null)
			{
				cell.cbjy(evStyle);
			}
		}
		if (elem.buqp != null)
		{
			ApplyCellBackground(elem.buri().bcdd());
		}
	}

	/// <summary>
	/// pxe is reset to 0 even when the node has no style text and the method returns. Otherwise the
	/// node's style is built from the parent's stored style plus its parsed declarations, and pxm
	/// is set.
	/// </summary>
	internal void WriteFormattedText(HtmlNode elem)
	{
		pxe = 0;
		string s = elem.buqj;
		if (s == null)
		{
			return;
		}
		pxm = true;
		Style evStyle = new Style(pwo);
		if (elem.buqc != null && elem.buqc.burb() != null)
		{
			evStyle.chyq(elem.buqc.burb(), null);
		}
		ApplyInlineDeclarations(s, evStyle, elem);
		StyleApplier2.bokq(evStyle, elem, GetWorksheets().cjfi(), pwt);
		elem.bura(evStyle);
	}

	/// <summary>
	/// font-weight only turns bold on, when its value matches "bold"; it never turns bold off. A
	/// "bold" property is ignored, and mso-comment is stored on the node's buri() object instead of
	/// the style. Every other declaration goes to the generic StyleApplier2.bokq. After the loop,
	/// pxr.bdmb() forces bold whatever the declarations said.
	/// </summary>
	private void ApplyInlineDeclarations(string style, Style evStyle, HtmlNode evElement)
	{
		SettingsParser parser = new SettingsParser();
		parser.SetSourceText(style);
		foreach (CssDeclaration nv in parser.ParseAll())
		{
			string n = nv.biqj().ToLower();
			if (n == "font-weight")
			{
				if (StringHelper.bfha(nv.biqk(), "bold"))
				{
					evStyle.Font.IsBold = true;
				}
				continue;
			}
			if (n == "bold")
			{
				continue;
			}
			if (n == "font-family")
			{
				StyleApplier2.bokq(nv.biqk().Trim().ToLower(), evStyle.Font);
				continue;
			}
			if (n == "font-size")
			{
				StyleApplier2.bokr(nv.biqk().ToLower(), evStyle.Font);
				continue;
			}
			if (n == "mso-comment")
			{
				evElement.buri().bcdl(nv.biqk());
				continue;
			}
			StyleApplier2.bokq(nv, evStyle, evElement.buri());
		}
		if (pxr.bdmb())
		{
			evStyle.Font.IsBold = true;
		}
	}

	/// <summary>
	/// elem.buqj must be non-null here, because IndexOf is called on it. The anchor record is added
	/// only when the text contains "css-insert" and CachedStyles is still empty, so at most one
	/// record is cached under that fixed name. Finally the node takes its parent's stored style.
	/// </summary>
	internal void RegisterAnchor(HtmlNode elem, string newStyle)
	{
		string s = elem.buqj;
		if (s.IndexOf("css-insert") > -1 && CachedStyles.Count == 0)
		{
			AnchorRecord wv = new AnchorRecord();
			wv.SetName("_aspose_rendered_insert_css_");
			wv.SetHyperlink(newStyle);
			wv.ApplyOptions(s, -100000);
			CachedStyles.Add(wv.GetName(), wv);
		}
		if (elem.buqc != null)
		{
			elem.bura(elem.buqc.burb());
		}
	}

	internal void ResetLayout()
	{
	}

	/// <summary>
	/// When pxr.bdmc() is set and some input exists, the last run is closed by setting its
	/// secondary index to the current buffer length.
	/// </summary>
	internal void FlushTextBuffer()
	{
		if (pxr.bdmc() && textBuffer != null)
		{
			int l = GetInputIndex();
			if (l > 0)
			{
				textBuffer.GetLastRun().SetSecondaryIndex(textBuffer.GetLength());
			}
		}
	}

	/// <summary>
	/// Acts only when pwq is set and body parsing is not in progress. The first element of the
	/// array returned by ShiftRowsWithArray becomes the new column.
	/// </summary>
	internal void MoveToColumn(int k)
	{
		if (pwq != null)
		{
			if (!pxr.isParsingBody)
			{
				int[] m = RowColumnOffsets.ShiftRowsWithArray(pwq, pxe, 0, k);
				pxe = m[0];
			}
		}
	}

	internal void IncrementRow()
	{
		rowIndex++;
	}

	internal void AdvanceRows(int n)
	{
		rowIndex += n;
	}

	/// <summary>
	/// Looks up MergedAreas by the current (rowIndex, pxe) key and returns true only when that area
	/// reaches past the current row. For an area covering rows 3 to 5, rowIndex 4 gives true (5
	/// &gt;= 5) and rowIndex 5 gives false.
	/// </summary>
	internal bool IsInsideMergedArea()
	{
		if (pwr == null)
		{
			return false;
		}
		if (pwr.cbmu.Count > 0)
		{
			object obj = MergedAreas[GetCellKey(rowIndex, pxe)];
			if (obj != null)
			{
				CellArea ca = (CellArea)obj;
				if (ca.EndRow >= rowIndex + 1)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Returns true when a merged area is keyed at the current (rowIndex, pxe), whatever rows that
	/// area covers.
	/// </summary>
	internal bool IsMergeStart()
	{
		if (pwr == null)
		{
			return false;
		}
		_ = pwr.cbmu;
		if (MergedAreas.Count > 0)
		{
			if (MergedAreas.ContainsKey(GetCellKey(rowIndex, pxe)))
			{
				return true;
			}
		}
		return false;
	}

	internal void AppendText(string field)
	{
		textBuffer.AddTextRun(field);
	}

	internal void SetText(string text)
	{
		textBuffer.ReplaceLastLine(text);
	}

	/// <summary>
	/// IsHeaderRow changes only when AppendNewline reports true. TryWriteText clears the flag again
	/// once real text is written.
	/// </summary>
	internal void SetSuppressLeadingSpace(bool value)
	{
		if (textBuffer.AppendNewline())
		{
			IsHeaderRow = value;
		}
	}

	internal void ClearSkipFlag()
	{
		IsFooterRow = false;
	}

	/// <summary>
	/// The pxe value -1 marks a row that has no column yet. In that case the cursor moves down one
	/// row, and pxe becomes 0 when the next node has no parent, its parent is Body or Span, or
	/// pxr.bdlu() is false.
	/// </summary>
	internal void ApplyRowLayout(HtmlNode elem)
	{
		// In this mode a "<br>" run is buffered instead of moving rows, and pyc is reset.
		// IsFooterRow, cleared by ClearSkipFlag, turns this path off.
		if (pxr.bdlu() && !IsFooterRow)
		{
			textBuffer.AddTextRun("<br>");
			pyc = 0f;
			return;
		}
		bool firstElement = (pxe == -1);
		if (firstElement)
		{
			rowIndex++;
			HtmlNode tmpNextElement = pxr.bdlw(1);
			if (tmpNextElement.buqc == null || tmpNextElement.buqc.buqh == ElementKind.Body || tmpNextElement.buqc.buqh == ElementKind.Span || !pxr.bdlu())
			{
				pxe = 0;
			}
			// On row 0, the first buffered run's style goes to the cell unless IsCellOccupied says
			// the cell is missing, the buffer is empty or the cell already has a value.
			if (rowIndex == 0 && textBuffer.Count > 0)
			{
				Cell cell = GetActiveCell();
				Style style = textBuffer.GetFirstRun().style;
				if (style != null && !IsCellOccupied(cell))
				{
					cell.SetStyle(style);
				}
			}
		}
		if (elem.buqj != null && !pxr.bdlu())
		{
			SettingsParser parser = new SettingsParser();
			parser.SetSourceText(elem.buqj);
			ApplyRowAttributes(parser.ParseAll(), elem, false);
			string tmpStr = (elem.buqp == null) ? null : elem.buqp.bcby;
			if (tmpStr != null)
			{
				// The length is converted by ParseLengthValue, and when the result is positive,
				// measures[1] and measures[3] are added. For example, 20 plus 2 and 3 gives 25.
				double tmpAuto = CssValueFormatter.ParseLengthValue((elem.buqp == null) ? -1000.0 : elem.buqp.bcca, tmpStr, -1);
				double[] measures = elem.buqp.bcbz;
				if (tmpAuto > 0.0 && measures != null)
				{
					tmpAuto += measures[1] + measures[3];
				}
				// Heights of 409.5 or more are not applied, and the row keeps its current height.
				// Without pwr, the height goes to the first sheet in pwo.
				if (tmpAuto < 409.5)
				{
					if (pwr == null)
					{
						pwo[0].Cells.SetRowHeight(rowIndex, tmpAuto);
					}
					else
					{
						pwr.SetRowHeight(rowIndex, tmpAuto);
					}
				}
			}
		}
		ApplyCellInput();
		// For a node that already had a column, the row advances unless the next node exists, has
		// a null buqd, and is a Paragraph or a Table.
		if (!firstElement)
		{
			if (!pxr.bdlu())
			{
				HtmlNode tmpNextElement = pxr.bdlw(1);
				if (tmpNextElement == null || tmpNextElement.buqd != null || (tmpNextElement.buqh != ElementKind.Paragraph && tmpNextElement.buqh != ElementKind.Table))
				{
					rowIndex++;
				}
			}
		}
		// When a merged area is keyed at the cursor, the active cell's style is spread over the
		// whole area. For an area covering rows 2 to 4 and columns 1 to 3, the range is 3 by 3.
		if (MergedAreas.Count > 0)
		{
			object obj2 = MergedAreas[GetCellKey(rowIndex, pxe)];
			if (obj2 != null)
			{
				CellArea ca = (CellArea)obj2;
				Cell cell = GetActiveCell();
				Range range = pwr.CreateRange(ca.StartRow, ca.StartColumn, ca.EndRow - ca.StartRow + 1, ca.EndColumn - ca.StartColumn + 1);
				StyleFlag value = new StyleFlag();
				value.All = true;
				Style style = new Style(GetWorksheets());
				style.chyq(cell.GetStyle(), null);
				range.ApplyStyle(style, value);
			}
		}
		ApplyMergedRowBottom();
	}

	/// <summary>
	/// Acts only when a merged area keyed at the cursor ends on the current row. The cursor then
	/// moves down one row, the new cell gets the style of the first TableCell under the next node,
	/// and a one-row area with the same columns is registered and styled without top or bottom
	/// borders.
	/// </summary>
	private void ApplyMergedRowBottom()
	{
		if (pwr != null)
		{
			_ = pwr.cbmu;
			if (pwr.cbmu.Count != 0)
			{
				// The bottom style is read before rowIndex changes, so it comes from the node that
				// was current at entry.
				HtmlNode tmpElem = FindChildNode(pxr.bdlw(1), ElementKind.TableCell, false);
				Style bottomStyle = (tmpElem == null) ? null : tmpElem.burb();
				object obj = MergedAreas[GetCellKey(rowIndex, pxe)];
				if (obj != null)
				{
					CellArea ca3 = (CellArea)obj;
					if (ca3.EndRow == rowIndex)
					{
						rowIndex++;
						AdvanceRows(pxr.bdlw(1), 1);
						if (bottomStyle != null)
						{
							Cell cell = GetActiveCell();
							if (cell != null)
							{
								cell.cbjy(bottomStyle);
							}
						}
						CellArea ca = CellArea.CreateCellArea(rowIndex, ca3.StartColumn, rowIndex, ca3.EndColumn);
						ColumnGroup ctp = pxr.bdmp();
						// Without a column group, the method returns after moving the row and
						// styling the cell; no area is registered and no range is styled.
						if (ctp == null)
						{
							return;
						}
						if (TryAddArea(ca, ctp.Entries))
						{
							ctp.Lookup.Add(ca.cbll(), 1);
						}
						Range range = pwr.CreateRange(ca.StartRow, ca.StartColumn, ca.EndRow - ca.StartRow + 1, ca.EndColumn - ca.StartColumn + 1);
						StyleFlag value = new StyleFlag();
						value.All = true;
						Style style = new Style(GetWorksheets());
						if (bottomStyle != null)
						{
							style.chyq(bottomStyle, null);
						}
						style.Borders[BorderType.BottomBorder].LineStyle = CellBorderType.None;
						style.Borders[BorderType.TopBorder].LineStyle = CellBorderType.None;
						range.ApplyStyle(style, value);
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// After input has started, a lone "&lt;" is dropped when formatText is false and the non-empty
	/// buffer ends in whitespace.
	/// </summary>
	private string NormalizeText(string str, bool formatText)
	{
		string s = str;
		if (GetInputIndex() > 0)
		{
			if (s.Length == 1)
			{
				if (!textBuffer.IsEmpty())
				{
					if (textBuffer.EndsWithWhitespace())
					{
						if (!formatText)
						{
							if (s == "<")
							{
								return string.Empty;
							}
						}
					}
				}
			}
		}
		if (s.IndexOf('\n') > -1)
		{
			// Without auto-fit, each '\n' and the spaces after it collapse to one space if any
			// spaces followed, and '\r' is dropped. "a\n  b" becomes "a b", while "a\nb" becomes
			// "ab".
			if (!pwp.AutoFitColsAndRows)
			{
				int length = s.Length;
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				for (int i = 0; i < length; i++)
				{
					char c = s[i];
					if (c == '\n')
					{
						bool hasSpace = false;
						char c2 = ' ';
						while ((i = i + 1) < s.Length && (c2 = s[i]) == ' ')
						{
							hasSpace = true;
						}
						if (hasSpace)
						{
							sb.Append(' ');
						}
						if (i != s.Length && c2 != '\r')
						{
							sb.Append(c2);
						}
					}
					else if (c != '\r')
					{
						sb.Append(c);
					}
				}
				s = sb.ToString();
			}
		}
		// DeleteRedundantSpaces trims all surrounding whitespace. Otherwise only tabs are trimmed,
		// and whitespace-only text is dropped while the buffer is still empty.
		if (pwp.DeleteRedundantSpaces)
		{
			return s.Trim();
		}
		char[] chars = new char[]
		{
			'\t'
		};
		string tmpStr = s.Trim(chars);
		if (textBuffer.GetLength() < 1)
		{
			if (CssValueFormatter.TrimWhitespace(tmpStr).Length == 0)
			{
				return string.Empty;
			}
		}
		return tmpStr;
	}

	internal void ClearTextBuffer()
	{
		pyc = 0f;
		textBuffer.ClearText();
	}

	internal bool HasTextContent()
	{
		return !textBuffer.IsEmpty();
	}

	/// <summary>
	/// Removes leading whitespace from every line while keeping the '\n' separators, so "  a\n  b"
	/// becomes "a\nb".
	/// </summary>
	private string TrimLineStarts(string str)
	{
		string[] vals = str.Split('\n');
		int length = vals.Length;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < length - 1; i++)
		{
			sb.Append(vals[i].TrimStart(Array.Empty<char>()));
			sb.Append('\n');
		}
		sb.Append(vals[length - 1].TrimStart(Array.Empty<char>()));
		return sb.ToString();
	}

	/// <summary>
	/// Returns the text after "mso-comment:" (12 characters, plus any following spaces) up to the
	/// next ';' or the end, trimmed. "color:red; mso-comment: x ;" yields "x". Null or empty input,
	/// or text without the marker, yields null.
	/// </summary>
	internal static string ExtractDeclaredValue(string value)
	{
		if (!string.IsNullOrEmpty(value))
		{
			int stPos = StringHelper.bfhe(value, "mso-comment:");
			if (stPos > -1)
			{
				for (stPos += 12; stPos < value.Length && value[stPos] == ' '; stPos++)
				{
				}
				int endPos;
				for (endPos = stPos; endPos < value.Length && value[endPos] != ';'; endPos++)
				{
				}
				return value.Substring(stPos, endPos - stPos).Trim();
			}
		}
		return null;
	}

	/// <summary>
	/// Walks up from the parent. The first ancestor with buqt set supplies its stored value, and
	/// nothing else changes. Otherwise the first ancestor that declares mso-comment stores the
	/// value and ends the walk. The ancestors passed on the way are then updated: they store the
	/// found value, or, when none was found, they are all marked with buqt up to the root, so later
	/// walks stop early.
	/// </summary>
	internal string ResolveInheritedValue(HtmlNode elem)
	{
		HtmlNode tmpElem = elem.buqc;
		string curMsoComment = null;
		bool hasAddedComment = false;
		while (tmpElem != null)
		{
			if (tmpElem.buqt)
			{
				hasAddedComment = true;
				curMsoComment = tmpElem.buri().bcdl();
				break;
			}
			curMsoComment = ExtractDeclaredValue(tmpElem.buqj);
			if (curMsoComment != null)
			{
				tmpElem.buri().bcdl(curMsoComment);
				break;
			}
			tmpElem = tmpElem.buqc;
		}
		if (!hasAddedComment)
		{
			if (curMsoComment == null)
			{
				for (HtmlNode tmpElem3 = elem.buqc; tmpElem3 != tmpElem; tmpElem3 = tmpElem3.buqc)
				{
					tmpElem3.buqt = true;
				}
			}
			else
			{
				for (HtmlNode tmpElem2 = elem.buqc; tmpElem2 != tmpElem; tmpElem2 = tmpElem2.buqc)
				{
					tmpElem2.buri().bcdl(curMsoComment);
				}
			}
		}
		return curMsoComment;
	}

	/// <summary>
	/// Works on the current node pxr.bdlw(1). It returns false when normalization leaves nothing to
	/// add, and otherwise true after adding at most one run. An added run may be a token run, a run
	/// opened because pxm was set, an edit-value or plain run under pxj, or a run for non-blank
	/// text.
	/// </summary>
	internal bool TryWriteText(string str)
	{
		string s = null;
		HtmlNode tbElements = pxr.bdlw(1);
		if (tbElements != null)
		{
			// When the node has no cached value, it is resolved from the node's own declaration,
			// then from CellStyler.bokw, then by inheritance, and stored back on the node.
			if (!tbElements.buqt)
			{
				s = ExtractDeclaredValue(tbElements.buqj);
				if (s == null)
				{
					AlignmentRule cp = CellStyler.bokw(tbElements);
					if (cp != null)
					{
						s = cp.bcdl();
					}
					else
					{
						s = ResolveInheritedValue(tbElements);
					}
				}
				tbElements.buri().bcdl(s);
			}
			else
			{
				s = tbElements.buri().bcdl();
			}
		}
		bool xmlfy = StyleApplier2.bokt(s);
		string newStr = NormalizeText(str, xmlfy);
		if (newStr.Length < 1)
		{
			return false;
		}
		IsHeaderRow = false;
		if (pwp.AutoFitColsAndRows)
		{
			newStr = TrimLineStarts(newStr);
		}
		// Leading whitespace is dropped at the start of the buffer or after a newline, which can
		// leave the text empty.
		if (textBuffer.GetLength() < 1 || textBuffer.EndsWithNewline())
		{
			newStr = newStr.TrimStart(Array.Empty<char>());
		}
		if (newStr.Length < 1)
		{
			return false;
		}
		if (tbElements != null && tbElements.buqp != null)
		{
			if (!string.IsNullOrEmpty(tbElements.buri().bcct))
			{
				StyleApplier2.bokq(tbElements.burb(), tbElements, GetWorksheets().cjfi(), pwt);
				// The fallback colour passed to ParseColorWithFallback is White when the stored
				// style's ForegroundArgbColor is 0, and its ForegroundColor otherwise.
				Color clr = (tbElements.burb().ForegroundArgbColor == 0) ? Color.White : tbElements.burb().ForegroundColor;
				tbElements.burb().Font.Color = StyleParser.ParseColorWithFallback(tbElements.buri().bcct, clr);
			}
			// The first matching keyword wins, so lowercase is checked before uppercase,
			// capitalize and directional.
			if (tbElements.buqp.bcde() != null)
			{
				if (StringHelper.bfha(tbElements.buri().bcde(), "lowercase"))
				{
					newStr = newStr.ToLower();
				}
				else if (StringHelper.bfha(tbElements.buri().bcde(), "uppercase"))
				{
					newStr = newStr.ToUpper();
				}
				else if (StringHelper.bfha(tbElements.buri().bcde(), "capitalize"))
				{
					newStr = CssValueFormatter.ToTitleCase(newStr);
				}
				else if (StringHelper.bfha(tbElements.buri().bcde(), "directional"))
				{
					newStr = CssValueFormatter.ToFullWidth(newStr);
				}
			}
		}
		// When tokens are found, the whole text becomes one run with the tokens as children and
		// HasBreak set, and the method returns before the pxm and pxj paths.
		if (pwp.DetectLaTeX)
		{
			System.Collections.Generic.List<ChildItem> listRuns = TemplateParser.ParseTokens(newStr);
			if (listRuns.Count > 0)
			{
				StyleEntry iv = new StyleEntry(newStr);
				iv.children = listRuns;
				iv.SetPrimaryIndex(textBuffer.GetLength());
				if (tbElements != null)
				{
					iv.SetStyle(tbElements.burb());
				}
				textBuffer.AddRun(iv);
				textBuffer.HasBreak = true;
				return true;
			}
		}
		// Even with pxm clear, a Span or Anchor node seen after input has started forces a
		// separate run.
		if (!pxm)
		{
			if (GetInputIndex() > 0)
			{
				if (tbElements != null && (tbElements.buqh == ElementKind.Span || tbElements.buqh == ElementKind.Anchor))
				{
					pxm = true;
					tbElements.burb();
				}
			}
		}
		// Clearing pxm at the end makes only the first fragment after a style change start a new
		// run.
		if (pxm)
		{
			// A leading "&nbsp;" or "&#160;" stays escaped. Every other fragment has its ampersand
			// escapes undone.
			if (newStr.Length > 0 && newStr[0] == '&')
			{
				if (!newStr.StartsWith("&nbsp;") && !newStr.StartsWith("&#160;"))
				{
					newStr = UnescapeAmpersands(newStr);
				}
			}
			else
			{
				newStr = UnescapeAmpersands(newStr);
			}
			StyleEntry rext = new StyleEntry(newStr);
			rext.isVisible = xmlfy;
			if (textBuffer.IsEmpty())
			{
				rext.SetPrimaryIndex(0);
				rext.SetSecondaryIndex(newStr.Length);
			}
			else
			{
				// The primary index is the length of the existing buffer text after
				// UnescapeAmpersands, with leading whitespace kept only when pyg is set. For a
				// buffer "  abc" that the call leaves unchanged, pyg gives 5 and otherwise 3.
				if (pyg)
				{
					rext.SetPrimaryIndex(UnescapeAmpersands(textBuffer.GetText()).Length);
				}
				else
				{
					rext.SetPrimaryIndex(UnescapeAmpersands(textBuffer.GetText().TrimStart(Array.Empty<char>())).Length);
				}
				rext.SetSecondaryIndex(newStr.Length);
			}
			if (tbElements != null && tbElements.burb() != null)
			{
				rext.SetStyle(tbElements.burb());
			}
			rext.isBold = pxk;
			textBuffer.AddRun(rext);
			pxm = false;
			return true;
		}
		if (pxj)
		{
			if (IsSuspended())
			{
				// Searches upward for a Span before reaching a TableCell. isEditValue can only be
				// true when tbElements is non-null.
				HtmlNode tmpElem = tbElements;
				bool isEditValue = false;
				while (tmpElem != null)
				{
					if (tmpElem.buqh == ElementKind.Span)
					{
						isEditValue = true;
						break;
					}
					if (tmpElem.buqh == ElementKind.TableCell)
					{
						break;
					}
					tmpElem = tmpElem.buqc;
				}
				if (isEditValue)
				{
					newStr = UnescapeAmpersands(newStr);

					StyleEntry iv2 = new StyleEntry(newStr);
					iv2.isVisible = xmlfy;

					_ = tbElements.buqk;
					int tableStyleIndex = -1;
					// A table style index other than 15 supplies the run's base style, with the
					// node's stored style merged on top.
					if ((tableStyleIndex = CellStyler.bokr(tbElements)) != 15)
					{
						Style evStyle = GetWorksheets().cjfi().yan(tableStyleIndex);
						if (tbElements.burb() != null)
						{
							StyleApplier2.bokq(evStyle, tbElements.burb());
						}
						iv2.SetStyle(evStyle);
					}
					else if (tbElements.burb() != null)
					{
						iv2.SetStyle(tbElements.burb());
					}
					if (textBuffer.IsEmpty())
					{
						iv2.SetPrimaryIndex(textBuffer.GetLength());
						iv2.SetSecondaryIndex(newStr.Length);
					}
					iv2.isBold = pxk;
					textBuffer.AddRun(iv2);
					return true;
				}
			}
			// A pending pxk flag trims leading whitespace from the buffer, marks this one run
			// isBold, and is then cleared.
			if (pxk)
			{
				if (textBuffer.GetText() != null)
				{
					textBuffer.SetText(textBuffer.GetText().TrimStart(Array.Empty<char>()));
				}
				StyleEntry hitValue2 = textBuffer.AddTextRun(newStr);
				hitValue2.isBold = true;
				pxk = false;
			}
			else
			{
				textBuffer.AddTextRun(newStr);
			}
		}
		else if (CssValueFormatter.TrimWhitespace(newStr).Length != 0 || xmlfy)
		{
			if (!pxr.bdmz() || pxr.SourceKey != null)
			{
				// Each count from pxr.bdna() prepends one "<br/>"; a count of 2 gives
				// "<br/><br/>text".
				if (pxr.bdme() && textBuffer.Count > 0 && textBuffer.EndsWithNewline())
				{
					for (int i = 0; i < pxr.bdna(); i++)
					{
						newStr = "<br/>" + newStr;
					}
				}
				StyleEntry iv3 = new StyleEntry(newStr);
				iv3.isVisible = xmlfy;
				if (tbElements != null)
				{
					iv3.SetStyle(tbElements.burb());
				}
				if (textBuffer.IsEmpty())
				{
					iv3.SetPrimaryIndex(textBuffer.GetLength());
					iv3.SetSecondaryIndex(newStr.Length);
				}
				textBuffer.AddRun(iv3);
			}
		}
		return true;
	}

	/// <summary>
	/// Handles up to three pending items in order: pya receives the buffer text, pyb becomes a
	/// hyperlinked text box, and pye is merged into the active cell's style. Each item is cleared
	/// once it is handled, but pyb only inside the cflw branch.
	/// </summary>
	internal void CommitPendingEdits()
	{
		Cell tmpActiveCell = GetActiveCell();
		if (pya != null)
		{
			if (pyg && textBuffer.IsBlank())
			{
				textBuffer.ClearText();
			}
			pya.cfpx(UnescapeAmpersands(textBuffer.GetText()));
			Cell ac = pwr.CheckCell(pya.cfpt.StartRow, pya.cfpt.StartColumn);
			// With LinkOnly format, the value of the cell at the start of pya's area is set to
			// null after pya receives the text.
			if (ac != null && pyd == CellFormatInfo.LinkOnly)
			{
				ac.Value = null;
			}
			pya = null;
		}
		if (pyb != null)
		{
			if (pwp.cflw())
			{
				if (tmpActiveCell == null)
				{
					tmpActiveCell = GetActiveCell();
				}
				if (tmpActiveCell != null)
				{
					LineCollection tempRrText = new LineCollection();
					LineCollection tempRrText2 = new LineCollection();
					bool bAppend = false;
					// Runs marked isBold are moved out of the buffer, and i-- keeps the loop on
					// the run that slid into the freed slot. A preceding run ending in "<br>"
					// makes the box start a new line.
					for (int i = 0; i < textBuffer.Count; i++)
					{
						StyleEntry bt = textBuffer[i];
						if (bt.isBold)
						{
							tempRrText2.AddRun(bt);
							textBuffer.RemoveRunAt(i--);
							if (i >= 0)
							{
								if (textBuffer[i].text.EndsWith("<br>"))
								{
									bAppend = true;
								}
							}
						}
						else
						{
							tempRrText.AddRun(bt);
						}
					}
					Font tmpFont = tmpActiveCell.GetStyle().Font;

					tempRrText.MeasureText(tmpFont);
					SizeF tmpSize = tempRrText2.MeasureText(tmpFont);
					// The box measures the moved runs' text, plus 16 pixels of width and 2 of
					// height.
					int orW = TextMetrics.CeilToInt(tmpSize.Width) + 16;
					int orH = TextMetrics.CeilToInt(tmpSize.Height) + 2;
					if (orH == 0)
					{
						orH = GetCurrentSheet().Cells.StandardHeightPixels;
					}

					int orgLeft = textBuffer.EndOffset;
					int newTop = textBuffer.StartOffset;

					if (bAppend)
					{
						newTop = 0;
						orgLeft += textBuffer.MeasuredSize.Height;
					}

					// In Aspose.Cells, AddTextBox takes (row, top, column, left, height, width).
					// So EndOffset acts as the vertical offset and StartOffset as the horizontal
					// one, and a new line sets left to 0 and top down by the previous MeasuredSize
					// height.
					TextBox hyperText = GetCurrentSheet().Shapes.AddTextBox(rowIndex, orgLeft, pxe, newTop, orH, orW);
					hyperText.Fill.FillType = FillType.None;
					hyperText.Line.FillType = FillType.None;
					hyperText.Text = tempRrText2.GetText();
					Font tempFont = tempRrText2[0].GetFont();
					if (tempFont == null)
					{
						tempFont = tmpActiveCell.GetDisplayStyle().chzd();
					}
					tempFont.Color = Color.Blue;
					hyperText.Font = tempFont;
					hyperText.AddHyperlink(pyb);
					orW += 4;
					orH += 2;
					if (textBuffer.EndOffset == 0)
					{
						textBuffer.EndOffset = orH;
						textBuffer.StartOffset = orW;
					}
					// The next box goes to the right by the padded width, or below by the padded
					// height when starting a new line. For example, a 67 by 17 first box at (0, 0)
					// becomes 71 by 19, so the next box starts at left 71.
					if (bAppend)
					{
						orgLeft += orH;
						newTop = 0;
					}
					else
					{
						newTop += orW;
					}
					textBuffer.EndOffset = orgLeft;
					textBuffer.StartOffset = newTop;
					textBuffer.MeasuredSize = new Size(orW, orH);
					// The row height and column width only grow, so that the box fits.
					int tmpHeight = orgLeft + orH;
					if (pwr.GetRowHeightPixel(rowIndex) < tmpHeight)
					{
						pwr.SetRowHeightPixel(rowIndex, tmpHeight);
					}
					if (pwr.GetColumnWidthPixel(pxe) < orW)
					{
						pwr.SetColumnWidthPixel(pxe, orW);
					}
				}
				pyb = null;
			}
		}
		if (pye != null && tmpActiveCell != null)
		{
			Style evStyle = new Style(GetWorksheets());
			evStyle.chyq(tmpActiveCell.GetStyle(), null);
			StyleApplier2.bokq(evStyle, pye);
			tmpActiveCell.cbjy(evStyle);
			pye = null;
		}
	}

	/// <summary>
	/// Draws a horizontal rule. Nothing happens when the parent's buqp.bcdf() or the host-att
	/// attribute matches "windowed". The color and size attributes are read first, and inline style
	/// overrides them only when a color attribute was given.
	/// </summary>
	internal void ApplyBorders(HtmlNode elem)
	{
		if (elem.buqc != null && elem.buqc.buqp != null && StringHelper.bfha(elem.buqc.buqp.bcdf(), "windowed"))
		{
			return;
		}
		if (GetCurrentSheet() == null)
		{
			SetCurrentSheet(GetWorksheets()[0]);
		}
		int nSize = 0;
		string borderColor = null;
		string sizeText = null;
		Color richColor;
		bool hLine = elem.buqc != null && elem.buqc.buqh == ElementKind.TableCell;
		if (elem.buqo)
		{
			foreach (CssDeclaration nv in elem.buqb)
			{
				string fieldName = nv.biqj().ToLower();
				if (fieldName == "host-att")
				{
					if (StringHelper.bfha(nv.biqk(), "windowed"))
					{
						return;
					}
					continue;
				}
				if (fieldName == "style")
				{
					continue;
				}
				if (fieldName == "color")
				{
					borderColor = nv.biqk();
					continue;
				}
				if (fieldName == "size")
				{
					sizeText = nv.biqk();
				}
			}
		}
		if (!string.IsNullOrEmpty(borderColor))
		{
			if (!string.IsNullOrEmpty(elem.buqj))
			{
				SettingsParser parser = new SettingsParser();
				parser.SetSourceText(elem.buqj);
				foreach (CssDeclaration nv2 in parser.ParseAll())
				{
					string fieldName2 = nv2.biqj().ToLower();
					if (fieldName2 == "style")
					{
						continue;
					}
					if (fieldName2 == "color")
					{
						borderColor = nv2.biqk();
						continue;
					}
					if (fieldName2 == "size")
					{
						sizeText = nv2.biqk();
					}
				}
			}
		}
		nSize = 0;
		if (!string.IsNullOrEmpty(sizeText))
		{
			// Non-numeric size text makes int.Parse throw. A missing size or a size of 0 becomes
			// 1.
			nSize = int.Parse(sizeText);
		}
		if (nSize == 0)
		{
			nSize = 1;
		}
		richColor = StyleParser.ParseColor(borderColor);
		// Outside a table cell, the rule becomes the bottom border of the next row, black by
		// default. Size 1 gives Thin, 2 gives Medium and 3 or more gives Thick, while a negative
		// size leaves the border at None.
		if (!hLine)
		{
			if (richColor == Color.Empty)
			{
				richColor = Color.Black;
			}
			int currentRow = GetCurrentRow();
			SetCurrentRow(currentRow + 1);
			Style tmpStyle = elem.burb();
			if (tmpStyle == null)
			{
				tmpStyle = new Style(GetWorksheets());
			}
			elem.bura(tmpStyle);
			Style tmpStyle2 = GetCurrentCells().Rows[GetCurrentRow()].GetStyle();
			CellBorderType bt = CellBorderType.None;
			if (nSize > 0)
			{
				if (nSize < 2)
				{
					bt = CellBorderType.Thin;
				}
				else if (nSize < 3)
				{
					bt = CellBorderType.Medium;
				}
				else
				{
					bt = CellBorderType.Thick;
				}
			}
			tmpStyle2.Borders[BorderType.BottomBorder].LineStyle = bt;
			tmpStyle2.Borders[BorderType.BottomBorder].Color = richColor;
			GetCurrentCells().Rows[GetCurrentRow()].SetStyle(tmpStyle2);
		}
		else
		{
			// Inside a table cell, a line shape spans the column width, vertically centred at
			// (rowHeight - nSize) / 2, so a 20-pixel row with size 2 gives 9. The default colour
			// is CCCCCC.
			Cell curCell = GetActiveCell();
			if (curCell == null)
			{
				curCell = elem.buqc.buqr;
			}
			if (curCell != null)
			{
				if (richColor == Color.Empty)
				{
					richColor = Color.FromArgb(0xCC, 0xCC, 0xCC);
				}
				LineShape lineShape = GetCurrentSheet().cjaw().AddLine(curCell.Row, (GetCurrentSheet().Cells.GetRowHeightPixel(curCell.Row) - nSize) / 2, curCell.Column, 0, nSize, GetCurrentSheet().Cells.GetColumnWidthPixel(curCell.Column));
				lineShape.Line.Weight = nSize;
				lineShape.Line.SolidFill.Color = richColor;
				lineShape.ceif(PlacementType.MoveAndSize);
			}
		}
	}

	/// <summary>
	/// Acts only when data-type is "checkbox". Any data-attached attribute marks it checked,
	/// whatever its value. The cursor is clamped to at least (0, 0).
	/// </summary>
	internal void ApplyCheckBox(HtmlNode elem)
	{
		if (elem.buqo)
		{
			bool bIsCheckBox = false;
			bool bChecked = false;
			foreach (CssDeclaration nv in elem.buqb)
			{
				if (nv.biqj() == "data-type")
				{
					if (nv.biqk() == "checkbox")
					{
						bIsCheckBox = true;
					}
				}
				else if (nv.biqj() == "data-attached")
				{
					bChecked = true;
				}
			}
			if (bIsCheckBox)
			{
				if (rowIndex < 0)
				{
					rowIndex = 0;
				}
				if (pxe < 0)
				{
					pxe = 0;
				}
				Cell cell = GetActiveCell();
				// Buffered non-blank text is written first, moving down a row when the cell
				// already holds a value, and the checkbox then goes into the next column.
				if (!textBuffer.IsBlank())
				{
					if (cell.Value != null)
					{
						IncrementRow();
						AdvanceRows(elem, 1);
					}
					ApplyCellInput();
					pxe++;
					cell = GetActiveCell();
				}
				cell.Value = bChecked;
				cell.IsCheckBoxStyle = bIsCheckBox;
			}
		}
	}

	/// <summary>
	/// Applies cbjx(15) to columns 0 through pxe of the current row, and only when both cursor
	/// parts are set. It falls back to the first sheet's cells when pwr is null.
	/// </summary>
	internal void ResetCellStyles()
	{
		if (rowIndex != -1)
		{
			if (pxe != -1)
			{
				if (pwr == null)
				{
					pwr = GetWorksheets()[0].Cells;
				}
				for (int i = 0; i <= pxe; i++)
				{
					pwr[rowIndex, i].cbjx(15);
				}
			}
		}
	}

	/// <summary>
	/// Also returns true when there is no cell or the buffer is empty, so callers skip styling in
	/// those cases.
	/// </summary>
	private bool IsCellOccupied(Cell cell)
	{
		if (cell == null || textBuffer.IsEmpty())
		{
			return true;
		}
		if (cell.Value != null)
		{
			return true;
		}
		return false;
	}

	internal bool HasPendingRun()
	{
		return textBuffer.HasVisibleText();
	}

	/// <summary>
	/// Without collected input, only ApplyCellInput runs. A formula cell applies input only when
	/// cbkd().avcz is 0 and then discards the buffer. A valued cell whose cbju.bwam() is true
	/// applies input and returns without a reset.
	/// </summary>
	internal void WriteCell()
	{
		if (GetInputIndex() > 0)
		{
			Cell cell = GetActiveCell();
			if (cell != null && cell.IsFormula)
			{
				if (cell.cbkd().avcz == 0)
				{
					ApplyCellInput();
				}
				ResetInputState();
				ClearTextBuffer();
				return;
			}
			if (cell != null && cell.Value != null && cell.cbju.bwam())
			{
				ApplyCellInput();
				return;
			}
			// With no active cell, the cursor moves to column 0 of the next row, and the new cell
			// takes the current node's stored style.
			if (cell == null)
			{
				rowIndex++;
				pxe = 0;
				cell = GetActiveCell();
				HtmlNode tmpElem3 = pxr.bdlw(1);
				if (tmpElem3 != null)
				{
					if (tmpElem3.burb() != null)
					{
						cell.cbjy(tmpElem3.burb());
					}
				}
			}
			// With exactly one input and visible text, the cell style is rebuilt from the first
			// run's font and style and then applied. The cell's own style is copied in only when a
			// default style exists; otherwise the build starts from a fresh Style.
			if (HasPendingRun() && GetInputIndex() == 1)
			{
				Style cloneStyle = new Style(GetWorksheets());
				Style ws = GetDefaultStyle();
				if (ws != null)
				{
					cloneStyle.chyq(cell.GetStyle(), null);
					StyleApplier2.bokq(cloneStyle, ws);
				}
				Font evFont = textBuffer.GetFirstRun().GetFont();
				MergeFontInto(cloneStyle, evFont);
				StyleApplier2.bokq(cloneStyle, textBuffer.GetFirstRun().style);
				cell.cbjy(cloneStyle);
				ApplyCellInput();
				ResetInputState();
				ClearTextBuffer();
				return;
			}
			CommitActiveCell();
			if (cell != null)
			{
				ApplyRunFormatting();
			}
			ResetInputState();
			return;
		}
		ApplyCellInput();
	}
}
