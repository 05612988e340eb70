/*
 * Tracks one table's current row and column and its largest row and column, inside a tree of
 * nested tables reached through NodeData. Row maxima move upward: raising MaxRow also raises the
 * parent table's MaxRow, and this repeats up the chain. Reading RowCount pulls child tables' row
 * counts downward into this one.
 */
namespace Aspose.Cells.HTML
{
    class NestedTableNode
    {


        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
        internal HtmlNodeData NodeData;
       
        internal int StartRow = 0;
        internal int StartCol = 0;
        
        private int _maxRow = 0;
        private int _maxCol = 0;
        private int _rowCount = 0;
        private int _colCount = 0;
        internal int RowCount
        {
            get
            {
                
                // This getter changes state: _rowCount is raised to the largest child row count
                // and keeps that value for later reads and for the setter's change test.
                if (this.NodeData._ChildTables != null)
                {
                    foreach (NestedTableNode c in this.NodeData._ChildTables)
                    {
                        if (c._rowCount > this._rowCount)
                            this._rowCount = c._rowCount;
                    }
                    
                }
              
                return this._rowCount;
            }
           set {
               // Setting the same value again does nothing, so the column position is reset only
               // when the row actually changes.
               if (this._rowCount != value)
               {
                   this._rowCount = value;
                   if (value > _maxRow)
                       this.MaxRow = this._rowCount;
                   // A new row starts at column zero; the field is written directly, so _maxCol
                   // keeps the widest row seen so far.
                   this._colCount = 0;
               }
           }
        }
        /// <summary>
        /// Only raises MaxRow, never lowers it, so it is safe to call with any row.
        /// </summary>
        internal void InernalSetMaxRow(int row)
        {
            if (row > _maxRow)
                this.MaxRow = row;
        }
        internal int MaxCol { get { return this._maxCol; } }
        internal int MaxRow
        {
            get { return this._maxRow; }
            // Assigns without a comparison, so this can lower this table's maximum, but a parent
            // is updated only when the new value exceeds the parent's; for example, a child set to
            // 7 under a parent at 5 sets the parent to 7, and that in turn checks the grandparent.
            set
            {
                this._maxRow = value;
                if (this.NodeData._ParentTable != null)
                {
                    if (this._maxRow > this.NodeData._ParentTable._maxRow)
                    {
                        this.NodeData._ParentTable.MaxRow = this._maxRow;
                    }
                }
            }
        }
        internal int ColCount
        {
            get
            {
                return this._colCount;
            }
            // Keeps _maxCol as the high-water mark of ColCount across all rows.
            set
            {
                this._colCount = value;
                if (this._colCount > this._maxCol)
                    this._maxCol = this._colCount;
            }
        }

        internal int State = 0;
                
        public NestedTableNode(HtmlNodeData nodeData)
        {
            this.NodeData = nodeData;
        }
    }
}
