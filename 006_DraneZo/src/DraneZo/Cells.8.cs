using System.Collections;
using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

namespace DraneZo
{
	/// <summary>
	/// Represents the collection of cells in a row.
	/// </summary>
	public sealed class Cells : IEnumerable<Cell>, System.Collections.IEnumerable
	{
		/// <summary>
		/// Collection of cells.
		/// </summary>
		private List<Cell> cells = new List<Cell>();

		/// <summary>
		/// Creates a new instance of the Cells class.
		/// </summary>
		public Cells()
		{
		}

		/// <summary>
		/// Adds a new cell to the collection.
		/// </summary>
		/// <returns>The new cell that was added.</returns>
		public Cell Add()
		{
			// The new cell is appended at the end and returned empty, so the caller fills it after
			// it is already in the row.
			Cell result = new Cell();
			cells.Add(result);
			return result;
		}

		/// <summary>
		/// Adds a new cell to the collection containing the specified text with the specified text style.
		/// </summary>
		/// <param name="text">A <see cref="T:System.String" /> specifying the cell contents.</param>
		/// <param name="ts">A <see cref="T:DraneZo.Text.TextState" /> specifying the text style for the cell contents.</param>
		/// <returns>The new cell that was added.</returns>
		public Cell Add(string text, TextState ts)
		{
			Cell cell = new Cell();
			TextFragment textFragment = new TextFragment(text);
			// The style from ts is applied onto the fragment's own TextState; ts is not set as the
			// fragment's state.
			textFragment.TextState.ApplyChangesFrom(ts);
			cell.Paragraphs.Add(textFragment);
			cells.Add(cell);
			return cell;
		}

		/// <summary>
		/// Adds a new cell to the collection containing the specified text.
		/// </summary>
		/// <param name="text">A <see cref="T:System.String" /> specifying the contents of the cell.</param>
		/// <returns>The new cell that was added.</returns>
		public Cell Add(string text)
		{
			// Delegates so that a plain-text cell gets the same one-fragment layout as the
			// fragment overload, with no style applied.
			return Add(new TextFragment(text));
		}

		/// <summary>
		/// Adds a new cell to the collection containing the specified <see cref="T:DraneZo.Text.TextFragment" />.
		/// </summary>
		/// <param name="textFragment">A <see cref="T:DraneZo.Text.TextFragment" /> containing the contents of the cell.</param>
		/// <returns>The new cell that was added.</returns>
		public Cell Add(TextFragment textFragment)
		{
			Cell result = new Cell();
			result.Paragraphs.Add(textFragment);
			cells.Add(result);
			return result;
		}

		/// <summary>
		/// Adds an existing cell to the collection.
		/// </summary>
		/// <param name="cell">Cell to add.</param>
		public void Add(Cell cell)
		{
			// As with List<T>, the same cell can be added more than once, and null is accepted.
			cells.Add(cell);
		}

		/// <summary>
		/// Removes a range of cells from the collection.
		/// </summary>
		/// <param name="index">The zero-based starting index of the range of elements to remove.</param>
		/// <param name="count">The number of elements to remove.</param>
		public void RemoveRange(int index, int count)
		{
			// With Count 5, RemoveRange(3, 2) removes indexes 3 and 4, while RemoveRange(3, 3)
			// throws ArgumentException; a negative index or count throws
			// ArgumentOutOfRangeException.
			cells.RemoveRange(index, count);
		}

		/// <summary>
		/// Removes specifed cell from a cells collection.
		/// </summary>
		/// <param name="obj">The object of cell that contents in collection.</param>
		[System.Obsolete("Remove(Cell cell) method should be used instead.")]
		public void Remove(object obj)
		{
			// An object that is not a Cell throws InvalidCastException here instead of being
			// ignored.
			cells.Remove((Cell)obj);
		}

		/// <summary>
		/// Removes specified cell from a cells collection.
		/// </summary>
		/// <param name="cell">The cell to remove.</param>
		public void Remove(Cell cell)
		{
			// Only the first occurrence is removed, and a cell that is not in the row is ignored
			// without error.
			cells.Remove(cell);
		}

		/// <summary>
		/// Inserts a cell into a collection at the given position.
		/// </summary>
		/// <param name="index">The index position.</param>
		/// <param name="cell">The cell to insert.</param>
		public void Insert(int index, Cell cell)
		{
			// An index equal to Count appends; a larger or negative index throws
			// ArgumentOutOfRangeException.
			cells.Insert(index, cell);
		}

		/// <summary>
		/// Both enumerators come from the list, so changing the row while enumerating throws
		/// InvalidOperationException.
		/// </summary>
		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			return cells.GetEnumerator();
		}

		/// <summary>
		/// Returns a <see cref="T:DraneZo.Cells" /> enumerator that iterates through the cell collection.
		/// </summary>
		/// <returns>A <see cref="T:DraneZo.Cells" /> enumerator.</returns>
		public IEnumerator<Cell> GetEnumerator()
		{
			return cells.GetEnumerator();
		}

		/// <summary>
		/// Performs resource releasing and cleanup work.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Gets the number of elements in the collection.
		/// </summary>
		public int Count => cells.Count;

		/// <summary>
		/// Gets or sets a <see cref="T:DraneZo.Cell" /> at the given index.
		/// </summary>
		/// <param name="index">The zero-based index of the cell to access.</param>
		public Cell this[int index]
		{
			get
			{
				// An index outside 0..Count-1 throws ArgumentOutOfRangeException for both get and
				// set.
				return cells[index];
			}
			set
			{
				cells[index] = value;
			}
		}
	}
}
