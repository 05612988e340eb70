/*
 * Keeps an ordered, list-backed sequence of Cell objects and offers Add overloads that build a
 * Cell, put one TextFragment paragraph in it, append it at the end and return it for further
 * setup. Removal, insertion, indexing and enumeration pass straight through to the underlying
 * List<Cell>, so its index rules and exceptions apply unchanged, including the exception thrown
 * when the list is changed during enumeration.
 */
namespace DraneZo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public sealed class Cells : IEnumerable<Cell>, IEnumerable
    {
        // Fields
        private List<Cell> cells;

        // Methods
        public Cells()
        {
            this.cells = new List<Cell>();
        }

        public Cell Add()
        {
            Cell item = new Cell();
            this.cells.Add(item);
            return item;
        }

        public Cell Add(string text, Pdf.Text.TextState ts)
        {
            Cell item = new Cell();
            Pdf.Text.TextFragment fragment = new Pdf.Text.TextFragment(text);
            // Copies the caller's text state onto the new fragment's own TextState through
            // ApplyChangesFrom, so ts itself is not attached to the fragment.
            fragment.TextState.ApplyChangesFrom(ts);
            item.Paragraphs.Add(fragment);
            this.cells.Add(item);
            return item;
        }

        public Cell Add(string text)
        {
            string str = text;
            // Goes through the TextFragment overload, so the fragment keeps its default text
            // state.
            return this.Add(new Pdf.Text.TextFragment(str));
        }

        public Cell Add(Pdf.Text.TextFragment textFragment)
        {
            Cell item = new Cell();
            item.Paragraphs.Add(textFragment);
            this.cells.Add(item);
            return item;
        }

        public void Add(Cell cell)
        {
            // Appends the cell as given; nothing checks for null or for a cell already in the
            // list.
            this.cells.Add(cell);
        }

        public void RemoveRange(int index, int count)
        {
            this.cells.RemoveRange(index, count);
        }

        [Obsolete("Remove(Cell cell) method should be used instead.", false)]
        public void Remove(object obj)
        {
            // The cast throws InvalidCastException when obj is neither null nor a Cell.
            this.cells.Remove((Cell) obj);
        }

        public void Remove(Cell cell)
        {
            // Removes only the first matching occurrence and does nothing if the cell is absent.
            this.cells.Remove(cell);
        }

        public void Insert(int index, Cell cell)
        {
            this.cells.Insert(index, cell);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.cells.GetEnumerator();
        }

        public IEnumerator<Cell> GetEnumerator()
        {
            return this.cells.GetEnumerator();
        }

        public void Dispose()
        {
        }

        // Properties
        public int Count
        {
            get
            {
                return this.cells.Count;
            }
        }

        public Cell this[int index]
        {
            get
            {
                return this.cells[index];
            }
            set
            {
                this.cells[index] = value;
            }
        }
    }
}
