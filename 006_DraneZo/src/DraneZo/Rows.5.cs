/*
 * Keeps rows in a list in the order they were added, and offers creation, removal, indexed access
 * and enumeration over them. It also sums each row's own measured height for a table on a page.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
    public sealed class Rows : IEnumerable<Row>
    {
        private List<Row> rows = new List<Row>();

        /// <summary>
        /// Creates an empty row, appends it at the end and returns it so the caller can fill it in
        /// place.
        /// </summary>
        public Row Add()
        {
            Row row = new Row();

            rows.Add(row);

            return row;
        }

        /// <summary>
        /// Appends the given instance as is; the list accepts null and lets the same row be added
        /// twice.
        /// </summary>
        public void Add(Row row)
        {
            rows.Add(row);
        }

        public int IndexOf(Row row)
        {
            return rows.IndexOf(row);
        }

        /// <summary>
        /// Removes only the first occurrence and does nothing if the row is absent.
        /// </summary>
        public void Remove(Row row)
        {
            rows.Remove(row);
        }

        public void RemoveAt(int index)
        {
            rows.RemoveAt(index);
        }

        public void RemoveRange(int index, int count)
        {
            rows.RemoveRange(index, count);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        public IEnumerator<Row> GetEnumerator()
        {
            return rows.GetEnumerator();
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Adds up each row's hhbo result and passes every row the same width and height, so the
        /// available height is not reduced as rows stack up. An empty collection returns 0.
        /// </summary>
        internal double MeasureHeight(Table table, Page page, double width, double height)
        {
            double nn = 0;
            for(int i = 0; i < this.Count; i++)
            {
                Row row = this[i];
                nn += row.hhbo(table, page, width, height);
            }

            return nn;
        }

        public int Count => rows.Count;

        public Row this[int index]
        {
            get => rows[index];
            set => rows[index] = value;
        }
    }
}
