/*
 * Keeps an ordered, index-addressable list of Cell objects and offers shortcuts that build a new
 * Cell holding one text fragment before appending it. Every change goes straight to the single
 * private list, so enumeration, Count and the indexer all see the same order.
 */
namespace DraneZo
{
    public sealed class Cells : System.Collections.Generic.IEnumerable<Cell>, System.Collections.IEnumerable
    {
        private System.Collections.Generic.List<Cell> cells = new System.Collections.Generic.List<Cell>();

        public Cells()
        {
        }

        public Cell Add()
        {
            Cell cell = new Cell();
            this.cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Creates a fresh fragment and copies the supplied state onto the fragment's own TextState
        /// through ApplyChangesFrom, instead of storing ts itself, then appends the new cell and
        /// returns it for further setup.
        /// </summary>
        public Cell Add(string text, DraneZo.Text.TextState ts)
        {
            Cell cell = new Cell();
            DraneZo.Text.TextFragment item = new DraneZo.Text.TextFragment(text);
            item.TextState.ApplyChangesFrom(ts);
            cell.Paragraphs.Add(item);
            this.cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Delegates to the fragment overload, so the fragment keeps the TextState it is
        /// constructed with.
        /// </summary>
        public Cell Add(string text) => this.Add(new DraneZo.Text.TextFragment(text));

        public Cell Add(DraneZo.Text.TextFragment textFragment)
        {
            Cell cell = new Cell();
            cell.Paragraphs.Add(textFragment);
            this.cells.Add(cell);
            return cell;
        }

        public void Add(Cell cell)
        {
            this.cells.Add(cell);
        }

        public void RemoveRange(int index, int count)
        {
            this.cells.RemoveRange(index, count);
        }

        [System.Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj)
        {
            this.cells.Remove((Cell) obj);
        }

        /// <summary>
        /// Removes the first matching cell; a cell that is not in the list leaves it unchanged.
        /// </summary>
        public void Remove(Cell cell)
        {
            this.cells.Remove(cell);
        }

        public void Insert(int index, Cell cell)
        {
            this.cells.Insert(index, cell);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => (System.Collections.IEnumerator) this.cells.GetEnumerator();

        /// <summary>
        /// Hands out the list's own enumerator, so adding or removing cells during a foreach over
        /// this collection throws.
        /// </summary>
        public System.Collections.Generic.IEnumerator<Cell> GetEnumerator() => (System.Collections.Generic.IEnumerator<Cell>) this.cells.GetEnumerator();

        public void Dispose()
        {
        }

        public int Count => this.cells.Count;

        public Cell this[int index]
        {
            get => this.cells[index];
            set => this.cells[index] = value;
        }
    }
}
