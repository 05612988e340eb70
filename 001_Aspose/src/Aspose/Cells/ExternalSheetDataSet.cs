/*
 * Keeps the cached rows of one external sheet, sorted by ascending row index. GetRow finds or
 * inserts a row while keeping that order, and GetRowOrNull, GetCell, MinRow, MaxRow and
 * GetFirstRow all depend on it. Implementing IIndexedList lets shared collection helpers
 * binary-search and enumerate row indices through Count and GetIndex.
 */
using System;
using Aspose.Cells.Collections;
using System.Collections;

namespace Aspose.Cells
{
	internal class ExternalSheetDataSet : Aspose.Cells.Collections.IIndexedList
	{
    /// <summary>
    /// List for data rows. Data rows are ordered by a row index representing a position of a row on the sheet.
    /// </summary>
    internal ArrayList Rows;

    /// <summary>
		/// Gets the number of rows.
		/// </summary>
		public int Count
		{
			get
			{
				return Rows.Count;
			}
		}
    /// <summary>
    /// Gets the row index of the row at specified position.
    /// </summary>
    /// <param name="position">The position.</param>
    /// <returns>The row index of the row</returns>
    public int GetIndex(int position)
    {
      return ((ExternalRow)Rows[position]).Index;
    }



		/// <summary>
		/// Returns an enumerator for the list.
		/// </summary>
		/// <returns>An enumerator</returns>
		public Aspose.Cells.Collections.IIndexEnumerator GetEnumerator()
		{
			return new Aspose.Cells.Collections.IndexEnumeratorOfIndexedList(this);
		}
		/// <summary>
		/// Returns false.
		/// </summary>
		public bool ArrayBacked
		{
			get
			{
				return false;
			}
		}

    /// <summary>
    /// Returns the row indices in stored order, so the result is ascending.
    /// </summary>
    public int[] ToArray()
    {
      int[] rc = new int[Rows.Count];
      for (int i = 0; i < rc.Length; i++)
      {
        rc[i] = ((ExternalRow)Rows[i]).Index;
      }
      return rc;

    }
    /// <summary>
    /// Data which is used to keep and reproduce OpenXML features
    /// </summary>
    internal Aspose.Cells.OpenXML.DataKeep OpenXMLKeepData
    {
      get
      {
        if (_openXMLKeepData == null)
          _openXMLKeepData = new Aspose.Cells.OpenXML.DataKeep();

        return _openXMLKeepData;
      }
    }
    internal Aspose.Cells.OpenXML.DataKeep _openXMLKeepData = null;


    internal bool _refreshError = false;

    internal ExternalSheetDataSet()
    {
      Rows = new ArrayList();
    }

    /// <summary>
    /// Deep-copies every row into new ExternalRow objects; the OpenXML keep data is not copied.
    /// </summary>
    internal void Copy(ExternalSheetDataSet source)
    {
      _refreshError = source._refreshError;
      Rows = new ArrayList(source.Rows.Count);
      for (int i = 0; i < source.Rows.Count; i++)
      {
        ExternalRow sourceRow = (ExternalRow)source.Rows[i];
        ExternalRow row = new ExternalRow(sourceRow.Index);
        Rows.Add(row);
        row.Copy(sourceRow);
      }

    }

    /// <summary>
    /// Last and first stored rows are the highest and lowest indices because of the sort; an empty
    /// set reports 0 for both.
    /// </summary>
    internal int MaxRow
    {
      get
      {
        if (Rows.Count == 0)
        {
          return 0;
        }
        return ((ExternalRow)Rows[Rows.Count - 1]).Index;
      }
    }
    internal int MinRow
    {
      get
      {
        if (Rows.Count == 0)
        {
          return 0;
        }
        return ((ExternalRow)Rows[0]).Index;
      }
    }
    internal bool HasData
    {
      get { return Rows.Count != 0; }
    }

    /// <summary>
    /// Returns the position of the first row with index in [startRowIndex, endRowIndex], or -1; the
    /// scan stops early once an index passes the end.
    /// </summary>
    internal int GetFirstRow(int startRowIndex, int endRowIndex) 
    {
      if(Rows.Count==0)
      {
        return -1;
      }
      for (int i = 0; i < Rows.Count; i++)
      {
        ExternalRow row = (ExternalRow)Rows[i];
        if (row.Index > endRowIndex) return -1;
        if (row.Index >= startRowIndex) return i;
      }
      return -1;
    }

    /// <summary>
    /// Binary search for an exact index; the last row is checked first so lookups at or beyond the
    /// end finish without a search.
    /// </summary>
    internal ExternalRow GetRowOrNull(int rowIndex)
    {
      if (Rows.Count == 0)
      {
        return null;
      }
      int left = 0;
      int right = Rows.Count - 1;
      int median = 0;

      ExternalRow row = (ExternalRow)Rows[right];
      if (row.Index == rowIndex)
      {
        return row;
      }
      if (row.Index < rowIndex)
      {
        return null;
      }
      while (left <= right)
      {
        median = (left + right) / 2;
        row = (ExternalRow)Rows[median];
        if (row.Index == rowIndex)
        {
          return row;
        }
        if (row.Index < rowIndex)
          left = median + 1;
        else
          right = median - 1;
      }

      return null;
    }

    internal ExternalRow GetRowByPosition(int pos)
    {
      return (ExternalRow)Rows[pos];
    }




    internal int GetPosition(int rowIndex) 
    {
      return Aspose.Cells.Collections.CollectionUtil.BinarySearch(this, rowIndex, 0);
    }

    /// <summary>
    /// Returns null when the row or cell is missing; the cell counts as found only if data.Column
    /// still equals columnIndex after the row lookup.
    /// </summary>
    internal CellsSs.CellData GetCell(int rowIndex, int columnIndex)
    {
      ExternalRow row = GetRowOrNull(rowIndex);
      if (row != null)
      {
        CellsSs.CellData data = new CellsSs.CellData(columnIndex);
        int pos = row.GetPosition(data, -1, -1, false, true);
        if (data.Column == columnIndex)
        {
          data.Column--;
          row.ToCellData(pos, data);
          return data;
        }
      }
      return null;
    }

    /// <summary>
    /// Finds the row or creates it at its sorted place; appending past the last row needs no
    /// search.
    /// </summary>
    internal ExternalRow GetRow(int rowIndex)
    {
      if (Rows.Count == 0)
      {
        ExternalRow r = new ExternalRow(rowIndex);
        Rows.Add(r);
        return r;
      }
      int left = 0;
      int right = Rows.Count - 1;
      int median = 0;

      ExternalRow row = (ExternalRow)Rows[right];
      if (row.Index == rowIndex)
      {
        return (row);
      }
      if (row.Index < rowIndex)
      {
        ExternalRow newRow = new ExternalRow(rowIndex);
        Rows.Add(newRow);
        return newRow;
      }
      while (left <= right)
      {
        median = (left + right) / 2;
        row = (ExternalRow)Rows[median];
        if (row.Index == rowIndex)
        {
          return (row);
        }
        if (row.Index < rowIndex)
          left = median + 1;
        else
          right = median - 1;
      }

      // When the search fails, the last row examined decides the slot. Example: rows 2,5,9 and
      // index 6; medians 1 (row 5) then 2 (row 9) end the loop, and since 9 > 6 the new row is
      // inserted at 2, giving 2,5,6,9.
      ExternalRow res = new ExternalRow(rowIndex);
      if (row.Index < rowIndex)
      {
        Rows.Insert(median + 1, res);
      }
      else
      {
        Rows.Insert(median, res);
      }

      return res;
    }
  }
}
