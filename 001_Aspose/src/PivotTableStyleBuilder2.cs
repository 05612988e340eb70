/*
 * Builds a pivot table style: the constructor creates a named TableStyle, and BuildTableStyle then
 * fills it element by element and returns it. Each Apply override pairs a StyleKind with a Style
 * from a matching Create helper and passes the array of pairs to SetElementStyle. Several Create
 * helpers branch on the kind or on HasRowFieldSubtotals, and some can return null. Page field,
 * blank row, grand total row and first subtotal column styles are supplied through overrides that
 * return a single Style. The Apply methods for those elements are called from BuildTableStyle but
 * are defined in the base class.
 */
using Aspose.Cells.Pivot;
using Aspose.Cells.Tables;
using Aspose.Cells;
using System.Drawing;

	internal sealed class PivotTableStyleBuilder2 : PivotTableStyleBuilder
	{
		internal PivotTableStyleBuilder2(WorksheetCollection worksheetCollection, PivotTable pivotTable) : base(worksheetCollection, pivotTable)
		{
			// The style is created here, so it already exists before BuildTableStyle runs its
			// first Apply step.
			this.CreateTableStyle(StringTable.GetString(-301173265));
		}

		/// <summary>
		/// The steps run in this fixed order, with the OnApplyStyles hook placed after the three
		/// subtotal row steps and before the column subtotal and subheading steps; TableStyle is
		/// returned only after every step has run.
		/// </summary>
		internal override TableStyle BuildTableStyle()
		{
			this.ApplyWholeTableStyle();
			this.ApplyPageFieldLabelsStyle();
			this.ApplyPageFieldValuesStyle();
			this.ApplyFirstColumnStyle();
			this.ApplyFirstHeaderCellStyle();
			this.ApplyHeaderRowStyle();
			this.ApplyFirstSubtotalRowStyle();
			this.ApplySecondSubtotalRowStyle();
			this.ApplyThirdSubtotalRowStyle();
			this.OnApplyStyles();
			this.ApplySecondSubtotalColumnStyle();
			this.ApplyThirdSubtotalColumnStyle();
			this.ApplySecondColumnSubheadingStyle();
			this.ApplyThirdColumnSubheadingStyle();
			this.ApplyFirstRowSubheadingStyle();
			this.ApplySecondRowSubheadingStyle();
			this.ApplyThirdRowSubheadingStyle();
			this.ApplyLastRowSubheadingStyle();
			this.ApplyBlankRowStyle();
			this.ApplyGrandTotalRowStyle();
			this.ApplyFirstSubtotalColumnStyle();
			this.ApplyFirstColumnSubheadingStyle();
			this.ApplyLastColumnSubheadingStyle();
			this.ApplyGrandTotalColumnStyle();
			return this.TableStyle;
		}

		/// <summary>
		/// The kind argument is ignored, so every call returns the same black-border style from
		/// PivotFormatHelper.
		/// </summary>
		public Style CreateWholeTableStyle(StyleKind kind)
		{
			return PivotFormatHelper.CreateBlackBorderStyle(this.Worksheets, StringTable.GetString(-301361009));
		}

		public override void ApplyWholeTableStyle()
		{
			this.SetElementStyle(TableStyleElementType.WholeTable, new CellStylePair[]
			{
				new CellStylePair(StyleKind.WholeTable, this.CreateWholeTableStyle(StyleKind.WholeTable))
			});
		}

		/// <summary>
		/// Built the same way as PageFieldValuesStyle and the whole-table style, so all three come
		/// out alike.
		/// </summary>
		public override Style PageFieldLabelsStyle()
		{
			return PivotFormatHelper.CreateBlackBorderStyle(this.Worksheets, StringTable.GetString(-301361009));
		}

		public override Style PageFieldValuesStyle()
		{
			return PivotFormatHelper.CreateBlackBorderStyle(this.Worksheets, StringTable.GetString(-301361009));
		}

		/// <summary>
		/// The kind argument is ignored; the result is bold text with a single black border at
		/// index 0.
		/// </summary>
		public Style CreateHeaderRowStyle(StyleKind c)
		{
			Style style = new Style(this.Worksheets);
			style.Font.IsBold = true;
			style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			return style;
		}

		public override void ApplyHeaderRowStyle()
		{
			this.SetElementStyle(TableStyleElementType.HeaderRow, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Default, this.CreateHeaderRowStyle(StyleKind.Default))
			});
		}

		/// <summary>
		/// Only RowLabels gives a style: bold white left-aligned text on solid black, with black
		/// borders at indices 5 and 3 in two different string-table styles. Any other kind returns
		/// null, but ApplyFirstColumnStyle only ever passes RowLabels.
		/// </summary>
		private Style CreateFirstColumnStyle(StyleKind c)
		{
			Style result = null;
			if (c == StyleKind.RowLabels)
			{
				Style style = new Style(this.Worksheets);
				style.Font.IsBold = true;
				style.Font.Color = Color.White;
				style.HorizontalAlignment = TextAlignmentType.Left;
				style.Pattern = BackgroundType.Solid;
				style.ForegroundColor = Color.Black;
				style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
				style.SetBorder(3, StringTable.GetString(-301360931), ColorType.RGB, Color.Black.ToArgb(), 0d);
				result = style;
			}
			return result;
		}

		public override void ApplyFirstColumnStyle()
		{
			this.SetElementStyle(TableStyleElementType.FirstColumn, new CellStylePair[]
			{
				new CellStylePair(StyleKind.RowLabels, this.CreateFirstColumnStyle(StyleKind.RowLabels))
			});
		}

		/// <summary>
		/// When HasRowFieldSubtotals is set, every kind gets border index 5. Default also gets bold
		/// text and border index 3. For example, Subtotal with subtotals present gets only border 5
		/// and is not bold.
		/// </summary>
		public Style CreateFirstRowSubheadingStyle(StyleKind c)
		{
			Style style = new Style(this.Worksheets);
			if (this.HasRowFieldSubtotals)
			{
				style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			if (c == StyleKind.Default)
			{
				style.Font.IsBold = true;
				style.SetBorder(3, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			return style;
		}

		public override void ApplyFirstRowSubheadingStyle()
		{
			this.SetElementStyle(TableStyleElementType.FirstRowSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Default, this.CreateFirstRowSubheadingStyle(StyleKind.Default)),
				this.HasRowFieldSubtotals ? new CellStylePair(StyleKind.Subtotal, this.CreateFirstRowSubheadingStyle(StyleKind.Subtotal)) : null
			});
		}

		/// <summary>
		/// The kind argument is ignored: text is always bold, and border index 4 is added only when
		/// HasRowFieldSubtotals is set.
		/// </summary>
		public Style CreateSecondRowSubheadingStyle(StyleKind c)
		{
			Style style = new Style(this.Worksheets);
			style.Font.IsBold = true;
			if (this.HasRowFieldSubtotals)
			{
				style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			return style;
		}

		public override void ApplySecondRowSubheadingStyle()
		{
			this.SetElementStyle(TableStyleElementType.SecondRowSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Labels, this.CreateSecondRowSubheadingStyle(StyleKind.Labels))
			});
		}

		/// <summary>
		/// Returns null when there are no row field subtotals; ApplyThirdRowSubheadingStyle then
		/// wraps that null Style in a CellStylePair.
		/// </summary>
		public Style CreateThirdRowSubheadingStyle(StyleKind c)
		{
			Style result = null;
			if (this.HasRowFieldSubtotals)
			{
				Style style = new Style(this.Worksheets);
				style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
				result = style;
			}
			return result;
		}

		public override void ApplyThirdRowSubheadingStyle()
		{
			this.SetElementStyle(TableStyleElementType.ThirdRowSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Labels, this.CreateThirdRowSubheadingStyle(StyleKind.Labels))
			});
		}

		/// <summary>
		/// Every kind gets a solid light gray fill (192,192,192). Labels adds bold text, a mid-gray
		/// (128,128,128) border at index 0 and a black one at index 3. Values adds a black border
		/// at index 4. Any other kind keeps only the fill.
		/// </summary>
		public Style CreateFirstSubtotalStyle(StyleKind css)
		{
			Style style = new Style(this.Worksheets);
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			if (css == StyleKind.Labels)
			{
				style.Font.IsBold = true;
				style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.FromArgb(128, 128, 128).ToArgb(), 0d);
				style.SetBorder(3, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			else if (css == StyleKind.Values)
			{
				style.SetBorder(4, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			return style;
		}

		public override void ApplyFirstSubtotalRowStyle()
		{
			this.SetElementStyle(TableStyleElementType.FirstSubtotalRow, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Labels, this.CreateFirstSubtotalStyle(StyleKind.Labels)),
				new CellStylePair(StyleKind.Values, this.CreateFirstSubtotalStyle(StyleKind.Values))
			});
		}

		/// <summary>
		/// The kind argument is ignored; the result is bold text with black borders at indices 5
		/// and 0, both in the same string-table style.
		/// </summary>
		public Style CreateSecondSubtotalStyle(StyleKind css)
		{
			Style style = new Style(this.Worksheets);
			style.Font.IsBold = true;
			style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			return style;
		}

		public override void ApplySecondSubtotalRowStyle()
		{
			this.SetElementStyle(TableStyleElementType.SecondSubtotalRow, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Default, this.CreateSecondSubtotalStyle(StyleKind.Default))
			});
		}

		/// <summary>
		/// The Labels and Values branches set identical borders at indices 5 and 0; any other kind
		/// returns a style with no changes.
		/// </summary>
		public Style CreateThirdSubtotalStyle(StyleKind c)
		{
			Style style = new Style(this.Worksheets);
			if (c == StyleKind.Labels)
			{
				style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
				style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			else if (c == StyleKind.Values)
			{
				style.SetBorder(5, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
				style.SetBorder(0, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			return style;
		}

		public override void ApplyThirdSubtotalRowStyle()
		{
			this.SetElementStyle(TableStyleElementType.ThirdSubtotalRow, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Labels, this.CreateThirdSubtotalStyle(StyleKind.Labels)),
				new CellStylePair(StyleKind.Values, this.CreateThirdSubtotalStyle(StyleKind.Values))
			});
		}

		public override void ApplyLastRowSubheadingStyle()
		{
			// Only the Values kind is registered for this element, with a single black border at
			// index 8.
			Style style = new Style(this.Worksheets);
			style.SetBorder(8, StringTable.GetString(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
			this.SetElementStyle(TableStyleElementType.LastRowSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Values, style)
			});
		}

		/// <summary>
		/// Black borders at indices 3, 8 and 4 all use one string-table style; the font and fill
		/// are left unchanged.
		/// </summary>
		public override Style BlankRowStyle()
		{
			Style style = new Style(this.Worksheets);
			style.SetBorder(3, StringTable.GetString(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(8, StringTable.GetString(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(4, StringTable.GetString(-301365065), ColorType.RGB, Color.Black.ToArgb(), 0d);
			return style;
		}

		/// <summary>
		/// Bold text on a light gray fill, with the index 8 border in one string-table style and
		/// the borders at indices 3, 4, 5 and 0 in another.
		/// </summary>
		public override Style GrandTotalRowStyle()
		{
			Style style = new Style(this.Worksheets);
			style.Font.IsBold = true;
			style.Pattern = BackgroundType.Solid;
			style.ForegroundColor = Color.FromArgb(192, 192, 192);
			style.SetBorder(8, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(3, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(4, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(5, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			style.SetBorder(0, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			return style;
		}

		/// <summary>
		/// Every combination gets border index 3. Labels adds bold text, plus a gray fill only for
		/// FirstColumnSubheading, and returns before the Values check. Values adds border index 4
		/// only for the second and third column subheadings. For example, (SecondColumnSubheading,
		/// Values) gets borders 3 and 4, while (FirstColumnSubheading, Values) gets border 3 only.
		/// </summary>
		public Style CreateSubheadingStyle(TableStyleElementType css, StyleKind bt)
		{
			Style style = new Style(this.Worksheets);
			style.SetBorder(3, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			if (bt == StyleKind.Labels)
			{
				style.Font.IsBold = true;
				if (css == TableStyleElementType.FirstColumnSubheading)
				{
					style.Pattern = BackgroundType.Solid;
					style.ForegroundColor = Color.FromArgb(192, 192, 192);
				}
				return style;
			}
			if (bt == StyleKind.Values && (css == TableStyleElementType.SecondColumnSubheading || css == TableStyleElementType.ThirdColumnSubheading))
			{
				style.SetBorder(4, StringTable.GetString(-301361009), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			return style;
		}

		public override void ApplyFirstColumnSubheadingStyle()
		{
			this.SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Labels, this.CreateSubheadingStyle(TableStyleElementType.FirstColumnSubheading, StyleKind.Labels)),
				new CellStylePair(StyleKind.Values, this.CreateSubheadingStyle(TableStyleElementType.FirstColumnSubheading, StyleKind.Values))
			});
		}

		/// <summary>
		/// Only one black border, at index 3.
		/// </summary>
		public override Style FirstSubtotalColumnStyle()
		{
			Style style = new Style(this.Worksheets);
			style.SetBorder(3, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			return style;
		}

		public override void ApplySecondColumnSubheadingStyle()
		{
			this.SetElementStyle(TableStyleElementType.SecondColumnSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Labels, this.CreateSubheadingStyle(TableStyleElementType.SecondColumnSubheading, StyleKind.Labels)),
				new CellStylePair(StyleKind.Values, this.CreateSubheadingStyle(TableStyleElementType.SecondColumnSubheading, StyleKind.Values))
			});
		}

		public override void ApplyThirdColumnSubheadingStyle()
		{
			this.SetElementStyle(TableStyleElementType.ThirdColumnSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Labels, this.CreateSubheadingStyle(TableStyleElementType.ThirdColumnSubheading, StyleKind.Labels)),
				new CellStylePair(StyleKind.Values, this.CreateSubheadingStyle(TableStyleElementType.ThirdColumnSubheading, StyleKind.Values))
			});
		}

		/// <summary>
		/// Header adds white text on solid black; every kind, Header included, is centered and gets
		/// border index 3.
		/// </summary>
		public Style CreateLastColumnSubheadingStyle(StyleKind css)
		{
			Style style = new Style(this.Worksheets);
			if (css == StyleKind.Header)
			{
				style.Font.Color = Color.White;
				style.Pattern = BackgroundType.Solid;
				style.ForegroundColor = Color.Black;
			}
			style.HorizontalAlignment = TextAlignmentType.Center;
			style.SetBorder(3, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			return style;
		}

		public override void ApplyLastColumnSubheadingStyle()
		{
			this.SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Header, this.CreateLastColumnSubheadingStyle(StyleKind.Header)),
				new CellStylePair(StyleKind.Values, this.CreateLastColumnSubheadingStyle(StyleKind.Values))
			});
		}

		/// <summary>
		/// Default is centered with borders at indices 3 and 4. Header is bold only, and any other
		/// kind returns a plain style.
		/// </summary>
		public Style CreateGrandTotalColumnStyle(StyleKind c)
		{
			Style style = new Style(this.Worksheets);
			if (c == StyleKind.Default)
			{
				style.HorizontalAlignment = TextAlignmentType.Center;
				style.SetBorder(3, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
				style.SetBorder(4, StringTable.GetString(-301361020), ColorType.RGB, Color.Black.ToArgb(), 0d);
			}
			else if (c == StyleKind.Header)
			{
				style.Font.IsBold = true;
			}
			return style;
		}

		public override void ApplyGrandTotalColumnStyle()
		{
			this.SetElementStyle(TableStyleElementType.GrandTotalColumn, new CellStylePair[]
			{
				new CellStylePair(StyleKind.Header, this.CreateGrandTotalColumnStyle(StyleKind.Header)),
				new CellStylePair(StyleKind.Default, this.CreateGrandTotalColumnStyle(StyleKind.Default))
			});
		}
	}
