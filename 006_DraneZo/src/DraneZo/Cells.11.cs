using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents a collection of cells. 
    /// </summary>
    public sealed class Cells : IEnumerable<Cell>
    {
        /// <summary>
        /// List of cell items
        /// </summary>
        private List<Cell> m_cells = new List<Cell>();

        /// <summary>
        /// Constructor for cells class. 
        /// </summary>
        public Cells()
        {
        }

        /// <summary>
        /// Method adding cell object to the cells collection. 
        /// </summary>
        public Cell Add()
        {
            // Creates an empty cell, appends it at the end and returns it so the caller can fill
            // it in.
            Cell cell = new Cell();
            m_cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Method adding cell object to the cells collection. 
        /// </summary>
        /// <param name="text">String value for the text fragment.</param>
        /// <param name="ts">State object for the text fragment.</param>
        public Cell Add(string text, TextState ts)
        {
            Cell cell = new Cell();
            TextFragment textFragment = new TextFragment(text);
            // Settings from ts are applied onto the fragment's existing TextState, not assigned in
            // its place.
            textFragment.TextState.ApplyChangesFrom(ts);
            cell.Paragraphs.Add(textFragment);
            m_cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Method adding cell object to the cells collection. 
        /// </summary>
        /// <param name="text">String value for the text fragment.</param>
        public Cell Add(string text)
        {
            // Goes through the TextFragment overload, so plain text also becomes one fragment in a
            // new cell.
            return Add(new TextFragment(text));
        }

        /// <summary>
        /// Method adding cell object to the cells collection. 
        /// </summary>
        /// <param name="textFragment">TextFragment value to be added in the cell.</param>
        public Cell Add(TextFragment textFragment)
        {
            Cell cell = new Cell();
            cell.Paragraphs.Add(textFragment);
            m_cells.Add(cell);
            return cell;
        }
        
        /// <summary>
        /// Method adding cell object to the cells collection. 
        /// </summary>
        public void Add(Cell cell)
        {
            // The cell is appended as given. Adding the same instance twice lists it twice.
            m_cells.Add(cell);
        }

        /// <summary>
        /// Method to remove range of cell in the cells collection. 
        /// </summary>
        public void RemoveRange(int index, int count)
        {
            // List.RemoveRange throws ArgumentOutOfRangeException for a negative index or count,
            // and ArgumentException when index + count exceeds Count.
            m_cells.RemoveRange(index, count);
        }

        /// <summary>
        /// Method to remove cell object from the cells collection. 
        /// </summary>
        [Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            // Throws InvalidCastException when obj is not a Cell.
            m_cells.Remove((Cell)obj);
        }

        /// <summary>
        /// Method to remove cell object from the cells collection. 
        /// </summary>
        public void Remove(Cell cell)
        {
            // Removes only the first occurrence. A cell not in the list is ignored.
            m_cells.Remove(cell);
        }

        /// <summary>
        /// Method to insert cell object in the cells collection at specified insertion point.
        /// </summary>
        public void Insert(int index, Cell cell)
        {
            // index may equal Count to append. A larger or negative index throws
            // ArgumentOutOfRangeException.
            m_cells.Insert(index, cell);
        }

        /// <summary>
        /// Returns the default enumerator object for the cells collection.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return (IEnumerator)m_cells.GetEnumerator();
        }

        /// <summary>
        /// Returns the generic enumerator object for the cells collection.
        /// </summary>
        public IEnumerator<Cell> GetEnumerator()
        {
            // Adding or removing cells while enumerating makes the next MoveNext throw
            // InvalidOperationException.
            return (IEnumerator<Cell>)m_cells.GetEnumerator();
        }

        /// <summary>
        /// This method does nothing.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Returns the cells count object for the cells collections.
        /// </summary>
        public int Count
        {
            get
            {
                return m_cells.Count;
            }
        }

        /// <summary>
        /// Indexer property for getting the cell object from the cells collection.
        /// </summary>
        public Cell this[int index]
        {
            // Valid only for 0..Count-1. The setter replaces an existing cell and cannot append.
            get { return m_cells[index]; }
            set { m_cells[index] = value; }
        }
    }
}
