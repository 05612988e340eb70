/*
 * Keeps an ordered list of Row objects. The add, remove, index and enumeration members pass
 * straight through to a List<Row>. ComputeTotal sums the values the rows compute for a table on a
 * page.
 */
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
    /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/class[@name="Rows"]/*' />
    public sealed class Rows : IEnumerable<Row>
    {
        private List<Row> rows = new List<Row>();

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/constructor[not(@mangled)]/*' />
        public Rows() { }

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/method[@name="M:DraneZo.Rows.Add"]/*' />
        public Row Add()
        {
            // The new row is appended last and returned so the caller can fill it in place.
            Row row = new Row();
            this.rows.Add(row);
            return row;
        }

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/method[@name="M:DraneZo.Rows.Add(DraneZo.Row)"]/*' />
        public void Add(Row row)
        {
            // List<Row> accepts null and repeats, so the same row can be added twice.
            this.rows.Add(row);
        }

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/method[@name="M:DraneZo.Rows.IndexOf(DraneZo.Row)"]/*' />
        public int IndexOf(Row row)
        {
            // Returns -1 when the row is absent.
            return this.rows.IndexOf(row);
        }

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/method[@name="M:DraneZo.Rows.Remove(DraneZo.Row)"]/*' />
        public void Remove(Row row)
        {
            // Only the first occurrence is removed; an absent row is ignored.
            this.rows.Remove(row);
        }

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/method[@name="M:DraneZo.Rows.RemoveAt(System.Int32)"]/*' />
        public void RemoveAt(int index)
        {
            this.rows.RemoveAt(index);
        }

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/method[@name="M:DraneZo.Rows.RemoveRange(System.Int32,System.Int32)"]/*' />
        public void RemoveRange(int index, int count)
        {
            // Throws if index or count is negative, or if the range runs past Count.
            this.rows.RemoveRange(index, count);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.rows.GetEnumerator();
        }

        /// <summary>
        /// Adding or removing rows while enumerating makes the enumerator throw.
        /// </summary>
        public IEnumerator<Row> GetEnumerator()
        {
            return this.rows.GetEnumerator();
        }

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/method[@name="M:DraneZo.Rows.Dispose"]/*' />
        public void Dispose()
        {
        }

        /// <summary>
        /// Calls Compute on each row in order, passing the same table, page, xStart and yStart to
        /// every row, and adds up the results. For two rows giving 12.5 and 20.0 it returns 32.5;
        /// with no rows it returns 0.0.
        /// </summary>
        internal double ComputeTotal(Table table, Page page, double xStart, double yStart)
        {
            double num = 0.0;
            for (int index = 0; index < this.Count; ++index)
            {
                Row row = this[index];
                num += row.Compute(table, page, xStart, yStart);
            }
            return num;
        }

        public int Count => this.rows.Count;

        /// <include file='Doc/en/DraneZo.Rows.xml' path='Docs/members/index/members/property[@name="P:DraneZo.Rows.Item(System.Int32)"]/*' />
        public Row this[int index]
        {
            get => this.rows[index];
            set => this.rows[index] = value;
        }
    }
}
