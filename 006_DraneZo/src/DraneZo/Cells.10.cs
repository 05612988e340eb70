using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents the collection of cells in row.
    /// </summary>
    public sealed class Cells : IEnumerable<Cell>
    {
        #region Fields
        /// <summary>
        /// Private collection of cells.
        /// </summary>
        private List<Cell> pages = new List<Cell>(); 
        #endregion

        #region Constructors

        /// <summary>
        /// Create instance of collection.
        /// </summary>
        public Cells()
        {
        }

        /// <summary>
        /// Add new empty cell to collection.
        /// </summary>
        public Cell Add()
        {
            // The cell is appended at the end, and the same instance is returned so the caller can
            // fill it after it is already in the row.
            var cell = new Cell();
            this.pages.Add(cell);
            return cell; 
        }

        /// <summary>
        /// Add new cell with initial text data to collection.
        /// </summary>
        /// <param name="text">Cell's text.</param>
        /// <param name="ts">Text state.</param>
        public Cell Add(string text, TextState ts)
        {
            var cell = new Cell();
            var fragment = new TextFragment(text);

            // Settings from ts are applied to the fragment's own TextState. The fragment is not
            // given ts itself.
            fragment.TextState.ApplyChangesFrom(ts);
            cell.Paragraphs.Add(fragment);

            // The cell is appended only after its paragraph is in place. If building the fragment
            // throws, the row is left unchanged.
            this.pages.Add(cell);

            return cell;
        }

        /// <summary>
        /// Add new cell with initial text data to collection.
        /// </summary>
        /// <param name="text">Cell's text.</param>
        public Cell Add(string text)
        {
            // Delegates to the TextFragment overload, so the text keeps the fragment's default
            // text state.
            return this.Add(new TextFragment(text));
        }

        /// <summary>
        /// Add new cell with initial TextFragment to collection.
        /// </summary>
        /// <param name="textFragment">First TextFragment of cell.</param>
        public Cell Add(TextFragment textFragment)
        {
            var cell = new Cell();
            cell.Paragraphs.Add(textFragment);
            this.pages.Add(cell);

            return cell;
        }

        /// <summary>
        /// Add new cell to collection.
        /// </summary>
        /// <param name="cell">Cell.</param>
        public void Add(Cell cell)
        {
            // The cell is stored as given. Duplicates and null are not rejected.
            this.pages.Add(cell);
        } 

        /// <summary>
        /// Removes a range of elements from this list.
        /// </summary>
        /// <param name="index">Index at which to start removal.</param>
        /// <param name="count">The number of elements to remove.</param>
        public void RemoveRange(int index, int count)
        {
            // Throws ArgumentOutOfRangeException for a negative index or count, and
            // ArgumentException when the range runs past the end.
            this.pages.RemoveRange(index, count);
        } 

        /// <summary>
        /// Remove cell from collection.
        /// </summary>
        /// <param name="obj">Cell.</param>
        [Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            // A non-Cell argument throws InvalidCastException. Null passes the cast and removes
            // nothing.
            this.pages.Remove((Cell)obj);
        }

        /// <summary>
        /// Remove cell from collection.
        /// </summary>
        /// <param name="cell">Cell.</param>
        public void Remove(Cell cell)
        {
            // Only the first occurrence is removed. A cell that is not present is ignored.
            this.pages.Remove(cell);
        }

        /// <summary>
        /// Inserts an element into this list at a specified index.
        /// </summary>
        /// <param name="index">index to insert.</param>
        /// <param name="cell">cell to add.</param>
        public void Insert(int index, Cell cell)
        {
            // index may equal Count, which appends. A larger index throws
            // ArgumentOutOfRangeException.
            this.pages.Insert(index, cell);
        }


        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator to use to iterate over the cells collection.
        /// </summary>
        /// <returns>IEnumerator.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Shares the list's enumerator, so adding or removing cells while enumerating throws
            // InvalidOperationException.
            return (IEnumerator)this.pages.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator to use to iterate over the cells collection.
        /// </summary>
        /// <returns>IEnumerator.</returns>
        public IEnumerator<Cell> GetEnumerator()
        {
            return this.pages.GetEnumerator();
        }

        /// <summary>
        /// Dispose the cells collection.
        /// </summary>
        public void Dispose()
        {

        } 

        #endregion

        #region Properties

        /// <summary>
        /// Gets number of cells in the cells collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.pages.Count;
            }
        }

        /// <summary>
        /// Gets cell by spicified index.
        /// </summary>
        /// <param name="index">Index of cell to get.</param>
        /// <returns>Cell.</returns>
        public Cell this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
                return this.pages[index];
            }

            set
            {
                // Replaces the cell in that slot. Count does not change.
                this.pages[index] = value;
            }
        }

        #endregion
    }
}
