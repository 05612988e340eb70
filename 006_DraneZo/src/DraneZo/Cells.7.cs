using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo
{
    /// <summary>
    /// Represents a collection of Pdf Cells.
    /// </summary>
    public sealed class Cells : IEnumerable<Cell>
    {
        /// <summary>
        /// List order is the cell order; null and duplicate cells are accepted, since nothing here
        /// filters them.
        /// </summary>
        private List<Cell> cells = new List<Cell>();
        /// <summary>
        /// Adds a Cell to the Cells collection
        /// </summary>
        public Cell Add()
        {
            Cell newCell = new Cell();
            this.cells.Add(newCell);
            return newCell;
        }

        /// <summary>
        /// Each call builds a new cell holding one new fragment whose text state takes its settings
        /// from ts.
        /// </summary>
        public Cell Add(string text, TextState ts)
        {
            Cell newCell = new Cell();
            TextFragment tf = new TextFragment(text);
            tf.TextState.ApplyChangesFrom(ts);
            newCell.Paragraphs.Add(tf);
            this.cells.Add(newCell);
            return newCell;
        }

        public Cell Add(string text) =>
            Add(new TextFragment(text));
        
        public Cell Add(TextFragment textFragment)
        {
            Cell newCell = new Cell();    
            newCell.Paragraphs.Add(textFragment);
            this.cells.Add(newCell);
            return newCell;
        }
        
        /// <summary>
        /// Adds a Cell to the Cells collection
        /// </summary>
        public void Add(Cell cell)
        {
            // The cell is stored as given, so adding the same instance twice places it at two
            // positions.
            this.cells.Add(cell);
        }

        /// <summary>
        /// Removes range of elements from collection.
        /// </summary>
        /// <param name="index">Start index, inclusive.</param>
        /// <param name="count">Number of elements to be removed.</param>
        public void RemoveRange(int index, int count)
        {
            // List rules apply: a negative index or count, or a range past Count, throws and
            // removes nothing.
            this.cells.RemoveRange(index, count);
        }

        /// <summary>
        /// Removes a Cell from the Cells collection
        /// </summary>
        /// <param name="obj">Cell object which is to be removed</param>
        [System.Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            // The cast throws InvalidCastException for a non-Cell argument; null passes the cast.
            this.cells.Remove((Cell)obj);
        }

        /// <summary>
        /// Removes a Cell from the Cells collection
        /// </summary>
        /// <param name="cell">Cell object which is to be removed</param>
        public void Remove(Cell cell)
        {
            // Only the first occurrence is removed; a cell not in the collection is ignored.
            this.cells.Remove(cell);
        }

        /// <summary>
        /// Inserts a Cell in the Cells collection at the specified index
        /// </summary>
        /// <param name="index">The zero-based index at which Cell should be inserted.</param>
        public void Insert(int index, Cell cell)
        {
            // Index may equal Count, which appends; any index outside 0..Count throws.
            this.cells.Insert(index, cell);
        }

        System.Collections.IEnumerator 
                IEnumerable.GetEnumerator() => (IEnumerator)cells.GetEnumerator();
         
        /// <summary>
        /// Changing the collection while enumerating makes the enumerator throw on its next step.
        /// </summary>
        public IEnumerator<Cell> GetEnumerator() => cells.GetEnumerator(); 

        /// <summary>
        /// Gets the total number of Cells contained in the Cells collection
        /// </summary>
        public int Count => this.cells.Count;
        
        public void Dispose()
        {          
        }

        /// <summary>
        /// Gets or sets the Cells specified by the index parameter
        /// </summary>
        public Cell this[int index]
        {
            // Throws ArgumentOutOfRangeException outside 0..Count-1, so the setter cannot append.
            get => this.cells[index];
            set => this.cells[index] = value;
        }
    }
}
