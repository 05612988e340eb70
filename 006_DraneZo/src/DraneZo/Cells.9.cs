using DraneZo.Tagged;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;
using System;

namespace DraneZo
{
    /// <summary>
    /// The collection of <see cref="Cell"/> elements, used while building a <see cref="Row"/>.
    /// </summary>
    public sealed class Cells : IEnumerable<Cell>
    {
        #region Fields

        /// <summary>
        /// Cells keep insertion order; the indexer, RemoveRange and Insert all use positions in
        /// this list, so the List&lt;T&gt; index rules apply.
        /// </summary>
        private List<Cell> cells = new List<Cell>();

        #endregion

        #region Public properties

        /// <summary>
        /// Gets number of cell objects in the collection.
        /// </summary>
        public int Count
        {
            get
            {
                return this.cells.Count;
            }
        }

        /// <summary>
        /// Gets the cell at the specified index location.
        /// </summary>
        /// <param name="index">System.Int32. Zero-based index of cell.</param>
        public Cell this[int index]
        {
            get
            {
                // An index outside 0..Count-1 throws ArgumentOutOfRangeException from List<T>;
                // there is no check here.
                return this.cells[index];
            }
            set
            {
                // No null check: a null value is stored as is and replaces the cell at that
                // position.
                this.cells[index] = value;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Adds Cell to the collection.
        /// </summary>
        /// <returns>The created cell.</returns>
        public Cell Add()
        {
            Cell cell = new Cell();
            this.cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Adds Cell with text and specified text state to the collection.
        /// </summary>
        /// <param name="text">The cell'd text.</param> 
        /// <param name="ts">The text state.</param>  
        /// <returns>The created cell, with added text.</returns>
        public Cell Add(string text, TextState ts)
        {
            Cell cell = new Cell();
            TextFragment textFragment = new TextFragment(text);
            // The fragment keeps its own TextState; ts is applied onto it rather than assigned to
            // it.
            textFragment.TextState.ApplyChangesFrom(ts);
            cell.Paragraphs.Add(textFragment);
            this.cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Adds Cell with text to the collection. Cells will use default text state.
        /// </summary>
        /// <param name="text">The cell text.</param>
        /// <returns>The created cell, with added text.</returns>
        public Cell Add(string text)
        {
            // Delegates to the TextFragment overload, so the cell keeps the fragment's default
            // text state, unlike Add(string, TextState).
            Cell cell = this.Add(new TextFragment(text));
            return cell;
        }

        /// <summary>
        /// Adds Cell with TextFragment to the collection.
        /// </summary>
        /// <param name="textFragment"> Represent text object that needs to add into table cell.</param>
        /// <returns>The created cell, with added text.</returns>
        public Cell Add(TextFragment textFragment)
        {
            Cell addedCell = new Cell();
            addedCell.Paragraphs.Add(textFragment);
            this.cells.Add(addedCell);
            return addedCell;
        }

        /// <summary>
        /// Adds  Cell object to the collection.
        /// </summary>
        /// <param name="cell"> The cell object to be added</param>
        public void Add(Cell cell)
        {
            // There is no duplicate check, so the same Cell instance can be added more than once.
            this.cells.Add(cell);
        }

        /// <summary>
        /// Removes a range of cells from collection.
        /// </summary> 
        /// <param name="index">Zero-based index of first cell, from which the removal should begin.</param>
        /// <param name="count">The count of cells to remove.</param> 
        public void RemoveRange(int index, int count)
        {
            // Throws if index or count is negative or if index + count is greater than Count.
            this.cells.RemoveRange(index, count);
        }

        /// <summary>
        /// Removes Cell from the collection.
        /// </summary>
        /// <param name="obj">The removed cell object.</param>
        [System.Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            // A non-Cell argument throws InvalidCastException; a null argument removes the first
            // null entry, if there is one.
            this.cells.Remove((Cell)obj);
        }

        /// <summary>
        ///Removes Cell from the collection.
        /// </summary>
        /// <param name="cell">The removed cell object.</param>
        public void Remove(Cell cell)
        {
            // Only the first occurrence is removed; an absent cell is ignored without error.
            this.cells.Remove(cell);
        }

        /// <summary>
        /// Adds cell object into the collection.
        /// </summary>  
        /// <param name="index">Zero-based position of cell the new element will be inserted before.</param>
        /// <param name="cell">Cell object to be added.</param> 
        public void Insert(int index, Cell cell)
        {
            // index may equal Count, which appends the cell at the end.
            this.cells.Insert(index, cell);
        }

        #endregion

        #region IEnumerator Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.cells.GetEnumerator();
        }
        #endregion
        #region IEnumerator Members

        /// <summary>
        /// Returns an enumerator for the cells of the collection.
        /// </summary>
        /// <returns>The cell enumerator.</returns>
        public IEnumerator<Cell> GetEnumerator()
        {
            // Adding or removing cells while this enumerator is in use makes the List<T>
            // enumerator throw.
            return this.cells.GetEnumerator();
        }

        #endregion
        #region Internal methods
        /// <summary>
        /// Holds nothing that needs releasing, so this does nothing.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
