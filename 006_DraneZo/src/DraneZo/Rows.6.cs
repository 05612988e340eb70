using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Class representing <see cref="Row"/> collection
    /// </summary>
    public sealed class Rows : IEnumerable<Row>, IEnumerable
    {
        /// <summary>
        /// Row order is list order. Add does no checks, so null or the same row twice can be
        /// stored.
        /// </summary>
        private List<Row> _list = new List<Row>();

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Rows()
        {
        }

        /// <summary>
        /// Creates and adds a new row to the collection.
        /// </summary>
        /// <returns>Created & added row.</returns>
        public Row Add()
        {
            // The stored instance is returned, so a caller can fill the new row after it is
            // already in the collection.
            Row row = new Row();
            _list.Add(row);
            return row;
        }

        /// <summary>
        /// Add new row to the collection.
        /// </summary>
        /// <param name="row">Row.</param>
        public void Add(Row row)
        {
            _list.Add(row);
        }


        /// <summary>
        /// Gets index of the row.
        /// </summary>
        /// <param name="row">Row.</param>
        public int IndexOf(Row row)
        {
            return _list.IndexOf(row);
        }

        /// <summary>
        /// Remove row form table.
        /// </summary>
        /// <param name="row">Row.</param>
        public void Remove(Row row)
        {
            // Only the first matching entry is removed, and a row that is not present is ignored
            // without error.
            _list.Remove(row);
        }

        /// <summary>
        /// Remove row from table by index.
        /// </summary>
        /// <param name="index">Row index.</param>
        public void RemoveAt(int index)
        {
            // An index outside 0..Count-1 throws ArgumentOutOfRangeException.
            _list.RemoveAt(index);
        }

        /// <summary>
        /// Remove range from table.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="count">Elements count.</param>
        public void RemoveRange(int index, int count)
        {
            // Throws ArgumentException when index plus count goes past Count, e.g. index 3, count
            // 2 on 4 rows.
            _list.RemoveRange(index, count);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Gets IEnumerator{Row}.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Row> GetEnumerator()
        {
            // Adding or removing rows while this enumerator is in use makes the next MoveNext
            // throw InvalidOperationException.
            return _list.GetEnumerator();
        }

        /// <summary>
        /// Dispose rows collection.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Layout rows.
        /// </summary>
        /// <param name="table">Table.</param>
        /// <param name="page">Page.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <returns>Total rows height.</returns>
        internal double MeasureHeight(Table table, Page page, double width, double height)
        {
            // Each row gets the same width and height, not the height left over. Rows measuring 12
            // and 18 give 30, and no rows give 0.
            double sumHeight = 0.0;
            for (int ind = 0; ind < Count; ++ind)
            {
                Row row = this[ind];
                sumHeight += row.Layout(table, page, width, height);
            }

            return sumHeight;
        }

        /// <summary>
        /// Gets a count of <see cref="Row"/> elements.
        /// </summary>
        public int Count { get { return _list.Count; } }

        /// <summary>
        /// Gets single <see cref="Row"/> element by zero-based index.
        /// </summary>
        public Row this[int index]
        { get { return _list[index]; } set { _list[index] = value; } }
    }
}
