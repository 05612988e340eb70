using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Cells are kept in the order they were added or inserted, and the enumerator and indexer
    /// follow that order. Index checks are done by List&lt;T&gt;.
    /// </summary>
    public sealed class Cells : IEnumerable<Cell>, IEnumerable
    {
        /// <summary>
        /// List to store the collect of cells
        /// </summary>
        private List<Cell> cells = new List<Cell>();
        /// <summary>
        ///  Create a cell collection
        /// </summary>
        public Cells()
        {
        }
        /// <summary>
        /// Add() method is used to add a new empty cell
        /// </summary>
        /// <returns> Cell </returns>
        public Cell Add()
        {
            Cell oCell = new Cell();
            this.cells.Add(oCell);
            return oCell;
        }

        /// <summary>
        /// Add() method is used to add a cell holding a textFragment with the given text state
        /// </summary>
        /// <returns> Cell </returns>
        public Cell Add(string text, TextState ts)
        {
            var cell = new Cell();
            var txtFrag = new TextFragment(text);
            // The text state is applied to the new fragment before the cell is added, so the cell
            // is already styled when it joins the collection.
            txtFrag.TextState.ApplyChangesFrom(ts);
            cell.Paragraphs.Add(txtFrag);
            this.cells.Add(cell);
            return cell;
        }
        /// <summary>
        /// Add() method is used to add a cell holding a textFragment with the given text
        /// </summary>
        /// <returns> Cell </returns>
        public Cell Add(string text)
        {
            // Delegates so that both text overloads build the cell the same way.
            return Add(new TextFragment(text));
        }

        /// <summary>
        /// Add a text fragment to the cells
        /// </summary>
        /// <param name="textFragment">TextFragment</param>
        /// <returns></returns>
        public Cell Add(TextFragment textFragment)
        {
            Cell cell = new Cell();
            cell.Paragraphs.Add(textFragment);
            cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Adding table cell in table
        /// </summary>
        ///<param name="cell"></param>
        public void Add(Cell cell)
        {
            // The given instance is stored as is. Null and a second copy of the same cell are both
            // accepted.
            this.cells.Add(cell);
        }

        /// <summary>
        /// Remove Range of cells
        /// </summary>
        /// <param name="index">Start of cells</param>
        /// <param name="count">Number of cells</param>
        public void RemoveRange(int index, int count)
        {
            // Throws ArgumentOutOfRangeException for a negative index or count, and
            // ArgumentException if the range runs past Count.
            this.cells.RemoveRange(index, count);
        }

        [Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            // A non-Cell argument throws InvalidCastException. Null passes the cast and nothing is
            // removed.
            this.cells.Remove((Cell)obj);
        }

        /// <summary>
        /// Remove the cell
        /// </summary>
        /// <param name="cell">The cell to be removed</param>
        public void Remove(Cell cell)
        {
            // Only the first occurrence is removed. A cell not in the collection is ignored.
            this.cells.Remove(cell);
        }

        /// <summary>
        /// An index equal to Count appends. Anything outside 0..Count throws.
        /// </summary>
        public void Insert(int index, Cell cell)
        {
            cells.Insert(index, cell);
        }

        #region IEnumerable Members

        /// <summary>
        /// Returns the enumerator to iterator through the collection.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.cells.GetEnumerator();
        }

        #endregion
        /// <summary>
        /// Both enumerators walk the same list, so changing the collection during enumeration
        /// throws InvalidOperationException.
        /// </summary>
        public IEnumerator<Cell> GetEnumerator()
        {
            return this.cells.GetEnumerator();
        }
        /// <summary>
        /// Default dispose function for cell
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Gets the Cell count in the Cells collection
        /// </summary>
        /// <returns>Int Defining the cells count</returns>
        public int Count { get { return this.cells.Count; } }

        /// <summary>
        /// Indexer to access cell in a collection
        /// </summary>
        public Cell this[int index]
        {
            get { return this.cells[index]; }
            set
            {
                // Replaces the cell in place. The index must lie in 0..Count-1.
                this.cells[index] = value;
            }
        }
    }
}
