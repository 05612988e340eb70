/*
 * Holds the cells of one table row. AddRow is forwarded to the parent table, so calling it from a
 * row starts a sibling row instead of a nested one.
 */
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo.LowCode
{
    public class TableRowBuilder : TableBuilder
    {
        private readonly List<TableCellBuilder> _cells;
        internal readonly TableBuilder parent;
        
        /// <summary>
        /// The base copy constructor shares the table's row list, so row and table builders see the
        /// same rows.
        /// </summary>
        internal TableRowBuilder(TableBuilder tableBuilder) : base(tableBuilder)
        {
            parent = tableBuilder;
            _cells = new List<TableCellBuilder>();
        }
        
        internal TableRowBuilder(TableRowBuilder tableBuilder) : base(tableBuilder.parent)
        {
            parent = tableBuilder.parent;
            _cells = tableBuilder._cells;
        }
        
        internal IEnumerable<TableCellBuilder> GetCells() => _cells;
        
        public virtual TableCellBuilder AddCell()
        {
            // The cell keeps a reference to this row, so a later AddCell on the cell also lands in
            // this row's list.
            var cell = new TableCellBuilder(this);
            _cells.Add(cell);
            return cell;
        }
        
        public override TableRowBuilder AddRow() => parent.AddRow();
    }
}
