/*
 * Builds a pivot table style by filling each table style element with one or more styles keyed by
 * StyleKind. BuildTableStyle calls the Apply methods in a fixed order. Each one builds fresh Style
 * objects through a Create or style-returning method and passes them to SetElementStyle, and the
 * base TableStyle is returned. Most borders are black RGB lines in one shared line style string.
 * Highlighted cells use bold text with RGB 255,204,0, either as the fill or as the font colour on
 * solid black. Row subheading elements are set only when the pivot table has enough row fields and
 * row field subtotals.
 */
using System.Data;

namespace Aspose.Cells
{
    using System.Drawing;
    using System.Text;

    internal sealed class PivotTableStyleBuilder4 : PivotTableStyleBuilder
    {
        internal PivotTableStyleBuilder4(Aspose.Cells.WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable)
            : base(worksheets, pivotTable)
        {
            // Creates the table style under a fixed name at construction, before any
            // BuildTableStyle call sets its elements.
            this.CreateTableStyle(StringTable.GetString(-301173646));
        }

        internal override Aspose.Cells.Tables.TableStyle BuildTableStyle()
        {
            ApplyWholeTableStyle();
            ApplyPageFieldLabelsStyle();
            ApplyPageFieldValuesStyle();
            ApplyFirstColumnStyle();
            ApplyFirstHeaderCellStyle();
            ApplyHeaderRowStyle();
            ApplyFirstSubtotalRowStyle();
            ApplySecondSubtotalRowStyle();
            ApplyThirdSubtotalRowStyle();
            // OnApplyStyles runs after the three subtotal row elements and before the subtotal
            // column elements.
            OnApplyStyles();
            ApplyFirstSubtotalColumnStyle();
            ApplySecondSubtotalColumnStyle();
            ApplyThirdSubtotalColumnStyle();
            ApplySecondColumnSubheadingStyle();
            ApplyThirdColumnSubheadingStyle();
            // Row subheading levels follow the row field count. Two fields style the first level,
            // three fields the first two, and four or more all three; a single row field sets
            // none.
            if (PivotTable.RowFields.Count > 1)
            {
                ApplyFirstRowSubheadingStyle();
            }
            if (PivotTable.RowFields.Count > 2)
            {
                ApplySecondRowSubheadingStyle();
            }
            if (PivotTable.RowFields.Count > 3)
            {
                ApplyThirdRowSubheadingStyle();
            }
            // These last four calls come after the row subheadings, so grand totals and the outer
            // column subheadings are set last.
            ApplyGrandTotalRowStyle();
            ApplyFirstColumnSubheadingStyle();
            ApplyLastColumnSubheadingStyle();
            ApplyGrandTotalColumnStyle();
            return TableStyle;
        }

        public Aspose.Cells.Style CreateWholeTableStyle(StyleKind kind)
        {
            // Returns a new black-border style built by the helper in the shared line style; the
            // kind argument does not change the result.
            return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
        }

        public override void ApplyWholeTableStyle()
        {
            SetElementStyle(Tables.TableStyleElementType.WholeTable, new CellStylePair[1] { new CellStylePair(StyleKind.WHOLE_TABLE, CreateWholeTableStyle(StyleKind.WHOLE_TABLE)) });
        }

        public override Style FirstHeaderCellStyle()
        {
            // Bold text only, with no borders or fill.
            return new Aspose.Cells.Style(Worksheets) { Font = { IsBold = true } };
        }

        private Style CreateFirstColumnStyle(StyleKind kind)
        {
            // FIRST_COLUMN gets bold text and black borders on indices 5, 3, 4 and 0. Any other
            // kind returns null, and ApplyFirstColumnStyle only asks for FIRST_COLUMN.
            Aspose.Cells.Style style = null;
            if (kind == StyleKind.FIRST_COLUMN)
            {
                style = new Aspose.Cells.Style(Worksheets);
                style.Font.IsBold = true;
                style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            }
            return style;
        }

        public override void ApplyFirstColumnStyle()
        {
            SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, new CellStylePair[1] { new CellStylePair(StyleKind.FIRST_COLUMN, CreateFirstColumnStyle(StyleKind.FIRST_COLUMN)) });
        }

