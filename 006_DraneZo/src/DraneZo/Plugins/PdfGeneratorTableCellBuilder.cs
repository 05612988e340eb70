/*
 * Holds the paragraphs of one cell. Its base is built on the row's table, so an inherited AddRow
 * adds a row to that table, while AddCell goes back to the owning row and adds a sibling cell.
 */
using System.Collections.Generic;

namespace DraneZo.Plugins
{
    public class PdfGeneratorTableCellBuilder : PdfGeneratorTableRowBuidler
    {
        #region Constructors
        
        internal PdfGeneratorTableCellBuilder(PdfGeneratorTableRowBuidler parent) : base(parent.Builder)
        {
            _rowBuilder = parent;
            _paragraphs = new List<BaseParagraph>();
        }

        #endregion

        #region Private fields

        private readonly PdfGeneratorTableRowBuidler _rowBuilder;
        private readonly List<BaseParagraph> _paragraphs;

        #endregion

        #region Public methods
        
        internal IEnumerable<BaseParagraph> GetParagraphs() => _paragraphs;

        public PdfGeneratorTableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            // Appends in argument order to this cell.
            _paragraphs.AddRange(paragraph);
            return this;
        }

        public override PdfGeneratorTableCellBuilder AddCell() => _rowBuilder.AddCell();

        #endregion
    }
}
