using System.Collections.Generic;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a builder that is used for building a table cell with <see cref="TableRowBuilder"/>.
    /// </summary>
    public class TableCellBuilder : TableRowBuilder
    {
        private readonly TableRowBuilder row;

        private readonly List<BaseParagraph> paragraphs;

        /// <summary>
        /// Passing the table builder down makes AddRow on a cell add a row to the table, and the
        /// cell shares the table's rows list.
        /// </summary>
        internal TableCellBuilder(TableRowBuilder row)
            : base(row.builder)
        {
            this.row = row;
            this.paragraphs = new List<BaseParagraph>();
        }

        internal IEnumerable<BaseParagraph> GetParagraphs() => this.paragraphs;

        /// <summary>
        /// Adds paragraphs to the cell.
        /// </summary>
        /// <param name="paragraph">Paragraphs to add.</param>
        /// <returns>Added paragraphs.</returns>
        public TableCellBuilder AddParagraph(params BaseParagraph[] paragraph)
        {
            // Paragraphs are kept by reference in call order. A null array makes AddRange throw.
            this.paragraphs.AddRange(paragraph);
            return this;
        }

        /// <summary>
        /// Adds a new cell into the current row and returns it to the caller.
        /// </summary>
        /// <returns>The [<see cref="TableCellBuilder"/>] that represents the new cell.</returns>
        public override TableCellBuilder AddCell()
        {
            // Forwarded to the owning row, so chained calls add sibling cells rather than cells
            // inside this cell.
            return this.row.AddCell();
        }
    }
}
