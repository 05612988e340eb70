/*
 * Translates parsed style declarations from HTML table parts into worksheet settings and
 * style-pool indexes. ApplyRowAttributes walks a row node's declarations in order. It changes row
 * heights, grouping, hiding and the shared baseStyle, and it parks values that carry an expression
 * on the node's extension; border pieces are gathered during the loop and applied after it.
 * ApplyColumnAttributes turns a column node's prefix, properties and description into widths or
 * hidden columns, advancing columnIndex and SpanCount. ResolveCellStyle and ResolveStyleIndex find
 * a style index in styleIndexes by joining the current style name, the parent table's format, its
 * items and a class name with a separator string. ApplyAutoFilter sets the current sheet's filter
 * range and adds a criterion for the field under columnIndex.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed partial class CellInputWriter
{
	/// <summary>
	/// Declarations are handled in list order, so a later declaration of the same kind overwrites
	/// what an earlier one did to baseStyle or the extension. Span and hide handling can move
	/// rowIndex forward, and the final height writes use the rowIndex reached by the end.
	/// </summary>
	private void ApplyRowAttributes(List<CssDeclaration> declarations, HtmlNode node, bool isHeader)
	{
		// Falls back to the first worksheet so that later sheet lookups have a target.
		if (this.GetCurrentSheet() == null)
		{
			this.SetCurrentSheet(this.Worksheets[0]);
		}
		// The node's own suffix wins over KeySuffix. The chosen value is written back to
		// node.Suffix near the end, and the pixel-height write there runs only when it differs
		// from KeySuffix.
		string suffix = node.Suffix;
		if (suffix == null)
		{
			suffix = this.KeySuffix;
		}
		// Starting height in pixels, parsed from the suffix. A later height declaration with a
		// positive value replaces it.
		int rowHeight = (int)CssValueFormatter.ParseLengthPixels(-1.0, suffix, -1);
		bool spanApplied = false;
		bool rowHidden = false;
		string borderWidth = null;
		string borderStyle = null;
		string borderColor = null;
		string bottomBorder = string.Empty;
		string leftBorder = string.Empty;
		foreach (CssDeclaration declaration in declarations)
		{
			string expression = StyleApplier2.ExtractExpression(declaration.Tag);
			string name = declaration.Label.ToLower();
			// Spreads rowHeight over count rows with integer division. For example, 50 px over 3
			// rows gives 16 px each, and rowIndex ends on the last spanned row. With count 0 the
			// loop never runs, so nothing is divided. spanApplied stops both height writes after
			// the loop.
			if (name == StringTable.GetString(-301255931) || name == StringTable.GetString(-301255843))
			{
				spanApplied = true;
				int count = EnumStringConverter.ParseInt(declaration.Tag);
				for (int i = 0; i < count; i++)
				{
					this.cells.SetRowHeightPixel(this.rowIndex + i, rowHeight / count);
				}
				this.rowIndex += count - 1;
				this.AdvanceRows(node, count - 1);
			}
			else if (name == StringTable.GetString(-301256535))
			{
				int level = EnumStringConverter.ParseInt(declaration.Tag);
				// Only group levels 1 through 6 are applied; any other parsed value skips the
				// declaration.
				if (level <= 0 || level >= 7)
				{
					continue;
				}
				this.cells.Rows[this.rowIndex].SetGroupLevel((byte)level);
				this.IsBlockLevel = true;
			}
			else if (name == StringTable.GetString(-301208699))
			{
				// Table cells ignore this height declaration.
				if (node.DataType == ElementKind.TableCell)
				{
					continue;
				}
				int height = (int)CssValueFormatter.ParseLengthPixels(-1.0, declaration.Tag, -1);
				// A parsed height of zero or less keeps the earlier rowHeight.
				if (height > 0)
				{
					rowHeight = height;
				}
				// When cells is set, the height is written after the loop. Only without cells is
				// it written here, straight into the first worksheet's cells.
				if (this.cells != null)
				{
					continue;
				}
				this.Worksheets[0].Cells.SetRowHeightPixel(this.rowIndex, rowHeight);
			}
			else if (name == StringTable.GetString(-301255878))
			{
				// The value is always stored as Mode. The row is hidden only for non-header nodes
				// whose value matches the table string, ignoring case.
				node.GetOrCreateExtension().Mode = declaration.Tag;
				if (isHeader || !StringHelper.EqualsIgnoreCase(declaration.Tag, StringTable.GetString(-301365065)))
				{
					continue;
				}
				// If no row has started yet, the code steps to row 0 first so that hiding has a
				// row to act on.
				if (this.rowIndex == -1)
				{
					this.rowIndex++;
					this.AdvanceRows(node, 1);
				}
				// rowHidden later blocks the point-based height write, so a hidden row keeps its
				// height.
				rowHidden = true;
				this.cells.Rows[this.rowIndex].IsHidden = true;
			}
			else if (name == StringTable.GetString(-301255884))
			{
				node.GetOrCreateExtension().FormatValue = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301256657))
			{
				node.GetOrCreateExtension().Pattern = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301256632))
			{
				// A value holding an expression is stored as an extension entry instead of being
				// applied.
				if (expression != null)
				{
					node.GetOrCreateExtension().SetEntry(StringTable.GetString(-301256632), expression);
					continue;
				}
				if (this.baseStyle != null)
				{
					double size = CssValueFormatter.ParseLengthValue(-1000.0, declaration.Tag, -1);
					// Sizes below 1.0 are not put on baseStyle, but the parsed value is still
					// recorded on the extension.
					if (size >= 1.0)
					{
						this.baseStyle.Font.DoubleSize = size;
					}
				}
				node.GetOrCreateExtension().FontSize = CssValueFormatter.ParseLengthValue(-1000.0, declaration.Tag, -1);
			}
			else if (name == StringTable.GetString(-301254390) || name == StringTable.GetString(-301254292) || name == StringTable.GetString(-301254314) || name == StringTable.GetString(-301252881) || name == StringTable.GetString(-301254363) || name == StringTable.GetString(-301254346) || name == StringTable.GetString(-301254274))
			{
				// Border shorthands need baseStyle. When an expression is present, the raw label
				// and value are stored rather than the extracted expression.
				if (this.baseStyle == null)
				{
					continue;
				}
				if (expression != null)
				{
					node.GetOrCreateExtension().SetEntry(declaration.Label, declaration.Tag);
					continue;
				}
				BorderParser.ApplyBorderShorthand(declaration.Label, declaration.Tag, this.baseStyle);
			}
			else if (name == StringTable.GetString(-301256703))
			{
				// Width, style and color are only collected here; they are combined into one
				// border after the loop.
				borderWidth = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301256586))
			{
				borderStyle = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301256613))
			{
				// The color is trimmed and is normalized only when no expression is present.
				borderColor = declaration.Tag.Trim();
				if (expression != null)
				{
					continue;
				}
				borderColor = CssValueFormatter.NormalizeStyleString(borderColor);
			}
			else if (name == StringTable.GetString(-301256224) || name == StringTable.GetString(-301256242) || name == StringTable.GetString(-301256396))
			{
				// Each matching part is appended with a separator, so several bottom declarations
				// build one shorthand string that is applied after the loop.
				bottomBorder = bottomBorder + declaration.Tag.Trim() + StringTable.GetString(-301352415);
			}
			else if (name == StringTable.GetString(-301256559) || name == StringTable.GetString(-301256455) || name == StringTable.GetString(-301256479))
			{
				leftBorder = leftBorder + declaration.Tag.Trim() + StringTable.GetString(-301352415);
			}
			else if (name == StringTable.GetString(-301256430) || name == StringTable.GetString(-301256325) || name == StringTable.GetString(-301256340) || name == StringTable.GetString(-301256363) || name == StringTable.GetString(-301254980) || name == StringTable.GetString(-301255013) || name == StringTable.GetString(-301256206))
			{
				// Declarations with these names are dropped, so they never reach the fallback
				// RecordKey at the end of the chain.
				continue;
			}
			else if (name == StringTable.GetString(-301256264))
			{
				if (this.baseStyle != null)
				{
					this.baseStyle.HorizontalAlignment = CssValueFormatter.ParseHorizontalAlignment(declaration.Tag.ToLower());
					// Any alignment other than left or right clears the indent level. The title is
					// recorded even without baseStyle.
					if (this.baseStyle.HorizontalAlignment != TextAlignmentType.Left && this.baseStyle.HorizontalAlignment != TextAlignmentType.Right && this.baseStyle.IndentLevel != 0)
					{
						this.baseStyle.IndentLevel = 0;
					}
				}
				node.GetOrCreateExtension().Title = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301351458))
			{
				if (this.baseStyle == null)
				{
					continue;
				}
				this.baseStyle.VerticalAlignment = StyleParser.ParseVerticalAlignment(declaration.Tag);
			}
			else if (name == StringTable.GetString(-301256290))
			{
				node.GetOrCreateExtension().Heading = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301256503))
			{
				node.GetOrCreateExtension().ScaleValues = CssValueFormatter.ParseBoxValues(declaration.Tag);
			}
			else if (name == StringTable.GetString(-301256273))
			{
				// Each of these four names fills one slot (0 to 3) of the four-value array built
				// by SetMargin.
				this.SetMargin(1, declaration.Tag, node);
			}
			else if (name == StringTable.GetString(-301255831))
			{
				this.SetMargin(3, declaration.Tag, node);
			}
			else if (name == StringTable.GetString(-301256308))
			{
				this.SetMargin(0, declaration.Tag, node);
			}
			else if (name == StringTable.GetString(-301256676))
			{
				this.SetMargin(2, declaration.Tag, node);
			}
			else if (name == StringTable.GetString(-301256151) || name == StringTable.GetString(-301351662))
			{
				// The solid pattern is set even when the color is only stored as an expression
				// entry.
				if (this.baseStyle == null)
				{
					continue;
				}
				if (expression != null)
				{
					node.GetOrCreateExtension().SetEntry(StringTable.GetString(-301252612), expression);
				}
				else
				{
					this.baseStyle.ForegroundColor = StyleParser.ParseColor(declaration.Tag);
				}
				this.baseStyle.Pattern = BackgroundType.Solid;
			}
			else if (name == StringTable.GetString(-301256508))
			{
				if (expression != null)
				{
					node.GetOrCreateExtension().SetEntry(StringTable.GetString(-301256508), expression);
					continue;
				}
				node.GetOrCreateExtension().Source = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301255865))
			{
				if (expression != null)
				{
					node.GetOrCreateExtension().SetEntry(StringTable.GetString(-301255865), expression);
					continue;
				}
				node.GetOrCreateExtension().Template = declaration.Tag;
			}
			else if (name == StringTable.GetString(-301351614))
			{
				node.GetOrCreateExtension().Text = declaration.Tag;
			}
			else if (this.baseStyle != null)
			{
				// Names matched by no branch are recorded only when baseStyle exists; otherwise
				// they are dropped.
				StyleApplier2.RecordKey(declaration, this.baseStyle, node.GetOrCreateExtension());
			}
		}
		if (!string.IsNullOrEmpty(bottomBorder))
		{
			// If the joined text contains the marker string, it is stored whole on the extension
			// instead of being parsed into baseStyle.
			if (bottomBorder.IndexOf(StringTable.GetString(-301253528)) > -1)
			{
				node.GetOrCreateExtension().SetEntry(StringTable.GetString(-301254390), bottomBorder);
			}
			else if (this.baseStyle != null)
			{
				BorderParser.ApplyBorderShorthand(StringTable.GetString(-301254390), bottomBorder.Trim(), this.baseStyle);
			}
		}
		if (!string.IsNullOrEmpty(leftBorder))
		{
			if (leftBorder.IndexOf(StringTable.GetString(-301253528)) > -1)
			{
				node.GetOrCreateExtension().SetEntry(StringTable.GetString(-301254274), leftBorder);
			}
			else if (this.baseStyle != null)
			{
				BorderParser.ApplyBorderShorthand(StringTable.GetString(-301254274), leftBorder.Trim(), this.baseStyle);
			}
		}
		if (borderStyle != null)
		{
			// A missing width falls back to a table default. If any part contains the marker, the
			// three parts are stored joined by a separator; borderColor may still be null there.
			string width = (borderWidth == null) ? StringTable.GetString(-301252869) : borderWidth;
			if (width.IndexOf(StringTable.GetString(-301253528)) > -1 || borderStyle.IndexOf(StringTable.GetString(-301253528)) > -1 || (borderColor != null && borderColor.IndexOf(StringTable.GetString(-301253528)) > -1))
			{
				node.GetOrCreateExtension().SetEntry(StringTable.GetString(-301256586), width + StringTable.GetString(-301351693) + borderStyle + StringTable.GetString(-301351693) + borderColor);
			}
			else if (this.baseStyle != null)
			{
				BorderParser.ApplyBorder(this.baseStyle, null, width, borderStyle, borderColor);
			}
		}
		node.Suffix = suffix;
		if (!spanApplied && this.cells != null && !rowHidden && this.rowIndex != -1)
		{
			double points = UnitConverter3.ScaleToPoints((double)rowHeight, (double)UnitConverter3.GetDpi());
			// Only heights converted to points in the range 0 up to, but not including, 409.5 are
			// applied.
			if (points >= 0.0 && points < 409.5)
			{
				this.cells.SetRowHeight(this.rowIndex, points);
			}
		}
		// This pixel write runs after the point write, so for heights of 1 to 545 px with a
		// node-specific suffix it is the value that remains.
		if (rowHeight > 0 && rowHeight < 546 && this.rowIndex != -1 && !spanApplied && suffix != this.KeySuffix)
		{
			this.cells.SetRowHeightPixel(this.rowIndex, rowHeight);
		}
		// Registers the final baseStyle for the node against the style pool and CSS rules.
		StyleApplier2.RecordKey(this.baseStyle, node, this.GetWorksheets().GetStylePool(), this.CssRules);
	}

	/// <summary>
	/// Creates the extension and its four-slot array when they are missing. Slots not yet set stay
	/// 0, and index picks the slot that is overwritten.
	/// </summary>
	private void SetMargin(int index, string value, HtmlNode node)
	{
		if (node.Extension == null)
		{
			node.Extension = new AlignmentRule(node);
		}
		if (node.Extension.ScaleValues == null)
		{
			node.Extension.ScaleValues = new double[4];
		}
		node.Extension.ScaleValues[index] = CssValueFormatter.ParseLengthValue(-1000.0, value, -1);
	}

	/// <summary>
	/// columnIndex counts column nodes, while SpanCount is the next sheet column to size. For
	/// example, span 3 with a width of 80 px sets three columns to 80 px and raises SpanCount by 3.
	/// </summary>
	internal void ApplyColumnAttributes(HtmlNode node)
	{
		if (this.cells == null)
		{
			this.cells = this.GetWorksheets()[0].Cells;
		}
		this.columnIndex++;
		int width = -1;
		if (node.Prefix != null)
		{
			width = (int)CssValueFormatter.ParseLengthPixels(-1000.0, node.Prefix, -1);
			// A percentage prefix adds one to the current column group's width counter rather than
			// adding the percentage.
			if (node.Prefix.IndexOf('%') != -1)
			{
				ColumnGroup group = this.ImportContext.GetCurrentColumnGroup();
				int groupWidth = group.GetWidth();
				group.SetWidth(groupWidth + 1);
			}
		}
		int span = 0;
		int attributeWidth = -1;
		int styleWidth = -1;
		bool isCharWidth = false;
		foreach (CssDeclaration declaration in node.Properties)
		{
			string value = declaration.Tag;
			string name = declaration.Label;
			if (name == StringTable.GetString(-301255038))
			{
				attributeWidth = (int)UnitConverter3.ParseLengthToPixels(value);
			}
			else if (name == StringTable.GetString(-301351551))
			{
				// A non-numeric span is ignored, and span stays 0.
				if (DoubleFormatter.IsNumeric(value))
				{
					span = EnumStringConverter.ParseInt(value);
				}
			}
		}
		if (node.Description != null)
		{
			SettingsParser parser = new SettingsParser();
			parser.SetSourceText(node.Description);
			foreach (CssDeclaration declaration in parser.ParseAll())
			{
				string name = declaration.Label.ToLower();
				string value = declaration.Tag;
				if (name == StringTable.GetString(-301208695))
				{
					width = (int)CssValueFormatter.ParseLengthPixels(-1000.0, value, -1);
				}
				else if (name == StringTable.GetString(-301254926))
				{
					// A numeric style width is taken in character units; any other value is
					// converted to pixels.
					if (DoubleFormatter.IsNumeric(value))
					{
						isCharWidth = true;
						styleWidth = NumberFormatter.ParseInt(value);
					}
					else
					{
						styleWidth = (int)UnitConverter3.ParseLengthToPixels(value);
					}
				}
			}
		}
		// Skips past the spanned columns. For example, span 3 adds 2 on top of the increment
		// above.
		if (span > 0)
		{
			this.columnIndex += span - 1;
		}
		// A style width of 0 forces the column hidden. A positive pixel style width overrides both
		// other sources, so an attribute width of 0 no longer hides the column.
		if (styleWidth == 0)
		{
			width = 0;
		}
		else if (!isCharWidth && styleWidth > 0)
		{
			width = styleWidth;
			attributeWidth = width;
		}
		if (width >= 0)
		{
			// This branch is checked before the hide branch and is reached only when width is
			// already non-negative.
			if (styleWidth > 0 & isCharWidth)
			{
				// For example, a style width of 2560 gives 10.0. Columns sized here are marked in
				// ColumnWidthLocked.
				double columnWidth = styleWidth / 256.0;
				if (span > 0)
				{
					for (int i = 0; i < span; i++)
					{
						if (this.cells != null)
						{
							this.cells.SetColumnWidth(this.SpanCount, columnWidth);
							this.ColumnWidthLocked[this.SpanCount] = true;
							this.SpanCount++;
						}
					}
					return;
				}
				this.cells.Columns[this.SpanCount].Width = columnWidth;
				this.ColumnWidthLocked[this.SpanCount] = true;
				this.SpanCount++;
				return;
			}
			// A zero width from any source hides the column, or span columns when a span is set.
			if (width == 0 || attributeWidth == 0)
			{
				if (span > 0)
				{
					for (int i = 0; i < span; i++)
					{
						this.cells.HideColumn(this.SpanCount);
						this.SpanCount++;
					}
					return;
				}
				this.cells.HideColumn(this.SpanCount);
				this.SpanCount++;
				return;
			}
			if (span > 0)
			{
				for (int i = 0; i < span; i++)
				{
					if (this.cells != null)
					{
						this.cells.SetColumnWidthPixel(this.SpanCount, width);
						// Columns are locked only when their width came from the style.
						if (styleWidth > 0)
						{
							this.ColumnWidthLocked[this.SpanCount] = true;
						}
						this.SpanCount++;
					}
				}
				return;
			}
			this.cells.Columns[this.SpanCount].SetWidthPixel(width);
			if (styleWidth > 0)
			{
				this.ColumnWidthLocked[this.SpanCount] = true;
			}
			this.SpanCount++;
		}
	}

	/// <summary>
	/// When text both starts and ends with the table string, every occurrence of it is removed,
	/// including inner ones. With a mark M, "MaMbM" becomes "ab".
	/// </summary>
	private string StripEnclosingMarks(string text)
	{
		if (text.StartsWith(StringTable.GetString(-301356183)) && text.EndsWith(StringTable.GetString(-301356183)))
		{
			return text.Replace(StringTable.GetString(-301356183), string.Empty);
		}
		return text;
	}

	/// <summary>
	/// Returns -1 when no key matches. Keys are tried in order: the prefixed node name, then keys
	/// built from the grandparent table's format, items and the current style name.
	/// </summary>
	private int ResolveStyleIndex(HtmlNode node, string className)
	{
		string name = node.Name;
		if (!this.ImportContext.HasParentNodes())
		{
			return -1;
		}
		// An entry under the fixed prefix plus the node name wins before any table lookup.
		string key = StringTable.GetString(-301254938) + name;
		StyleApplier2.RecordKey(node, key, this.CssRules);
		if (this.styleIndexes.ContainsKey(key))
		{
			return (int)this.styleIndexes[key];
		}
		// Only a grandparent of table kind with a non-empty Format continues the search.
		HtmlNode parent = this.ImportContext.GetParentNode(2);
		if (parent.DataType == ElementKind.Table && !string.IsNullOrEmpty(parent.Format))
		{
			int parentIndex = -1;
			// parentIndex comes from the key "style name, separator, format"; it stays -1 without
			// a current style name.
			if (!string.IsNullOrEmpty(this.ImportContext.CurrentStyleName))
			{
				string parentKey = this.ImportContext.CurrentStyleName + StringTable.GetString(-301423968) + parent.Format;
				if (this.styleIndexes.ContainsKey(parentKey))
				{
					parentIndex = (int)this.styleIndexes[parentKey];
				}
				StyleApplier2.RecordKey(node, parentKey, this.CssRules);
			}
			string text = parent.Format + StringTable.GetString(-301423968) + name;
			if (this.styleIndexes.ContainsKey(text))
			{
				int index = (int)this.styleIndexes[text];
				if (parentIndex != -1)
				{
					Style parentStyle = this.GetWorksheets().GetStylePool().GetStyle(parentIndex);
					Style style = this.GetWorksheets().GetStylePool().GetStyle(index);
					// If the parent style explicitly set left alignment and this style did not set
					// any, a left-aligned copy is added to the pool and its index is returned.
					if (parentStyle.IsModified(StyleModifyFlag.HorizontalAlignment) && parentStyle.HorizontalAlignment == TextAlignmentType.Left && !style.IsModified(StyleModifyFlag.HorizontalAlignment))
					{
						Style leftStyle = new Style(this.Worksheets);
						leftStyle.Copy(style);
						leftStyle.HorizontalAlignment = TextAlignmentType.Left;
						index = this.GetWorksheets().GetStylePool().AddStyle(leftStyle);
					}
				}
				StyleApplier2.RecordKey(parent, text, this.CssRules);
				return index;
			}
			// Without a format-plus-name match, the parent index is used, unless a key scoped by
			// style name, format and name exists. In that case, the parent's changes are merged
			// into a copy of that style, and the copy is added to the pool.
			if (parentIndex != -1)
			{
				if (!string.IsNullOrEmpty(this.ImportContext.CurrentStyleName))
				{
					text = this.ImportContext.CurrentStyleName + StringTable.GetString(-301423968) + parent.Format + StringTable.GetString(-301423968) + name;
					StyleApplier2.RecordKey(parent, text, this.CssRules);
					if (this.styleIndexes.ContainsKey(text))
					{
						int scopedIndex = (int)this.styleIndexes[text];
						Style merged = new Style(this.Worksheets);
						Style scopedStyle = this.GetWorksheets().GetStylePool().GetStyle(scopedIndex);
						merged.Copy(scopedStyle);
						Style parentStyle = this.GetWorksheets().GetStylePool().GetStyle(parentIndex);
						StyleMerger.CopyMissingStyleChanges(merged, parentStyle, false);
						return this.GetWorksheets().GetStylePool().AddStyle(merged);
					}
				}
				return parentIndex;
			}
			string[] items = parent.Items;
			if (items != null)
			{
				Style combined = null;
				// The first loop stops at the first item, or item-plus-class style, that
				// explicitly sets left alignment, and seeds combined with left alignment.
				if (!string.IsNullOrEmpty(this.ImportContext.CurrentStyleName) && combined == null)
				{
					for (int i = 0; i < items.Length; i++)
					{
						string itemKey = this.ImportContext.CurrentStyleName + StringTable.GetString(-301423968) + items[i];
						StyleApplier2.RecordKey(parent, itemKey, this.CssRules);
						if (this.styleIndexes.ContainsKey(itemKey))
						{
							int itemIndex = (int)this.styleIndexes[itemKey];
							Style itemStyle = this.GetWorksheets().GetStylePool().GetStyle(itemIndex);
							if (itemStyle.IsModified(StyleModifyFlag.HorizontalAlignment) && itemStyle.HorizontalAlignment == TextAlignmentType.Left)
							{
								combined = new Style(this.Worksheets);
								combined.HorizontalAlignment = TextAlignmentType.Left;
								break;
							}
						}
						string classKey = this.ImportContext.CurrentStyleName + StringTable.GetString(-301423968) + items[i] + StringTable.GetString(-301423968) + className;
						StyleApplier2.RecordKey(parent, classKey, this.CssRules);
						if (this.styleIndexes.ContainsKey(classKey))
						{
							int classIndex = (int)this.styleIndexes[classKey];
							Style classStyle = this.GetWorksheets().GetStylePool().GetStyle(classIndex);
							if (classStyle.IsModified(StyleModifyFlag.HorizontalAlignment) && classStyle.HorizontalAlignment == TextAlignmentType.Left)
							{
								combined = new Style(this.Worksheets);
								combined.HorizontalAlignment = TextAlignmentType.Left;
								break;
							}
						}
					}
				}
				// Every "item, separator, name" style is merged into combined, creating it on
				// first match.
				for (int j = 0; j < items.Length; j++)
				{
					string itemKey = items[j] + StringTable.GetString(-301423968) + name;
					if (this.styleIndexes.ContainsKey(itemKey))
					{
						int itemIndex = (int)this.styleIndexes[itemKey];
						Style itemStyle = this.GetWorksheets().GetStylePool().GetStyle(itemIndex);
						if (combined == null)
						{
							combined = new Style(this.Worksheets);
						}
						StyleMerger.CopyMissingStyleChanges(combined, itemStyle, false);
					}
				}
				if (combined != null)
				{
					int combinedIndex = this.GetWorksheets().GetStylePool().AddStyle(combined);
					// Indexes of 15 or less are not returned; the search falls through to the
					// scoped lookup.
					if (combinedIndex > 15)
					{
						return combinedIndex;
					}
				}
			}
			if (this.ImportContext.CurrentStyleName != null)
			{
				string scopedKey = this.ImportContext.CurrentStyleName + StringTable.GetString(-301423968) + text;
				int scopedIndex = -1;
				if (this.styleIndexes.ContainsKey(scopedKey))
				{
					scopedIndex = (int)this.styleIndexes[scopedKey];
				}
				int classIndex = -1;
				if (className != null)
				{
					string classKey = this.ImportContext.CurrentStyleName + StringTable.GetString(-301423968) + parent.Format + StringTable.GetString(-301423968) + className;
					if (this.styleIndexes.ContainsKey(classKey))
					{
						classIndex = (int)this.styleIndexes[classKey];
					}
				}
				// Without a scoped match the class index is returned, which may be -1. Without a
				// class match the scoped index is returned.
				if (scopedIndex == -1)
				{
					return classIndex;
				}
				if (classIndex == -1)
				{
					return scopedIndex;
				}
				Style scopedStyle = this.GetWorksheets().GetStylePool().GetStyle(scopedIndex);
				// When the class style is left-aligned and the scoped one is not, a left-aligned
				// copy is added. If its index is 15 or less, the method ends with -1.
				if (this.GetWorksheets().GetStylePool().GetStyle(classIndex).HorizontalAlignment == TextAlignmentType.Left && scopedStyle.HorizontalAlignment != TextAlignmentType.Left)
				{
					Style leftStyle = new Style(this.Worksheets);
					leftStyle.Copy(scopedStyle);
					leftStyle.HorizontalAlignment = TextAlignmentType.Left;
					int leftIndex = this.GetWorksheets().GetStylePool().AddStyle(leftStyle);
					if (leftIndex > 15)
					{
						return leftIndex;
					}
				}
				else
				{
					return scopedIndex;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Starts from index 15, which is returned when no lookup succeeds.
	/// </summary>
	private int ResolveCellStyle(HtmlNode node, string className)
	{
		string name = node.Name;
		int index = 15;
		object value = this.styleIndexes[name];
		// A non-null entry under the plain node name wins outright, before the table-based search.
		if (value != null)
		{
			StyleApplier2.RecordKey(node, name, this.CssRules);
			return (int)value;
		}
		int resolved = this.ResolveStyleIndex(node, className);
		if (resolved != -1)
		{
			return resolved;
		}
		string styleName = this.ImportContext.CurrentStyleName;
		// Scoped and tag-id lookups run only while the import context inherits styles.
		object scoped = (styleName != null && this.ImportContext.InheritsStyles()) ? this.styleIndexes[styleName + StringTable.GetString(-301423968) + name] : null;
		if (scoped != null)
		{
			index = (int)scoped;
			StyleApplier2.RecordKey(node, styleName + StringTable.GetString(-301423968) + name, this.CssRules);
		}
		else if (this.ImportContext.CurrentTagId != null && this.ImportContext.InheritsStyles())
		{
			// The index comes from CellStyler using the current tag id and node name.
			index = this.CellStyler.RecordKey(this.ImportContext.CurrentTagId, name);
			StyleApplier2.RecordKey(node, this.ImportContext.CurrentTagId, this.CssRules);
		}
		return index;
	}

	private void ApplyAutoFilter(string range, string criteria, string filterType)
	{
		// The range is set whenever one is given. Criteria are applied only when the sheet then
		// has an autofilter.
		if (range != null)
		{
			this.currentSheet.AutoFilter.Range = range;
		}
		if (criteria != null && this.currentSheet.HasAutofilter)
		{
			CellArea area = this.currentSheet.AutoFilter.FilterArea;
			// The field is relative to the filter area. For example, column 5 in an area starting
			// at column 3 gives field 2.
			int fieldIndex = this.columnIndex - area.StartColumn;
			if (filterType == StringTable.GetString(-301254948))
			{
				string text = this.UnescapeAmpersands(criteria);
				// A match on the first separator sets isAnd and skips 5 characters from its start.
				// Otherwise the second separator is tried, leaving isAnd false and skipping 4
				// characters.
				int position = text.IndexOf(StringTable.GetString(-301257022));
				string first = null;
				string second = null;
				bool isAnd = false;
				if (position != -1)
				{
					first = text.Substring(0, position);
					second = text.Substring(position + 5);
					isAnd = true;
				}
				else
				{
					position = text.IndexOf(StringTable.GetString(-301257154));
					if (position != -1)
					{
						first = text.Substring(0, position);
						second = text.Substring(position + 4);
					}
				}
				if (first != null)
				{
					FilterValue2 firstValue = new FilterValue2(first, this.Worksheets.GetWorkbook().Settings);
					FilterValue2 secondValue = new FilterValue2(second, this.Worksheets.GetWorkbook().Settings);
					this.currentSheet.AutoFilter.Custom(fieldIndex, firstValue.GetOperator(), firstValue.Criteria, isAnd, secondValue.GetOperator(), secondValue.Criteria);
					return;
				}
				// With no separator, the whole text becomes a single custom condition.
				FilterValue2 singleValue = new FilterValue2(text, this.Worksheets.GetWorkbook().Settings);
				this.currentSheet.AutoFilter.Custom(fieldIndex, singleValue.GetOperator(), singleValue.Criteria);
				return;
			}
			if (filterType == StringTable.GetString(-301364578) || filterType == StringTable.GetString(-301364608))
			{
				// A trailing table string marks the criterion as a percent and is cut off before
				// parsing. For example, "10" followed by the mark gives 10 with isPercent true.
				// The second argument is true only for the first of the two filter types.
				bool isPercent = criteria.EndsWith(StringTable.GetString(-301423968));
				if (isPercent)
				{
					criteria = criteria.Substring(0, criteria.Length - 1);
				}
				this.currentSheet.AutoFilter.FilterTop10(fieldIndex, filterType == StringTable.GetString(-301364578), isPercent, EnumStringConverter.ParseInt(criteria));
				return;
			}
			// Blank and non-blank types need no criterion value, only the field index.
			if (filterType == StringTable.GetString(-301254961))
			{
				this.currentSheet.AutoFilter.MatchBlanks(fieldIndex);
				return;
			}
			if (filterType == StringTable.GetString(-301255109))
			{
				this.currentSheet.AutoFilter.MatchNonBlanks(fieldIndex);
			}
		}
	}
}
