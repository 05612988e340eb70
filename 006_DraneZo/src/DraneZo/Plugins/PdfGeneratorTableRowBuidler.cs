/*
 * Holds the cells of one table row. Its base constructor shares the table's row list and owner, so
 * AddRow here adds a sibling row to the same table, and AddCell adds a cell builder bound to this
 * row.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public class PdfGeneratorTableRowBuidler : PdfGeneratorTableBuilder
    {
        #region Constructors

        internal PdfGeneratorTableRowBuidler(PdfGeneratorTableBuilder parent) : base(parent)
        {
            Builder = parent;
            _cells = new List<PdfGeneratorTableCellBuilder>();
        }

        /// <summary>
        /// Shares container's table and cell list, so cells added through either builder land in
        /// the same list.
        /// </summary>
        internal PdfGeneratorTableRowBuidler(PdfGeneratorTableRowBuidler container) : base(container.Builder)
        {
            Builder = container.Builder;
            _cells=container._cells;
        }

        #endregion

        #region Private fields

        private readonly List<PdfGeneratorTableCellBuilder> _cells;
        internal readonly PdfGeneratorTableBuilder Builder;

        #endregion

        #region Public methods

        internal IEnumerable<PdfGeneratorTableCellBuilder> GetCells() => _cells;

        public virtual PdfGeneratorTableCellBuilder AddCell()
        {
            PdfGeneratorTableCellBuilder builder = new PdfGeneratorTableCellBuilder(this);
            _cells.Add(builder);
            return builder;
        }

        public override PdfGeneratorTableRowBuidler AddRow() => Builder.AddRow();

        #endregion
    }
}
