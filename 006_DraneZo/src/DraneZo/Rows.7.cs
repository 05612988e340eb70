using System;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Represents table row collection
    /// </summary>
    public sealed class Rows : System.Collections.Generic.IEnumerable<Row>
    {
        #region Fields

        /// <summary>
        /// Rows are kept in insertion order, and Count, the indexer and enumeration all read this
        /// list, so positions match the order of adding. Null and duplicate rows are accepted as
        /// List&lt;T&gt; allows them.
        /// </summary>
        private List<Row> _innerList = new List<Row>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new empty row collection
        /// </summary>
        public Rows()
        {
        }

        #endregion Constructors

        #region Methods
        /// <summary>
        /// Creates a new table row and adds it to collection
        /// </summary>
        /// <returns>Created row</returns>
        public Row Add()
        {
            // The new row is stored before it is returned, so whatever the caller sets on it is
            // already part of the collection.
            Row tableRow = new Row();
            this._innerList.Add(tableRow);
            return tableRow;
        }

        /// <summary>
        /// Adds Row to collection
        /// </summary>
        /// <param name="row"></param>
        public void Add(Row row)
        {
            this._innerList.Add(row);
        }

        /// <summary>
        /// Searches for a row in collection
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public int IndexOf(Row row)
        {
            return this._innerList.IndexOf(row);
        }

        /// <summary>
        /// Removes a row from collection
        /// </summary>
        /// <param name="row"></param>
        public void Remove(Row row)
        {
            // Removes only the first occurrence; a row not in the collection is ignored without
            // error.
            this._innerList.Remove(row);
        }

        /// <summary>
        /// Removes a row at the specified index
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            this._innerList.RemoveAt(index);
        }

        /// <summary>
        /// Throws when index or count is negative or the range runs past Count; nothing is removed
        /// in that case.
        /// </summary>
        public void RemoveRange(int index, int count)
        {
            this._innerList.RemoveRange(index, count);
        }

        #endregion Methods

        #region IEnumerable Members
        /// <summary>
        /// Both enumerators come from the same list, so adding or removing rows while enumerating
        /// throws InvalidOperationException.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this._innerList.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that can iterate through the rows
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Row> GetEnumerator()
        {
            return this._innerList.GetEnumerator();
        }

        /// <summary>
        /// Dispose of the object
        /// </summary>
        public void Dispose()
        {
          }

        #endregion

        #region Rendering

        /// <summary>
        /// Adds up the heights returned by each row's RenderRow in collection order, passing the
        /// same xPos and yPos to every row. An empty collection gives 0; rows returning 10 and 15.5
        /// give 25.5.
        /// </summary>
        internal double CalculateTotal(Table table, Page page, double xPos, double yPos)
        {
            double totalRowsHeight = 0;
            for (int i = 0; i < Count; i++)
            {
                Row row = this[i];
                totalRowsHeight += row.RenderRow(table, page, xPos, yPos);
            }
            return totalRowsHeight;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets number of rows
        /// </summary>
        public int Count
        {
            get { return _innerList.Count; }
        }

        /// <summary>
        /// Gets or sets an element
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Row this[int index]
        {
            get { return _innerList[index]; }
            // Replaces a row in place; index must be in [0, Count), so this cannot append.
            set { _innerList[index] = value; }
        }

        #endregion Properties
    }
}
