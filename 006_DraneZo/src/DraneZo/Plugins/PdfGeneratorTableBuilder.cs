/*
 * Collects the rows of one table made by PdfGeneratorTableOptions.AddTable and lets a fluent chain
 * move between levels: AddRow adds a row builder to this table, AddTable and SetPage forward to
 * the owning options, and the implicit conversion yields those options to end a chain.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public class PdfGeneratorTableBuilder
    {
        #region Constructors

        internal PdfGeneratorTableBuilder(PdfGeneratorTableOptions parent)
        {
            _container = parent;
            _rows = new List<PdfGeneratorTableRowBuidler>();
        }

        /// <summary>
        /// Row and cell builders use this to share the table's row list and owner; _page is not
        /// copied, so it stays null on them.
        /// </summary>
        internal PdfGeneratorTableBuilder(PdfGeneratorTableBuilder container)
        {
            _container = container._container;
            _rows = container._rows;
        }

        #endregion

        #region Private fields

        private readonly List<PdfGeneratorTableRowBuidler> _rows;
        internal readonly PdfGeneratorTableOptions _container;
        private int? _page;

        #endregion
        
        #region Public methods

        internal IEnumerable<PdfGeneratorTableRowBuidler> GetRows() => _rows;

        internal int? GetPageNumber() => _page;

        internal void SetPageNumber(int? page) => _page = page;

        public virtual PdfGeneratorTableRowBuidler AddRow()
        {
            PdfGeneratorTableRowBuidler builder = new PdfGeneratorTableRowBuidler(this);
            _rows.Add(builder);
            return builder;
        }

        public PdfGeneratorTableBuilder AddTable() => _container.AddTable();

        public PdfGeneratorTableBuilder SetPage(int page)
        {
            // Sets the page on the options, which affects only tables added afterwards; this table
            // keeps its own number.
            _container.SetPage(page);
            return this;
        }

        #endregion

        #region Implicit operator

        public static implicit operator PdfGeneratorTableOptions(PdfGeneratorTableBuilder builder) => builder._container;

        #endregion
    }
}
