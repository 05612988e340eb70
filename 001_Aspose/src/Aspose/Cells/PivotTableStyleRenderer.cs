/*
 * Gives a pivot table a style set in which every element uses borders in one grey color. The
 * constructor prepares three shared Style objects, and the overrides either return one of them or
 * register element styles through SetElementStyle. Some choices depend on HasColumnFields,
 * HasRowFieldSubtotals or the number of column fields. Shared instances mean that a change to one
 * returned style shows in every element that uses it.
 */
using Aspose.Cells.Tables;
using Aspose.Cells.Pivot;
using System.Drawing;

namespace Aspose.Cells
{
    ///<exclude/>
    internal sealed class PivotTableStyleRenderer : PivotTableStyleBuilder
    {
        Color borderColor;

        Style borderedStyle;
        Style subtotalStyle;
        Style subheadingStyle;

        /// <summary>
        /// Initializes a new instance of the <see cref="PivotTableStyleRenderer"/> class.
        /// </summary>
        /// <param name="worksheets">The worksheets.</param>
        /// <param name="pivotTable">The pivot table.</param>
        internal PivotTableStyleRenderer(WorksheetCollection worksheets, Pivot.PivotTable pivotTable)
            : base(worksheets, pivotTable)
        {
            // The table style is created before any element style is built or registered.
            CreateTableStyle(StringTable.xjd(-301172945));
            // Grey with red, green and blue each at 0xAB (171); every border below uses this value
            // as an RGB color.
            borderColor = Color.FromArgb(0xAB, 0xAB, 0xAB);

            borderedStyle = PivotFormatHelper.CreateColoredBorderStyle(worksheets, StringTable.xjd(-301361009), borderColor);
            subtotalStyle = new Style(worksheets);
            // Each chyq call passes one index together with borderColor as an RGB value; the
            // subtotal style uses indexes 5 and 0, and the subheading style uses 5 and 4.
            subtotalStyle.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
            subtotalStyle.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);

            subheadingStyle = new Style(worksheets);
            subheadingStyle.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
            subheadingStyle.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);

            // Read once here; ApplyFirstColumnStyle uses it to choose its second style pair.
            HasColumnFields = pivotTable.cgrp();
        }

        /// <summary>
        /// Builds a new Style on each get, with indexes 5, 0, 3, 4 and 7, so callers never share an
        /// instance.
        /// </summary>
        private Style OutlinedStyle
        {
            get
            {
                Style style = new Style(Worksheets);

                style.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
                style.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
                style.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
                style.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
                style.chyq(7, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
                return style;
            }
        }

        /// <summary>
        /// Page field labels and values each get their own new outlined style.
        /// </summary>
        public override Style PageFieldLabelsStyle()
        {
            return OutlinedStyle;
        }
        public override Style PageFieldValuesStyle()
        {
            return OutlinedStyle;
        }

        /// <summary>
        /// The whole table and the header row return the same borderedStyle instance.
        /// </summary>
        public override Style WholeTableStyle()
        {
            return borderedStyle;
        }
        public override Style HeaderRowStyle()
        {
            return borderedStyle;
        }

        /// <summary>
        /// Normal first-column cells use borderedStyle. The second pair is a custom style with
        /// indexes 5, 0, 3, 4 and 8 when there are column fields, and otherwise the subtotal style.
        /// </summary>
        public override void ApplyFirstColumnStyle()
        {
            Style columnStyle = new Style(Worksheets);

            columnStyle.chyq(5, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
            columnStyle.chyq(0, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
            columnStyle.chyq(3, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
            columnStyle.chyq(4, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);
            columnStyle.chyq(8, StringTable.xjd(-301361009), ColorType.RGB, borderColor.ToArgb(), 0);

            SetElementStyle(TableStyleElementType.FirstColumn, new CellStylePair[]
            {
                new CellStylePair(StyleKind.Normal, borderedStyle),
                HasColumnFields ? new CellStylePair(StyleKind.Custom, columnStyle) : new CellStylePair(StyleKind.Subtotal, subtotalStyle)
            });
        }

        public override Style FirstRowSubheadingStyle()
        {
            // Without row field subtotals no subheading style applies and null is returned; all
            // three levels share subheadingStyle.
            if (!HasRowFieldSubtotals) return null;
            return subheadingStyle;
        }

        public override Style SecondRowSubheadingStyle()
        {
            if (!HasRowFieldSubtotals) return null;
            return subheadingStyle;
        }

        public override Style ThirdRowSubheadingStyle()
        {
            if (!HasRowFieldSubtotals) return null;
            return subheadingStyle;
        }
        /// <summary>
        /// The three subtotal row levels and the grand total row share one subtotalStyle instance.
        /// </summary>
        public override Style FirstSubtotalRowStyle()
        {
            return subtotalStyle;
        }
        public override Style SecondSubtotalRowStyle()
        {
            return subtotalStyle;
        }
        public override Style ThirdSubtotalRowStyle()
        {
            return subtotalStyle;
        }
        public override Style GrandTotalRowStyle()
        {
            return subtotalStyle;
        }

        public override void ApplyLastRowSubheadingStyle()
        {
            // Registered only when row field subtotals exist; otherwise the element is left unset.
            if (HasRowFieldSubtotals)
            {
                SetElementStyle(TableStyleElementType.LastRowSubheading, new CellStylePair[] { new CellStylePair(StyleKind.Header, borderedStyle) });
            }
        }

        public override void ApplyFirstColumnSubheadingStyle()
        {
            // Registered only with two or more column fields; item and header cells then both get
            // borderedStyle.
            if (PivotTable.ColumnFields.Count >= 2)
            {
                SetElementStyle(TableStyleElementType.FirstColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.Item, borderedStyle), new CellStylePair(StyleKind.Header, borderedStyle) });
            }
        }

        /// <summary>
        /// The second, third and last column subheadings are always registered; only the last uses
        /// the Normal kind instead of Header.
        /// </summary>
        public override void ApplySecondColumnSubheadingStyle()
        {
            SetElementStyle(TableStyleElementType.SecondColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.Header, borderedStyle) });
        }

        public override void ApplyThirdColumnSubheadingStyle()
        {
            SetElementStyle(TableStyleElementType.ThirdColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.Header, borderedStyle) });
        }

        public override void ApplyLastColumnSubheadingStyle()
        {
            SetElementStyle(TableStyleElementType.LastColumnSubheading, new CellStylePair[] { new CellStylePair(StyleKind.Normal, borderedStyle) });
        }

        /// <summary>
        /// All subtotal columns and the grand total column reuse borderedStyle.
        /// </summary>
        public override Style SecondSubtotalColumnStyle()
        {
            return borderedStyle;
        }

        public override Style FirstSubtotalColumnStyle()
        {
            return borderedStyle;
        }

        public override Style ThirdSubtotalColumnStyle()
        {
            return borderedStyle;
        }

        public override Style GrandTotalColumnStyle()
        {
            return borderedStyle;
        }
    }
}
