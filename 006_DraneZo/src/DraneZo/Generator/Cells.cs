using System;
using System.Collections;
using System.Globalization;


namespace DraneZo.Generator
{
	#region Cells 
	/// <summary>
	/// A strongly-typed collection of <see cref="Cell"/> objects.
	/// </summary>
	[Obsolete("DraneZo.Generator namespace is obsolete")]
	public class Cells : CollectionBase
	{
		#region Private fileds
		
		// current row
		private Row curRow;

		// static obj
		private static CultureInfo comInfo = new CultureInfo(String.Empty);

		#endregion


		#region Constructors
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cells()
		{
		}

		#endregion


		#region Internal methods

		/// <summary>
		/// Internal Add.
		/// </summary>
		/// <param name="cell">Cell</param>
		internal void InternalAdd(Cell cell)
		{
			// Adds without the table check, default text info and colspan step that Add performs.
			// curRow must already be set, because it is dereferenced below.
			List.Add(cell);
			
			// A cell's own background colour wins. Only a cell without one gets a clone of the
			// table colour, so later changes to the table colour do not reach it.
			if (cell.BackgroundColor == null && curRow.ParentTable() != null && curRow.ParentTable().BackgroundColor != null)
			{
				cell.BackgroundColor = curRow.ParentTable().BackgroundColor.Clone() as Color;
			}
			
			Table table;
			// The owning table comes from the parent row when there is one, otherwise from the
			// cell itself.
			if (cell.ParentRow() != null)
			{
				table = cell.ParentRow().ParentTable();
			}
			else
			{
				table = cell.ParentTable();
			}

			// The cell is already in the list, so Count includes it. Index is raised to at least
			// that position: a third cell added with Index 1 ends with Index 3.
			if (cell.Index < List.Count)
			{
				cell.Index = List.Count;
			}
			
			// ColumnsCount grows by at most one per added cell, so a row longer than the table
			// widens it one column at a time.
			if (cell.Index > table.ColumnsCount)
			{
				table.ColumnsCount = table.ColumnsCount + 1;
			}

		}

		/// <summary>
		/// Add.
		/// </summary>
		/// <param name="cell">Cell</param>	
		public void Add(Cell cell)
		{
			// Only the first cell that carries a parent row fixes curRow. Later cells never
			// replace it.
			if (cell.ParentRow() != null && curRow == null)
			{
				curRow = cell.ParentRow();
			}

			// Throws when neither the cell nor its parent row leads to a table.
			if ((cell.ParentTable() == null && cell.ParentRow() == null) ||
				(cell.ParentTable() == null && cell.ParentRow() != null && cell.ParentRow().ParentTable() == null ))
			{
				throw new System.ApplicationException("Cell isn't attached to table or row." + (cell.ID != null ? " ID=" + cell.ID : String.Empty));
			}

			// Only a cell with no paragraphs gets a copy of the row's default text info, so edits
			// to the cell's copy do not reach the row.
			if (cell.Paragraphs == null || cell.Paragraphs.Count == 0)
			{	
				// set default cell paragraph
				cell.DefaultCellTextInfo = (TextInfo)curRow.DefaultCellTextInfo.Clone();
				cell.DefaultCellTextInfo.SetRowTableColor(curRow.ParentTable());
			}

			List.Add(cell);

			if (curRow.ParentTable() != null && curRow.ParentTable().BackgroundColor != null && cell.BackgroundColor == null)
			{
				cell.BackgroundColor = curRow.ParentTable().BackgroundColor.Clone() as Color;
			}

			Table t;
			if (cell.ParentRow() != null)
			{
				t = cell.ParentRow().ParentTable();
			}
			else
			{
				t = cell.ParentTable();
			}

			if (cell.Index < List.Count)
			{
				cell.Index = List.Count;
			}


			if (cell.Index > t.ColumnsCount)
			{
				t.ColumnsCount = t.ColumnsCount + 1;
			}
			
			// cell colspan AddProcessing
			cell.AddProcessing(GetIndex());

		}


		/// <summary>
		/// Internal add.
		/// </summary>
		/// <param name="cell">Cell</param>
		internal void InternalAdd2ndColumn(Cell cell)
		{
			// Adds to the list only. Index, background colour and ColumnsCount stay unchanged.
			List.Add(cell);
		}


		/// <summary>
		/// Add.
		/// </summary>
		/// <returns>Cell</returns>
		public Cell Add()
		{
			// The new cell is bound to the current row before Add runs its checks.
			Cell c = new Cell(GetIndex());
			Add(c);
			return c;
		}
		

		/// <summary>
		/// Creates a new cell, sets specified String to it and adds it to the table	
		/// </summary>
		/// <param name="cellString">String.</param>
		/// <returns>Cell</returns>
		public Cell Add(string cellString)
		{
			// Uses the current row's default text info, so curRow must be set or this throws.
			return Add(cellString, GetIndex().DefaultCellTextInfo);
		}


		/// <summary>
		/// Creates a new cell, sets specified String and its TextInfo to cell and adds it to the table.
		/// </summary>
		/// <param name="cellString">String.</param>
		/// <param name="textInfo">TextInfo</param>
		/// <returns>Cell</returns>
		public Cell Add(string cellString, TextInfo textInfo)
		{
			Cell cell = new Cell(GetIndex());
			Add(cell);
			Text paragraph = new Text();
			// The paragraph and the segment each get their own clone, so neither shares the
			// caller's TextInfo.
			paragraph.TextInfo = textInfo.Clone() as TextInfo;
			cell.Paragraphs.Add(paragraph);
			Segment segment = new Segment(paragraph);
			paragraph.Segments.Add(segment);
			segment.Content = cellString;
			segment.TextInfo = textInfo.Clone() as TextInfo;
			// The copy is taken after the segment was added, and the same segment object is then
			// added to the copy too, so the two share that segment.
			paragraph.TextInfo.AdditionalParagraphs = paragraph.Clone() as Text;
			paragraph.TextInfo.AdditionalParagraphs.Segments.Add(segment);
			return cell;
		}


