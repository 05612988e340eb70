using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;

namespace DraneZo;

/// <summary>
/// Represents the collection of cells within a row or table.
/// </summary>
public sealed class Cells : IEnumerable<Cell>, IEnumerable
{
    /// <summary>
    /// Cells are kept in insertion order; Add appends at the end, Insert shifts later cells one
    /// place right, and enumeration and the indexer follow this order.
    /// </summary>
    private readonly List<Cell> _cells = new List<Cell>();

    /// <summary>
    /// Initializes a new instance of the <see cref="Cells"/> class.
    /// </summary>
    public Cells()
    {
    }

    /// <summary>
    /// Add a new cell to the row.
    /// </summary>
    /// <returns>Returns the added cell.</returns>
    public Cell Add()
    {
        var cell = new Cell();
        _cells.Add(cell);
        return cell;
    }

    /// <summary>
    /// Add a new cell to the collection.
    /// </summary>
    /// <param name="text">The text to add to cell.</param>
    /// <param name="ts">TextState to use. May be null.</param>
    /// <returns>Returns the added cell.</returns>
    public Cell Add(string text, TextState ts)
    {
        var cell = new Cell();
        var fragment = new TextFragment(text);
        // The fragment's own text state is created first and ts is layered onto it, so only the
        // settings ts carries override the fragment's defaults.
        fragment.TextState.ApplyChangesFrom(ts);

        // The fragment becomes the cell's only paragraph before the cell is appended, so the
        // returned cell already holds its text.
        cell.Paragraphs.Add(fragment);
        _cells.Add(cell);
        return cell;
    }

    /// <summary>
    /// Add a new cell to the collection.
    /// </summary>
    /// <param name="text">The text to add to cell.</param>
    /// <returns>Returns the added cell.</returns>
    public Cell Add(string text)
    {
        // Delegates to the TextFragment overload, so a cell built from plain text gets the
        // fragment's default text state.
        return Add(new TextFragment(text));
    }

    /// <summary>
    /// Adds a new cell to the collection.
    /// </summary>
    /// <param name="textFragment">A new cell will be created with the textFragment instanse, which is added.</param>
    /// <returns>Returns the added cell.</returns>
    public Cell Add(TextFragment textFragment)
    {
        var cell = new Cell();
        cell.Paragraphs.Add(textFragment);
        _cells.Add(cell);
        return cell;
    }

    /// <summary>
    /// Add a new cell to the collection.
    /// </summary>
    /// <param name="cell">The cell to be added.</param>
    public void Add(Cell cell)
    {
        // No check is made here, so the same cell instance can be added twice and a null entry is
        // stored as given.
        _cells.Add(cell);
    }

    /// <summary>
    /// Removes a range of elements from the collection.
    /// </summary>
    /// <param name="index">The zero-based starting index of the range of elements to remove.</param>
    /// <param name="count">The number of elements to remove.</param>
    public void RemoveRange(int index, int count)
    {
        // List.RemoveRange throws when index or count is negative or when index plus count passes
        // Count; nothing is removed in that case.
        _cells.RemoveRange(index, count);
    }

    /// <summary>
    /// Removes the cell from the collection.
    /// </summary>
    /// <param name="obj">Cell to be removed.</param>
    [Obsolete("Remove(Cell cell) method should be used instead.")]
    public void Remove(object obj)
    {
        // The cast throws InvalidCastException when obj is not a Cell; a cell that is not present
        // is ignored.
        _cells.Remove((Cell)obj);
    }

    /// <summary>
    /// Removes the cell from the collection.
    /// </summary>
    /// <param name="cell">Cell to be removed.</param>
    public void Remove(Cell cell)
    {
        // Only the first matching entry is removed, so a cell added twice keeps its second place.
        _cells.Remove(cell);
    }

    /// <summary>
    /// Inserts a cell at a specified position in the collection of cells
    /// </summary>
    /// <param name="index">The zero-based position index at which to insert the cell.</param>
    /// <param name="cell">The cell to be inserted.</param>
    public void Insert(int index, Cell cell)
    {
        // Index may equal Count, which appends; a larger index or a negative one throws.
        _cells.Insert(index, cell);
    }

    #region IEnumerable Members

    IEnumerator IEnumerable.GetEnumerator()
    {
        return _cells.GetEnumerator();
    }

    #endregion

    #region IEnumerable<Cell> Members

    /// <summary>
    /// Gets the enumerator.
    /// </summary>
    /// <returns>New <see cref="Cell"/>collection enumerator.</returns>
    public IEnumerator<Cell> GetEnumerator()
    {
        return _cells.GetEnumerator();
    }

    #endregion


    /// <summary>
    /// Gets the number of elements contained in the Table[x].Cells collection within a row.
    /// </summary>
    /// <value>The number of elements.</value>
    public int Count
    {
        get
        {
            return _cells.Count;
        }
    }

    /// <summary>
    /// Gets the cell at the specified index.
    /// </summary>
    /// <value>New <see cref="Cell" /> instance.</value>
    public Cell this[int index]
    {
        get
        {
            return _cells[index];
        }
        set
        {
            // Replaces the cell in place without changing Count; an index outside 0 to Count minus
            // 1 throws.
            _cells[index] = value;
        }
    }

    #region IDisposable Members

    /// <summary>
    /// Releases all resources used by this <see cref="Cells"/>.
    /// </summary>
    public void Dispose()
    {
    }

    #endregion
}
