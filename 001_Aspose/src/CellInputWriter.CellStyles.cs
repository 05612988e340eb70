/*
 * Turns one HTML table cell node into a worksheet cell. RenderCell first moves the shared rowIndex
 * and columnIndex cursor, which includes expanding merged regions for blank cells. It then reads
 * the cell-level declarations and builds the cell's style by layering class, node, modifier,
 * inline, table and base styles. Last, it sets column widths, row height, alignment, formulas and
 * values. ResolveStyleIndex returns 15 when no class style matches, and the rest of the code
 * treats that index as "no class style". ApplyCellStyle builds a node's style from its class,
 * inline declarations and border attribute, and stores it on the node, where RenderCell reads it
 * through node.GetStyle.
 */
using System;
using System.Drawing;
using Aspose.Cells;

internal sealed partial class CellInputWriter
{
	/// <summary>
	/// Writes the current table cell node into the worksheet.
	/// </summary>
	internal void RenderCell (HtmlNode node)
	{
		// spanAnchor is used only later, to decide whether a blank cell adds one to its region's
		// cell count.
		HtmlNode spanAnchor = FindSpanAnchor (node);
		// A cell with text and a valid cursor is written at once, and the column cursor moves past
		// it.
		if (columnIndex >= 0 && rowIndex >= 0 && !textBuffer.IsBlank ()) {
			ApplyCellInput ();
			columnIndex++;
		}
		else if (textBuffer.IsBlank ()) {
			// A blank cell is handled only when there is no anchor column or when the cursor is at
			// the current region index.
			if (!ImportContext.HasAnchorColumn () || columnIndex == ImportContext.CurrentRegionIndex) {
				MergedRegion ownerRegion = null;
				if (node.Parent != null) {
					ownerRegion = node.Parent.GetOwnerRegion ();
				}
				if (ownerRegion != null && node.Parent != null && node.Parent.GetOwnerRegion () != null) {
					MergedRegion target = null;
					// At nesting level zero, the parent's merged regions are scanned from last to
					// first. A region belongs to this row when walking up from its node's parent
					// reaches node.Parent, or when the first td/th met on the way is a direct
					// child of node.Parent.
					if (ImportContext.GetNestingLevel () == 0 && node.Parent.MergedRegions != null) {
						for (int i = node.Parent.MergedRegions.Count - 1; i >= 0; i--) {
							MergedRegion region = node.Parent.MergedRegions [i];
							bool belongs = false;
							if (region.Node != null && region.Node.Parent != null) {
								HtmlNode ancestor = region.Node.Parent;
								for (; ancestor != null && !ReferenceEquals (ancestor, node.Parent); ancestor = ancestor.Parent) {
									if (ancestor.Kind == ElementKind.Td || ancestor.Kind == ElementKind.Th) {
										belongs = ReferenceEquals (ancestor.Parent, node.Parent);
										break;
									}
								}
								if (ReferenceEquals (ancestor, node.Parent)) {
									belongs = true;
								}
							}
							if (belongs) {
								// target is still null at the first region that belongs, so the
								// scan stops there and picks the last-listed belonging region.
								if (target == null || region.GetColumn () > target.GetColumn ()) {
									target = region;
									break;
								}
							}
						}
					}
					int columnCount = node.Parent.GetColumnCount ();
					int added = 0;
					// Status 1 marks a region as already expanded, so each region inserts columns
					// at most once. Example: columnCount 5 and target column 3 give added = 2. Two
					// columns are inserted at 3, the group's start row is merged across 3 columns,
					// and the cursor moves to column 4 (3 - 1 + 2).
					if (target != null && columnCount > 1 && target.Status != 1) {
						added = columnCount - target.GetColumn ();
						if (added > 0) {
							GetCurrentSheet ().Cells.InsertColumns (target.GetColumn (), added);
							ColumnGroup group = ImportContext.GetCurrentGroup ();
							if (group != null) {
								GetCurrentSheet ().Cells.Merge (group.GetStartRow (), target.GetFirstColumn (), 1, added + 1);
							}
						}
						rowIndex = target.GetFirstRow ();
						columnIndex = target.GetColumn () - 1 + added;
						target.Status = 1;
						ImportContext.ColumnSpans.Reset ();
					}
					// Pending column spans are also cleared when this row is the parent of the
					// owner region's node.
					if (node.Parent.GetOwnerRegion ().Node != null && ReferenceEquals (node.Parent, node.Parent.GetOwnerRegion ().Node.Parent)) {
						ImportContext.ColumnSpans.Reset ();
					}
				}
				// Blank cells still advance the cursor, so later cells land in their own columns.
				columnIndex++;
				if (spanAnchor != null) {
					MergedRegion region = node.Region;
					region.SetCellCount (region.GetCellCount () + 1);
				}
			}
		}
		// TableColumnOffset keeps the furthest column the cursor has reached in this table.
		if (columnIndex > ImportContext.TableColumnOffset) {
			ImportContext.TableColumnOffset = columnIndex;
		}
		HasPendingRow = true;
		// With div support, the row cursor is pulled back by DivCount once it passes that count.
		// If the row it lands on already has content and the node is at top level, a new row is
		// started instead. ReservedCount keeps the largest DivCount seen, and both div counters
		// are then reset.
		if (loadOptions.SupportDivTag && rowIndex > 0 && ImportContext.DivCount > 1 && rowIndex > ImportContext.DivCount) {
			rowIndex -= ImportContext.DivCount;
			if (!GetCurrentSheet ().Cells.Rows [rowIndex].IsBlank) {
				if (node.Parent == null || node.Parent.Level == 0) {
					IncrementRow ();
					AdvanceRows (node, 1);
				}
			}
			if (ImportContext.DivCount > ImportContext.ReservedCount) {
				ImportContext.ReservedCount = ImportContext.DivCount;
			}
			ImportContext.DivCount = 0;
			ImportContext.DivDepth = 0;
		}
		// Groups are walked from RegionIndex down to 0, and merge rules run for the first group
		// that has entries, but only when the node is a td or th.
		for (int i = ImportContext.RegionIndex; i >= 0; i--) {
			ColumnGroup group = ImportContext.Regions.Get (i);
			if (group != null && group.Entries.Count > 0) {
				if (node.Kind == ElementKind.Td || node.Kind == ElementKind.Th) {
					ApplyMergeRules (group);
					break;
				}
			}
		}

		// Every cell-level declaration is collected first. If a name repeats, the last value wins.
		string colSpanText = null;
		string rowSpanText = null;
		string filterKind = null;
		string filterValue = null;
		string filterScope = null;
		string horizontalAlign = null;
		string verticalAlign = null;
		string directionText = null;
		string backgroundColor = null;
		string formulaText = null;
		string typedValue = null;
		string linkText = null;
		string formulaRange = null;
		foreach (CssDeclaration declaration in node.Declarations) {
			string name = declaration.GetName ();
			if (name == null) {
				continue;
			}
			if (name == StringTable.Get (-301255116)) {
				colSpanText = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301255130) || name == StringTable.Get (-301255152)) {
				rowSpanText = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301255073)) {
				filterKind = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301255097)) {
				filterValue = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301255163)) {
				filterScope = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301254737)) {
				horizontalAlign = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301254657)) {
				verticalAlign = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301254704)) {
				directionText = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301255925)) {
				backgroundColor = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301254678) || name == StringTable.Get (-301254706)) {
				formulaText = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301254757) || name == StringTable.Get (-301254866)) {
				typedValue = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301254761) || name == StringTable.Get (-301254881)) {
				linkText = declaration.GetValue ();
			}
			else if (name == StringTable.Get (-301254791) || name == StringTable.Get (-301255062)) {
				formulaRange = declaration.GetValue ();
			}
		}

		ColumnGroup currentGroup = ImportContext.GetCurrentGroup ();
		// A numeric column span sets ColumnSpanState and the group's ColumnIndex, and grows the
		// region's cell count by span minus one (span 3 adds 2). With no span both are reset to 0.
		// A non-numeric span leaves them unchanged.
		if (!string.IsNullOrEmpty (colSpanText)) {
			string spanValue = StripEnclosingMarks (colSpanText);
			if (DoubleFormatter.IsNumeric (spanValue)) {
				ColumnSpanState = EnumStringConverter.ToInt (spanValue);
				if (currentGroup != null) {
					currentGroup.ColumnIndex = ColumnSpanState;
				}
				if (ColumnSpanState > 1 && node.Region != null) {
					MergedRegion region = node.Region;
					region.SetCellCount (region.GetCellCount () + (ColumnSpanState - 1));
				}
			}
		}
		else {
			ColumnSpanState = 0;
			if (currentGroup != null) {
				currentGroup.ColumnIndex = 0;
			}
		}
		if (!string.IsNullOrEmpty (rowSpanText)) {
			// Enclosing marks are stripped before the numeric test, so a quoted row span still
			// counts.
			string rowSpanValue = StripEnclosingMarks (rowSpanText);
			if (DoubleFormatter.IsNumeric (rowSpanValue)) {
				RowSpan = EnumStringConverter.ToInt (rowSpanValue);
				if (currentGroup != null) {
					currentGroup.Offset = RowSpan;
				}
			}
		}
		else {
			RowSpan = 0;
			if (currentGroup != null) {
				currentGroup.Offset = 0;
			}
		}

		string className = node.ClassName;
		// There are three style sources: the cell-level index, the node's own style, and the class
		// index, where 15 means no class matched.
		int cellStyleIndex = ResolveCellStyle (node, className);
		Style style = ResolveNodeStyle (node);
		int styleIndex = ResolveStyleIndex (className, node.TagName, node);
		Style indexedStyle = GetWorksheets ().GetStylePool ().Resolve (styleIndex);
		Style copy = null;
		// If the node has no style, the indexed style is used and a copy is made for changes. If
		// it has one, a copy is made and the indexed style is merged into it, unless no class
		// matched.
		if (style == null) {
			if (indexedStyle == null) {
				style = new Style (GetWorksheets ());
			}
			else {
				style = indexedStyle;
				copy = new Style (GetWorksheets ());
				copy.CopyFrom (style, null);
			}
		}
		else {
			copy = new Style (GetWorksheets ());
			copy.CopyFrom (style, null);
			if (indexedStyle != null && styleIndex != 15) {
				StyleApplier2.Merge (copy, indexedStyle);
				style = copy;
			}
		}
		// Modifiers are written to the copy when there is one, so the style returned by the pool
		// stays as it was.
		Style workingStyle = copy == null ? style : copy;
		// When GetModifierIndex finds nothing, a modifier is applied or merged in. If that changes
		// the style and no class index was found, the result is registered in the pool to get an
		// index.
		bool hasModifier = GetModifierIndex (node) != -1;
		bool modified = false;
		if (!hasModifier) {
			modified = CellStyler.ApplyModifier (workingStyle, node);
			if (modified) {
				style = workingStyle;
				if (styleIndex == 15) {
					styleIndex = Worksheets.GetStylePool ().Resolve (style);
				}
			}
			else {
				Style modifierStyle = CellStyler.GetModifierStyle (node);
				if (modifierStyle != null) {
					StyleApplier2.Merge (workingStyle, modifierStyle);
					style = workingStyle;
					if (styleIndex == 15) {
						styleIndex = Worksheets.GetStylePool ().Resolve (style);
					}
				}
			}
		}
		else if (styleIndex == 15) {
			style = workingStyle;
			styleIndex = Worksheets.GetStylePool ().Resolve (style);
		}
		ApplyAutoFilter (filterKind, filterValue, filterScope);
		if (node.GetStyle () == null) {
			node.SetStyle (style);
		}
		else {
			StyleApplier2.Merge (node.GetStyle (), style);
		}
		// Without an active cell the method returns here, after the node's style has already been
		// updated.
		Cell cell = GetActiveCell ();
		if (cell == null) {
			return;
		}
		node.Cell = cell;
		Style cellStyle = null;
		if (cellStyleIndex != 15) {
			cell.SetStyleIndex (cellStyleIndex);
		}
		// With a class index, the node style is merged into the cell's current style before the
		// index is set. modified is cleared so the same merge is not repeated below.
		if (styleIndex != 15) {
			cellStyle = cell.GetStyle (false);
			StyleApplier2.Merge (cellStyle, node.GetStyle ());
			modified = false;
			cell.SetStyleIndex (styleIndex);
		}
		if (modified) {
			cellStyle = cell.GetStyle (false);
			StyleApplier2.Merge (cellStyle, node.GetStyle ());
		}
		Style tableStyle = null;
		HtmlNode table = FindChildNode (node, ElementKind.Table, true);
		if (table != null) {
			tableStyle = table.GetStyle ();
		}
		if (styleIndex == 15 && tableStyle != null && styleIndexes [StringTable.Get (-301207674)] == null) {
			tableStyle.IsTextWrapped = true;
		}
		// Header cells default to centered and bold. When a class or cell style index exists, only
		// the alignment and weight that style has not already set are changed.
		if (styleIndex == 15 && cellStyleIndex == 15 && node.Kind == ElementKind.Th) {
			if (cellStyle == null) {
				cellStyle = cell.GetStyle (false);
			}
			cellStyle.HorizontalAlignment = TextAlignmentType.Center;
			cellStyle.Font.IsBold = true;
		}
		else if (styleIndex != 15 || cellStyleIndex != 15) {
			if (node.Kind == ElementKind.Th) {
				if (cellStyle == null) {
					cellStyle = cell.GetStyle (false);
				}
				if (!cellStyle.IsModified (StyleModifyFlag.HorizontalAlignment)) {
					cellStyle.HorizontalAlignment = TextAlignmentType.Center;
				}
				if (!cellStyle.IsModified (StyleModifyFlag.FontWeight)) {
					cellStyle.Font.IsBold = true;
				}
			}
		}

		string widthText = node.WidthText;
		// A cached class entry holds width and height separated by ';'. An empty part is skipped.
		if (widthText == null && className != null && CachedValues.Contains (className)) {
			string[] parts = ((string)CachedValues [className]).Split (new char[] { ';' });
			if (!string.Empty.Equals (parts [0])) {
				widthText = parts [0];
			}
			if (!string.Empty.Equals (parts [1])) {
				int height = -1;
				// A height ending in this suffix is used only when the parent's rule has a height
				// that does not end in it.
				if (parts [1].EndsWith (StringTable.Get (-301423968))) {
					AlignmentRule rule = StyleApplier2.FindRule (node.Parent, CssRules);
					if (rule != null && rule.GetHeightText () != null && !rule.GetHeightText ().EndsWith (StringTable.Get (-301423968))) {
						height = (int)CssValueFormatter.ParseLengthPixels ((int)CssValueFormatter.ParseLengthPixels (-1d, parts [1], -1), parts [1], -1);
					}
				}
				else {
					height = (int)CssValueFormatter.ParseLengthPixels (-1d, parts [1], -1);
				}
				// Heights are applied only in the range 0 to 408. Negative parse results and
				// larger values are dropped.
				if (height >= 0 && height < 409) {
					cells.SetRowHeightPixel (rowIndex, height);
				}
			}
		}

		// Inline declarations are applied over the cell style, which is first built from the cell
		// plus the node style when none exists yet.
		if (HasInlineStyle (node.StyleText)) {
			string inlineStyle = node.StyleText.ToLower ();
			if (cellStyle == null) {
				cellStyle = cell.GetStyle (false);
				StyleApplier2.Merge (cellStyle, node.GetStyle ());
			}
			Style inlineResult = ApplyRuleSet (inlineStyle, cellStyle, node, false);
			cell.SetStyleDirect (inlineResult);
			cellStyle = inlineResult;
			if (currentGroup != null) {
				if (currentGroup.ColumnIndex != 0 || currentGroup.Offset != 0) {
					// For a mode 1 group with a span, the full style goes on the first column of
					// every spanned row. A copy with no left border covers the columns after it,
					// and the last column gets the inline result's right border. Example: span 3
					// at column 5 styles column 5, then column 6, then column 7.
					if (currentGroup.Mode == 1) {
						int rowCount = currentGroup.Offset == 0 ? 1 : currentGroup.Offset;
						int spanCount = currentGroup.ColumnIndex == 0 ? 1 : currentGroup.ColumnIndex;
						Range range = new Range (rowIndex, columnIndex, rowCount, 1, cells);
						StyleFlag flag = new StyleFlag ();
						flag.All = true;
						range.ApplyStyle (style, flag);
						if (spanCount > 1) {
							if (spanCount > 2) {
								// Ranges are clamped so they do not run past column 16383.
								if (spanCount - 2 + columnIndex > 16383) {
									spanCount = Math.Max (3, 16383 - columnIndex + 2);
								}
								range = new Range (rowIndex, columnIndex + 1, rowCount, spanCount - 2, cells);
							}
							else {
								range = new Range (rowIndex, columnIndex + 1, rowCount, spanCount - 1, cells);
							}
							Style innerStyle = new Style (GetWorksheets ());
							innerStyle.CopyFrom (style, null);
							innerStyle.Borders [BorderType.LeftBorder].LineStyle = CellBorderType.None;
							range.ApplyStyle (innerStyle, flag);
							if (spanCount > 1 && inlineResult != null) {
								if (spanCount - 1 + columnIndex > 16383) {
									spanCount = 16383 - GetCurrentColumn () + 1;
								}
								range = new Range (rowIndex, columnIndex + spanCount - 1, rowCount, 1, cells);
								innerStyle.Borders [BorderType.RightBorder].LineStyle = inlineResult.Borders [BorderType.RightBorder].LineStyle;
								innerStyle.Borders [BorderType.RightBorder].Color = inlineResult.Borders [BorderType.RightBorder].Color;
								range.ApplyStyle (innerStyle, flag);
							}
							// cellStyle is cleared so it is read back from the cell further down.
							cellStyle = null;
						}
					}
				}
			}
		}

		double tableWidth = -1d;
		// The table width is parsed only when the cell has its own width, and it is passed as the
		// first argument when the cell width is parsed.
		if (!string.IsNullOrEmpty (widthText) && table != null) {
			tableWidth = CssValueFormatter.ParseLengthValue (-1d, table.WidthText, -1);
		}
		double width = CssValueFormatter.ParseLengthValue (tableWidth, widthText, -1);
		// The width is converted once and split evenly over the spanned columns: 300 over a span
		// of 3 gives 100 each. Locked columns keep their recorded width. Other columns are set on
		// first sight and otherwise only grow.
		if (width > 0d) {
			int widthPixels = UnitConverter3.ToEmuFromScale (width, CellsHelper.DPI);
			int endColumn;
			int perColumn = widthPixels;
			if (ColumnSpanState <= 1) {
				endColumn = columnIndex + 1;
			}
			else {
				endColumn = columnIndex + ColumnSpanState;
				perColumn = widthPixels / ColumnSpanState;
			}
			if (endColumn > 16383) {
				endColumn = 16383;
			}
			for (int column = columnIndex; column < endColumn; column++) {
				object knownWidth = columnWidths [column];
				if (ColumnWidthLocked [column] != null && (bool)ColumnWidthLocked [column]) {
					if (knownWidth != null) {
						cells.SetColumnWidthPixel (column, (int)knownWidth);
					}
				}
				else if (knownWidth == null) {
					columnWidths.Add (column, perColumn);
					cells.SetColumnWidthPixel (column, perColumn);
				}
				else if ((int)knownWidth < perColumn) {
					columnWidths [column] = perColumn;
					cells.SetColumnWidthPixel (column, perColumn);
				}
			}
		}

		if (cellStyle == null) {
			cellStyle = cell.GetStyle (false);
		}
		if (horizontalAlign != null) {
			// A horizontal value equal to this one string is ignored, except on header cells.
			if (horizontalAlign != StringTable.Get (-301364575) || node.Kind == ElementKind.Th) {
				cellStyle.HorizontalAlignment = AlignmentConverter.ParseAlignment (horizontalAlign);
			}
		}
		// A vertical value equal to this one string is ignored.
		if (verticalAlign != null && verticalAlign != StringTable.Get (-301364578)) {
			cellStyle.VerticalAlignment = AlignmentConverter.ParseAlignment (verticalAlign);
		}
		if (directionText != null) {
			cellStyle.TextDirection = AlignmentConverter.ParseTextDirection (directionText);
		}
		// A background color also sets a solid fill pattern, so the color is shown.
		if (backgroundColor != null) {
			cellStyle.ForegroundColor = StyleParser.ParseColor (backgroundColor);
			cellStyle.Pattern = BackgroundType.Solid;
		}
		HandleEmptyCell (className, cell);
		// Formulas are set only when the load options enable them. A typed value takes priority
		// over link text.
		if (loadOptions.LoadFormulas && formulaText != null) {
			SetFormulaText (formulaText, cell, formulaRange);
		}
		if (typedValue != null) {
			SetTypedValue (typedValue, cell);
		}
		else if (!string.IsNullOrEmpty (linkText)) {
			string value = UnescapeAmpersands (linkText);
			cell.SetValueByKind (ValueKind5.Hyperlink, value);
		}
		// The table style is the base, baseStyle goes over it, and the cell style goes on top, so
		// settings on the cell win.
		if (tableStyle != null) {
			Style combined = new Style (GetWorksheets ());
			combined.CopyFrom (tableStyle, null);
			if (baseStyle != null) {
				StyleApplier2.Merge (combined, baseStyle);
				ClearFontDecoration (node, combined.Font);
			}
			if (cellStyle == null) {
				cellStyle = cell.GetStyle (false);
			}
			StyleApplier2.Merge (combined, cellStyle);
			cellStyle = combined;
		}
		else if (baseStyle != null) {
			Style combined = new Style (GetWorksheets ());
			combined.CopyFrom (baseStyle, null);
			if (cellStyle == null) {
				cellStyle = cell.GetStyle (false);
			}
			StyleApplier2.Merge (combined, cellStyle);
			ClearFontDecoration (node, combined.Font);
			cellStyle = combined;
		}
		if (cellStyle == null) {
			cellStyle = cell.GetStyle (false);
		}
		// The style is pushed to the class's range, then the CSS rules are applied and the result
		// is written to the cell.
		ApplyStyleToRange (className, cellStyle);
		if (cellStyle != null) {
			StyleApplier2.ApplyRules (cellStyle, node, Worksheets.GetStylePool (), CssRules);
			cell.SetStyleDirect (cellStyle);
		}
		if (node.BackgroundSource != null) {
			ApplyCellBackground (node.GetRule ().GetBackground ());
		}
		// The anchor column is set only once, at the first cell rendered while pending columns
		// exist.
		if (ImportContext.GetAnchorColumn () < 0 && ImportContext.GetPendingColumns () != null && ImportContext.GetPendingColumns ().Count > 0) {
			ImportContext.SetAnchorColumn (columnIndex);
		}
		// The final style is stored on the node, so later merges and child lookups see it.
		node.SetStyle (cellStyle);
	}

	/// <summary>
	/// Drops underline and strike-through from the font when the parent's rule has one particular
	/// text-decoration value.
	/// </summary>
	private void ClearFontDecoration (HtmlNode node, Font font)
	{
		if (node.Parent != null && node.Parent.GetRule () != null && node.Parent.GetRule ().GetTextDecoration () == StringTable.Get (-301365065)) {
			font.Underline = FontUnderlineType.None;
			font.IsStrikeout = false;
		}
	}

	/// <summary>
	/// Returns null for a null name or a name not in styleIndexes.
	/// </summary>
	internal Style GetStyleByName (string name)
	{
		if (name != null && styleIndexes.ContainsKey (name)) {
			int index = (int)styleIndexes [name];
			return Worksheets.GetStyleByIndex (index);
		}
		return null;
	}

	/// <summary>
	/// Lookup order is the class alone, then tag plus one separator plus class, then tag plus
	/// another separator plus class, then a fixed prefix plus class. The first hit registers its
	/// rule under the key that matched. If nothing matches, a class containing a space is resolved
	/// as a composite. Otherwise 15 is returned.
	/// </summary>
	private int ResolveStyleIndex (string className, string tagName, HtmlNode node)
	{
		if (className == null) {
			return 15;
		}
		int index = 15;
		object found = styleIndexes [className];
		string key = className;
		if (found == null) {
			key = tagName + StringTable.Get (-301356944) + className;
			found = styleIndexes [key];
			if (found == null) {
				key = tagName + StringTable.Get (-301423968) + className;
				found = styleIndexes [key];
				if (found == null) {
					key = StringTable.Get (-301255905) + className;
					found = styleIndexes [key];
				}
			}
		}
		if (found != null) {
			index = (int)found;
			StyleApplier2.RegisterRule (node, key, CssRules);
		}
		else if (className.IndexOf (' ') != -1) {
			index = CellStyler.ResolveCompositeIndex (node);
		}
		return index;
	}

	/// <summary>
	/// Returns true for more than two ';' pieces, so "a:1;b:2;c:3" counts. Otherwise it returns
	/// true when any piece longer than two characters names a property other than the two excluded
	/// ones. Shorter pieces are ignored.
	/// </summary>
	private bool HasInlineStyle (string styleText)
	{
		if (styleText == null) {
			return false;
		}
		string[] declarations = styleText.Split (new char[] { ';' });
		if (declarations.Length > 2) {
			return true;
		}
		for (int i = 0; i < declarations.Length; i++) {
			if (declarations [i].Trim ().Length > 2) {
				string[] pair = declarations [i].Split (new char[] { ':' });
				if (!StringHelper.EqualsIgnoreCase (pair [0], StringTable.Get (-301208695)) && !StringHelper.EqualsIgnoreCase (pair [0], StringTable.Get (-301208699))) {
					return true;
				}
			}
		}
		return false;
	}

	internal void Finish ()
	{
	}

	/// <summary>
	/// Builds the node's style and stores it on the node. An active range is started one row and
	/// one column past the cursor, but only when none is open yet.
	/// </summary>
	internal void ApplyCellStyle (HtmlNode node, string className)
	{
		Style style;
		string inlineStyle = node.StyleText;
		string borderText = node.GetAttribute (StringTable.Get (-301252881));
		if (ActiveRange == null) {
			ActiveRange = new MergedRegion (node);
			ActiveRange.SetFirstRow (rowIndex + 1);
			ActiveRange.SetFirstColumn (columnIndex + 1);
		}
		style = node.GetStyle ();
		if (style != null && node.Parent != null) {
			StyleApplier2.Merge (style, node.Parent.GetStyle ());
		}
		// The plain class is looked up first and the prefixed class second, so a prefixed match
		// replaces the style. Each match also merges its CSS rule into the node's rule.
		if (className != null) {
			int index;
			if (styleIndexes.ContainsKey (className)) {
				index = (int)styleIndexes [className];
				style = GetWorksheets ().GetStylePool ().Resolve (index);
				StyleApplier2.MergeRule (node.GetRule (), (AlignmentRule)CssRules [className]);
			}
			string prefixedName = StringTable.Get (-301254813) + className;
			if (styleIndexes.ContainsKey (prefixedName)) {
				index = (int)styleIndexes [prefixedName];
				style = GetWorksheets ().GetStylePool ().Resolve (index);
				StyleApplier2.MergeRule (node.GetRule (), (AlignmentRule)CssRules [prefixedName]);
			}
		}
		// Inline declarations start from a copy of pool style 15 when no style exists yet.
		if (inlineStyle != null) {
			if (style == null) {
				style = new Style (GetWorksheets ());
				style.CopyFrom (GetWorksheets ().GetStylePool ().Resolve (15), null);
			}
			SettingsParser parser = new SettingsParser ();
			parser.SetSourceText (inlineStyle);
			foreach (CssDeclaration declaration in parser.ParseAll ()) {
				string name = declaration.GetName ().ToLower ();
				// Border-related names go through BorderParser and then ExtractBorders. One name
				// sets all four border colors from AutoColorName, one sets the rule's text mode,
				// and every other name goes to ApplyDeclaration.
				if (name == StringTable.Get (-301254346) || name == StringTable.Get (-301254390)
					|| name == StringTable.Get (-301254314) || name == StringTable.Get (-301254292)
					|| name == StringTable.Get (-301254363) || name == StringTable.Get (-301254274)
					|| name == StringTable.Get (-301252881)) {
					BorderParser.Parse (declaration.GetName ().ToLower (), declaration.GetValue (), style);
					ExtractBorders (style);
				}
				else if (name == StringTable.Get (-301256613)) {
					Color color = StyleParser.ParseColor (AutoColorName);
					style.Borders [BorderType.BottomBorder].Color = color;
					style.Borders [BorderType.TopBorder].Color = color;
					style.Borders [BorderType.LeftBorder].Color = color;
					style.Borders [BorderType.RightBorder].Color = color;
				}
				else if (name == StringTable.Get (-301351614)) {
					node.GetRule ().SetTextMode (declaration.GetValue ());
				}
				else {
					StyleApplier2.ApplyDeclaration (declaration, style, node.GetRule ());
				}
			}
		}
		// A border attribute is applied last, over any inline border settings.
		if (borderText != null) {
			if (style == null) {
				style = new Style (GetWorksheets ());
				style.CopyFrom (GetWorksheets ().GetStylePool ().Resolve (15), null);
			}
			ApplyBorderSpec (style, borderText);
		}
		// With no style so far, the parent's style is merged into a new one.
		if (style == null && node.Parent != null && node.Parent.GetStyle () != null) {
			style = new Style (GetWorksheets ());
			StyleApplier2.Merge (style, node.Parent.GetStyle ());
		}
		StyleApplier2.ApplyRules (style, node, GetWorksheets ().GetStylePool (), CssRules);
		node.SetStyle (style);
	}
}
