using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Cells provides a collection for cells.
    /// </summary>
    public sealed class Cells : IEnumerable<Cell>, IEnumerable
    {
        #region Attributes

        /// <summary>
        /// Holds the cells in row order. Add appends, Insert shifts, and indexing, Count and
        /// enumeration all read this list directly.
        /// </summary>
        List<Cell> cells = new List<Cell>();

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new <see cref="Cells">Cells</see> object.
        /// </summary>
        public Cells()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new empty <see cref="Cell">Cell</see> to the end of this collection.
        /// </summary>
        /// <returns>Returns Cell.</returns>
        public Cell Add()
        {
            // The new empty cell goes at the end. With 3 cells it gets index 3, and Count becomes
            // 4.
            Cell cell = new Cell();
            cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Adds a new <see cref="Cell">Cell</see> holding the text, formatted with the given
        /// <see cref="TextState">TextState</see>.
        /// </summary>
        /// <param name="text">The source text string.</param>
        /// <param name="ts">TextState for the text.</param>
        /// <returns>Returns Cell.</returns>
        public Cell Add(string text, TextState ts)
        {
            Cell cell = new Cell();
            TextFragment txt = new TextFragment(text);
            // ts is applied onto the fragment's own text state before the fragment is placed in
            // the cell.
            txt.TextState.ApplyChangesFrom(ts);
            cell.Paragraphs.Add(txt);
            cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Add text to this cell.
        /// </summary>
        /// <param name="text">The string of text.</param>
        /// <returns>Returns Cell.</returns>
        public Cell Add(string text)
        {
            // Goes through the TextFragment overload, so the cell's text keeps the fragment's
            // default text state.
            return Add(new TextFragment(text));
        }

        /// <summary>
        /// Add new cell to the cells
        /// </summary>
        /// <param name="textFragment">Text fragment contains text and text state</param>
        /// <returns>Returns instance of Cell</returns>
        public Cell Add(TextFragment textFragment)
        {
            Cell cell = new Cell();
            cell.Paragraphs.Add(textFragment);
            cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Adds a cell to the end of this <see cref="Cells">Cells</see> collection.
        /// </summary>
        /// <param name="cell">Cell to be added to the end of the
        /// <see cref="Cells">Cells</see> collection.</param>
        public void Add(Cell cell)
        {
            // The list takes whatever is passed, including null or a cell already present.
            cells.Add(cell);
        }

        /// <summary>
        /// Removes a range of cells from the <see cref="Cells">Cells</see>.
        /// </summary>
        /// <param name="index">The index to remove from.</param>
        /// <param name="count">The number of cells to remove.</param>
        public void RemoveRange(int index, int count)
        {
            // A negative index or count throws ArgumentOutOfRangeException, and index + count past
            // Count throws ArgumentException. For example, with 5 cells, RemoveRange(1, 2) leaves
            // the old cells 0, 3 and 4 at indexes 0, 1 and 2.
            cells.RemoveRange(index, count);
        }

        /// <summary>
        /// Removes the specified <see cref="Cell">Cell</see> from this
        /// <see cref="Cells">Cells</see> collection.
        /// </summary>
        [Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            // A non-Cell argument throws InvalidCastException. The result of Remove is dropped, so
            // callers cannot tell whether anything was removed.
            bool attr = cells.Remove((Cell)obj);
        }

        /// <summary>
        /// Removes the specified <see cref="Cell">Cell</see> from this
        /// <see cref="Cells">Cells</see> collection.
        /// </summary>
        /// <param name="cell">The Cell to remove from the <see cref="Cells">Cells</see> collection.</param>
        public void Remove(Cell cell)
        {
            // Only the first occurrence goes when the same cell was added twice. An absent cell
            // leaves the list unchanged.
            bool attr = cells.Remove(cell);
        }

        /// <summary>
        /// Inserts a <see cref="Cell">Cell</see> into
        /// this <see cref="Cells">Cells</see> collection at the specified index.
        /// </summary>
        /// <param name="index">The index to insert.</param>
        /// <param name="cell">The Cell to be inserted in
        /// <see cref="Cells">Cells</see> collection.</param>
        public void Insert(int index, Cell cell)
        {
            // index may equal Count, which appends. Anything outside 0..Count throws
            // ArgumentOutOfRangeException, and later cells move up one place.
            cells.Insert(index, cell);
        }

        #region IEnumerable Members

        /// <summary>
        /// Return a dynamic enumerator for reading the cells.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Both enumerators come from the list, so changing the collection while enumerating
            // throws InvalidOperationException.
            return (IEnumerator)cells.GetEnumerator();
        }

        /// <summary>
        /// Return a dynamic enumerator for reading the cells.
        /// </summary>
        public IEnumerator<Cell> GetEnumerator()
        {
            return cells.GetEnumerator();
        }

        /// <summary>
        /// Releases the collection. The contained cells are not disposed.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Returns the number of elements contained in
        /// the <see cref="Cells">Cells</see> collection.
        /// </summary>
        public int Count
        {
            get { return cells.Count; }
        }

        /// <summary>
        /// Gets or sets the element of this <see cref="Cells">Cells</see> collection
        /// at the specified index.
        /// </summary>
        /// <param name="index">The index of the element to retrieve.</param>
        /// <returns>Returns Cell.</returns>
        public Cell this[int index]
        {
            get { return cells[index]; }
            // Replaces in place. index must be 0..Count-1, or ArgumentOutOfRangeException is
            // thrown.
            set { cells[index] = value; }
        }

        #endregion
    }
}
