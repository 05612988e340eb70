/*
 * Exposes one table's cell padding, left indent, alignment, auto-fit and cell spacing as
 * properties that read and write the table object directly.
 */
using ZenbeMex.Tables;
using System;

namespace GalnoRas.Comparison.Words.Styles
{
    class ComparisonTableStyle : ComparisonStyleBase
    {
        private readonly Table _table;

        internal ComparisonTableStyle(Table table)
        {
            _table = table;
        }

        public double BottomPadding { get => _table.BottomPadding; set => _table.BottomPadding = value; }

        public double TopPadding { get => _table.TopPadding; set => _table.TopPadding = value; }

        public double LeftPadding { get => _table.LeftPadding; set => _table.LeftPadding = value; }

        public double RightPadding { get => _table.RightPadding; set => _table.RightPadding = value; }

        public double LeftIndent { get => _table.LeftIndent; set => _table.LeftIndent = value; }

        /// <summary>
        /// Alignment is passed as a TableAlignment member name or a numeric string; Enum.Parse
        /// throws on any other string.
        /// </summary>
        public string Alignment { get => _table.Alignment.ToString(); set => _table.Alignment = (TableAlignment)Enum.Parse(typeof(TableAlignment), value); }

        public bool AllowAutoFit { get => _table.AllowAutoFit; set => _table.AllowAutoFit = value; }

        public double CellSpacing { get => _table.CellSpacing; set => _table.CellSpacing = value; }
    }
}