		/// <summary>
		/// GetIndex internal.
		/// </summary>
		/// <returns>Row</returns>
		internal Row GetIndex()
		{
			// Returns the row new cells bind to. It is null until the setter overload or Add sets
			// it.
			return curRow;
		}


		/// <summary>
		/// GetIndex internal.
		/// </summary>
		/// <param name="row">Row</param>
		internal void GetIndex(Row row)
		{
			this.curRow = row;
		}

		#endregion


		#region Indexers

		/// <summary>
		/// Gets or sets the <see cref="Cell"/> at the specified index.
		/// In C#, this property is the indexer for the <see cref="Cells"/> class.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Cell this[int index]
		{
			get
			{
				// An out-of-range index throws ArgumentException, for both get and set.
				if (index >= 0 && index < this.Count)
				{
					return (Cell)List[index];
				}
                throw new ArgumentException("Wrong index " + index);
			}
			set
			{
				if (index >= 0 && index < this.Count)
				{
					this.List[index] = value;
                    return;
				}
                throw new ArgumentException("Wrong index " + index);
			}
		}

		
		/// <summary>
		/// Gets or sets the <see cref="Cell"/> at the specified cell's ID.
		/// </summary>
		/// <param name="cellID"></param>
		/// <returns></returns>
		public Cell this[string cellID]
		{
			get
			{
				Cell cell = null;

				// The search is case-sensitive under the invariant culture. Only the first cell
				// with a matching ID is found, so duplicate IDs hide later cells.
				foreach (Cell c in this)
				{
					if ( String.Compare(c.ID, cellID, false, comInfo) == 0)
					{
						cell = c;
						break;
					}
				}

				if (cell != null)
				{
					return cell;
				}
				throw new ArgumentException("Cell with ID=" + cellID + " is absent.");
			}
			set
			{
				Cell cell = null;

				foreach (Cell c in this)
				{
					if ( String.Compare(c.ID, cellID, false, comInfo) == 0)
					{
						cell = c;
						break;
					}
				}

				if (cell != null)
				{
					// Replaces at the position of the first match. The new cell may carry a
					// different ID, so a later lookup by the old ID can fail.
					List[List.IndexOf(cell)] = value;
                    return;
				}
				throw new ArgumentException("Cell with ID=" + cellID + " is absent.");
			}
		}
		#endregion


		#region Public Methods
		
		/// <summary>
		/// Inserts a <see cref="Cell"/> to the collection at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="cell"></param>
		public void Insert(int index, Cell cell)
		{
			// index equal to Count is allowed and appends.
			if (index >= 0 && index <= this.Count)
			{
				List.Insert(index, cell);
                return;
			}
            throw new ArgumentException("Wrong index " + index);
		}

		
		/// <summary>
		/// Inserts a <see cref="Cell"/> to the collection after the specified cell.
		/// </summary>
		/// <param name="cellToInsertAfter"></param>
		/// <param name="newCell"></param>
		public void Insert(Cell cellToInsertAfter, Cell newCell)
		{
			int index = List.IndexOf(cellToInsertAfter);
			
			// IndexOf gives -1 for an absent cell, which fails this check.
			if (index >= 0 && index < this.Count)
			{
				List.Insert(index + 1, newCell);
                return;
			}
			throw new ArgumentException("Specified cell is absent." + (newCell.ID != null ? " ID=" + newCell.ID : String.Empty));
		}

		
		/// <summary>
		/// Removes a specific <see cref="Cell"/> from the collection.
		/// </summary>
		/// <param name="cellToRemove"></param>
		public void Remove(Cell cellToRemove)
		{
			// CollectionBase throws ArgumentException when the cell is not in the list.
			List.Remove(cellToRemove);
		}


		/// <summary>
		/// Copies a specific array to the end of the collection.
		/// </summary>
		/// <param name="cellArray"></param>
		/// <param name="index"></param>
		public void CopyTo(Cell[] cellArray, int index)
		{
			List.CopyTo(cellArray, index);
		}


		/// <summary>
		/// Returns the index of a specified <see cref="Cell"/> instance, or -1 if the instance could not be found in the collection.
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public int IndexOf(Cell cell)
		{
			return List.IndexOf(cell);
		}

		#endregion

		/// <summary>
		/// Delete all cells after cell 'a' and add them to 'toInsert' collection
		/// </summary>
		/// <param name="a">Lower-bound cell</param>
		/// <param name="toInsert">Where to put deleted cells</param>
		internal void InternalSplit(Cell a, Cells toInsert)
		{
			// The range starts at 'a' itself, so 'a' moves along with the cells after it.
			int firstCell = List.IndexOf(a);

			if (toInsert == null)
			{
				throw new ArgumentNullException("toInsert");
			}

            for (int i = firstCell; i < Count; i++)
            {
				// Moved cells go through InternalAdd, which can renumber them and widen the table.
				// The target collection must have a current row set.
				toInsert.InternalAdd((Cell)List[i]);
			}

            // Removes from the end backwards, so removing one item does not shift the indices
            // still to be removed.
            for (int i = Count - 1; i >= firstCell; i--)
            {
				List.RemoveAt(i);
			}
		}
	}
	#endregion
}