        public Style CreateFirstRowSubheadingStyle(StyleKind kind)
        {
            // Sets the same two borders (indices 5 and 4) for every kind. Each call returns a new
            // Style, so the SUBTOTAL and COLUMN1 entries get separate instances.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }

        public override void ApplyFirstRowSubheadingStyle()
        {
            // Skipped entirely when there are no row field subtotals, on top of the row field
            // count check in BuildTableStyle.
            if (!HasRowFieldSubtotals)
            {
                return;
            }
            SetElementStyle(Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[2]
            {
                new CellStylePair(StyleKind.SUBTOTAL, CreateFirstRowSubheadingStyle(StyleKind.SUBTOTAL)),
                new CellStylePair(StyleKind.COLUMN1, CreateFirstRowSubheadingStyle(StyleKind.COLUMN1))
            });
        }

        public Style CreateRowSubheadingStyle(StyleKind kind)
        {
            // SUBTOTAL and COLUMN1 get the same result: border 5, plus border 4 when
            // HasRowFieldSubtotals is true. Other kinds return a blank style.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            if (kind == StyleKind.SUBTOTAL)
            {
                style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                if (HasRowFieldSubtotals)
                {
                    style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                }
            }
            else if (kind == StyleKind.COLUMN1)
            {
                style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                if (HasRowFieldSubtotals)
                {
                    style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                }
            }
            return style;
        }

        public override void ApplySecondRowSubheadingStyle()
        {
            // Sets only the SUBTOTAL entry, with border 4, and only when row field subtotals
            // exist. ApplyThirdRowSubheadingStyle does the same for the third level.
            if (HasRowFieldSubtotals)
            {
                Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
                style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                SetElementStyle(Tables.TableStyleElementType.SecondRowSubheading, new CellStylePair[1] { new CellStylePair(StyleKind.SUBTOTAL, style) });
            }
        }

        public override void ApplyThirdRowSubheadingStyle()
        {
            if (HasRowFieldSubtotals)
            {
                Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
                style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                SetElementStyle(Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[1] { new CellStylePair(StyleKind.SUBTOTAL, style) });
            }
        }

        public override Aspose.Cells.Style FirstSubtotalRowStyle()
        {
            // Bold text on a solid RGB 255,204,0 fill, plus border 0.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets)
            {
                Font = { IsBold = true },
                Pattern = BackgroundType.Solid,
                ForegroundColor = Color.FromArgb(255, 204, 0)
            };
            style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }

        public override Aspose.Cells.Style SecondSubtotalRowStyle()
        {
            // Borders 5 and 0; ThirdSubtotalRowStyle builds an identical style.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }

        public override Aspose.Cells.Style ThirdSubtotalRowStyle()
        {
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(0, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }

        public override Aspose.Cells.Style GrandTotalRowStyle()
        {
            // Starts from the helper's black-border style, then inverts the highlight: bold RGB
            // 255,204,0 text on a solid black fill.
            Aspose.Cells.Style style = PivotFormatHelper.CreateBlackBorderStyle(Worksheets, StringTable.GetString(-301361009));
            style.Font.IsBold = true;
            style.Font.Color = Color.FromArgb(255, 204, 0);
            style.Pattern = BackgroundType.Solid;
            style.ForegroundColor = Color.Black;
            return style;
        }

        public Style CreateFirstColumnSubheadingStyle(StyleKind kind)
        {
            // PAGE gets bold highlight-coloured text on solid black, and DATE gets the outer
            // borders. Any other kind returns a plain style.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            if (kind == StyleKind.PAGE)
            {
                style.Font.IsBold = true;
                style.Pattern = BackgroundType.Solid;
                style.Font.Color = Color.FromArgb(255, 204, 0);
                style.ForegroundColor = Color.Black;
            }
            else if (kind == StyleKind.DATE)
            {
                ApplyOuterBorders(style);
            }
            return style;
        }

        /// <summary>
        /// Black borders on indices 5, 3 and 4 in the shared line style. Unlike
        /// CreateFirstColumnStyle, it leaves index 0 unset.
        /// </summary>
        private void ApplyOuterBorders(Aspose.Cells.Style style)
        {
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
        }

        private Style CreateSubtotalColumnStyle(bool fullBorder)
        {
            // Borders 5 and 4 always use the shared line style. Border 3 uses it when fullBorder
            // is true and a different StringTable line style otherwise. The column subheadings
            // pass false, and the second and third subtotal columns pass true.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(3, fullBorder ? StringTable.GetString(-301361009) : StringTable.GetString(-301360905), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            return style;
        }

        public override void ApplyFirstColumnSubheadingStyle()
        {
            SetElementStyle(Tables.TableStyleElementType.FirstColumnSubheading, new CellStylePair[2]
            {
                new CellStylePair(StyleKind.PAGE, CreateFirstColumnSubheadingStyle(StyleKind.PAGE)),
                new CellStylePair(StyleKind.DATE, CreateFirstColumnSubheadingStyle(StyleKind.DATE))
            });
        }

        public override void ApplySecondColumnSubheadingStyle()
        {
            SetElementStyle(Tables.TableStyleElementType.SecondColumnSubheading, new CellStylePair[1] { new CellStylePair(StyleKind.DATE, CreateSubtotalColumnStyle(false)) });
        }

        public override void ApplyThirdColumnSubheadingStyle()
        {
            SetElementStyle(Tables.TableStyleElementType.ThirdColumnSubheading, new CellStylePair[1] { new CellStylePair(StyleKind.DATE, CreateSubtotalColumnStyle(false)) });
        }

        public Style CreateLastColumnSubheadingStyle(StyleKind kind)
        {
            // Text is centred for every kind. NONE also gets bold size-10 text and borders 5, 3
            // and 4, while DATE, as ApplyLastColumnSubheadingStyle passes it, is only centred.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.HorizontalAlignment = TextAlignmentType.Center;
            if (kind == StyleKind.NONE)
            {
                style.Font.IsBold = true;
                style.Font.Size = 10;
                style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            }
            return style;
        }

        public override void ApplyLastColumnSubheadingStyle()
        {
            SetElementStyle(Tables.TableStyleElementType.LastColumnSubheading, new CellStylePair[2]
            {
                new CellStylePair(StyleKind.NONE, CreateLastColumnSubheadingStyle(StyleKind.NONE)),
                new CellStylePair(StyleKind.DATE, CreateLastColumnSubheadingStyle(StyleKind.DATE))
            });
        }

        public Style CreateFirstSubtotalColumnStyle(StyleKind kind)
        {
            // Same kind handling as CreateFirstColumnSubheadingStyle: PAGE cells are highlighted,
            // DATE cells get outer borders, and all other kinds stay plain.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            if (kind == StyleKind.PAGE)
            {
                style.Font.IsBold = true;
                style.Pattern = BackgroundType.Solid;
                style.Font.Color = Color.FromArgb(255, 204, 0);
                style.ForegroundColor = Color.Black;
            }
            else if (kind == StyleKind.DATE)
            {
                ApplyOuterBorders(style);
            }
            return style;
        }

        public override void ApplyFirstSubtotalColumnStyle()
        {
            SetElementStyle(Tables.TableStyleElementType.FirstSubtotalColumn, new CellStylePair[2]
            {
                new CellStylePair(StyleKind.PAGE, CreateFirstSubtotalColumnStyle(StyleKind.PAGE)),
                new CellStylePair(StyleKind.DATE, CreateFirstSubtotalColumnStyle(StyleKind.DATE))
            });
        }

        public override Aspose.Cells.Style SecondSubtotalColumnStyle()
        {
            return CreateSubtotalColumnStyle(true);
        }

        public override Aspose.Cells.Style ThirdSubtotalColumnStyle()
        {
            return CreateSubtotalColumnStyle(true);
        }

        public Style CreateGrandTotalColumnStyle(StyleKind kind)
        {
            // Text is centred for every kind. NONE adds borders 5, 3 and 4, and PAGE adds bold
            // highlight-coloured text on a solid black fill.
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.HorizontalAlignment = TextAlignmentType.Center;
            if (kind == StyleKind.NONE)
            {
                style.SetBorder(5, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                style.SetBorder(3, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
                style.SetBorder(4, StringTable.GetString(-301361009), Aspose.Cells.ColorType.RGB, Color.Black.ToArgb(), 0);
            }
            else if (kind == StyleKind.PAGE)
            {
                style.Font.IsBold = true;
                style.Pattern = BackgroundType.Solid;
                style.Font.Color = Color.FromArgb(255, 204, 0);
                style.ForegroundColor = Color.Black;
            }
            return style;
        }

        public override void ApplyGrandTotalColumnStyle()
        {
            SetElementStyle(Tables.TableStyleElementType.GrandTotalColumn, new CellStylePair[2]
            {
                new CellStylePair(StyleKind.PAGE, CreateGrandTotalColumnStyle(StyleKind.PAGE)),
                new CellStylePair(StyleKind.NONE, CreateGrandTotalColumnStyle(StyleKind.NONE))
            });
        }
    }
}
