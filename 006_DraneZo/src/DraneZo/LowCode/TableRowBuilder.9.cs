using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> _tableCells;
        internal readonly TableBuilder parentBuilder;

        internal TableRowBuilder(TableBuilder tableBuilder) : base(tableBuilder)
        {
            parentBuilder = tableBuilder;
            _tableCells = new List<TableCellBuilder>();
        }

        /// <summary>
        /// The copy shares the source row's cell list, so cells added through either builder end up
        /// in the same row.
        /// </summary>
        internal TableRowBuilder(TableRowBuilder tableRow) : base(tableRow.parentBuilder)
        {
            parentBuilder = tableRow.parentBuilder;
            _tableCells = tableRow._tableCells;
        }

        internal IEnumerable<TableCellBuilder> GetCells()
        {
            return _tableCells;
        }

        /// <summary>
        /// Method to ADD a new cell to a current row of a table
        /// </summary>
        public virtual TableCellBuilder AddCell()
        {
            var cell = new TableCellBuilder(this);
            _tableCells.Add(cell);
            return cell;
        }
        
        /// <summary>
        /// Method to ADD a new row to a table currently being edited
        /// </summary>
        public override TableRowBuilder AddRow()
        {
            // The new row is added to the parent table, not nested under this row, so calls can
            // chain row after row.
            return parentBuilder.AddRow();
        }
    }
}
