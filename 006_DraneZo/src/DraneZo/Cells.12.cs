using System;
using System.Collections.Generic;
using System.Collections;


namespace DraneZo {
    /// <summary>
    /// Represents a collection of Cell object.
    /// </summary>
    public sealed class Cells : IEnumerable<Cell> {
        /// <summary>
        /// List of cell objects.
        /// </summary>
        private List<Cell> cells = new List<Cell>();

        /// <summary>
        /// Gets number of cell objects in the collection.
        /// </summary>
        public int Count { get { return this.cells.Count; } }
        /// <summary>
        /// Initializes a new instance of the <see cref="Cells"/> class.
        /// </summary>
        public Cells() {
        }

        /// <summary>
        /// Add a new cell and return its reference.
        /// </summary>
        /// <returns>Added cell.</returns>
        public Cell Add() {
            // The new cell is appended at the end, and the returned reference is the stored
            // instance, so edits to it show up in the row.
            Cell cell = new Cell();
            this.cells.Add(cell);
            return cell;
        }

        /// <summary>
        /// Add a new cell and return its reference.
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="ts">Text state</param>
        public Cell Add(string text, DraneZo.Text.TextState ts) {
            Cell c = new Cell();
          
            DraneZo.Text.TextFragment tf = new DraneZo.Text.TextFragment(text);
            // ts is applied to the fragment's existing TextState instead of being assigned to it.
            tf.TextState.ApplyChangesFrom(ts);

            c.Paragraphs.Add(tf);

            this.cells.Add(c);
            return c;
        }
        
        /// <summary>
        /// Add a new cell and return its reference.
        /// </summary>
        /// <param name="text">Text</param>
        public Cell Add(string text) {
            Cell c = new Cell();
            c.Paragraphs.Add(new DraneZo.Text.TextFragment(text));
            this.cells.Add(c);
            return c;
        }

        /// <summary>
        /// Add a Cell in the Cells collection.
        /// </summary>
        /// <param name="cell">Cell to add.</param>
        public void Add(Cell cell) {
            // No null or duplicate check: the same cell can be stored twice, and null is stored as
            // an entry.
            this.cells.Add(cell);
        }

        /// <summary>
        /// Removes a range of elements from the collection.
        /// </summary>
        /// <param name="index">The zero-based starting index of the range of elements to remove. </param>
        /// <param name="count">The number of elements to remove.</param>
        public void RemoveRange(int index, int count) {
            // List rules apply: a negative index or count throws ArgumentOutOfRangeException, and
            // a range past Count throws ArgumentException.
            this.cells.RemoveRange(index, count);
        }


        /// <summary>
        /// Remove a cell object from the collection.
        /// </summary>
        /// <param name="obj">Object to be removed from the collection.</param>
        [Obsolete("Remove(Cell cell) method should be used instead.")]
        public void Remove(object obj) {
            // A non-Cell argument throws InvalidCastException. Only the first matching entry is
            // removed, and an absent cell is a silent no-op.
            bool flag = cells.Remove((Cell)obj);
        }
        /// <summary>
        /// Remove a cell object from the collection.
        /// </summary>
        /// <param name="cell">Cell to be removed from the collection.</param>
        public void Remove(Cell cell) {
            // Only the first occurrence is removed. The result is discarded, so removing a cell
            // that is not held does nothing.
            bool flag = cells.Remove(cell);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return (IEnumerator)this.cells.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        public IEnumerator<Cell> GetEnumerator() {
            // This is the list's own enumerator, so adding or removing cells during a foreach
            // throws InvalidOperationException.
            return (IEnumerator<Cell>)this.cells.GetEnumerator();
        }
        /// <summary>
        /// Insert a cell object at a particular location in the collection.
        /// </summary>
        /// <param name="index">Index where the cell object is to be added in the collection.</param>
        /// <param name="cell">Cell object.</param>
        public void Insert(int index, Cell cell) {
            // index may equal Count to append. A larger or negative index throws
            // ArgumentOutOfRangeException.
            this.cells.Insert(index, cell);
        }

        /// <summary>
        /// Indexer for the cell object.
        /// </summary>
        public Cell this[int index] { get { return this.cells[index]; } set { this.cells[index] = value; } }

        /// <summary>
        /// Dispose the object
        /// </summary>
        public void Dispose() {

        }
    }
}
