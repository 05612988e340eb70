/*
 * A list-backed collection of Cell objects. Each Add overload that takes text wraps it in a new
 * TextFragment, puts that fragment as the only paragraph of a new Cell, appends the cell and
 * returns it so the caller can go on configuring it. Indexing, removal, insertion and enumeration
 * pass straight through to the inner list, so its index checks and ordering apply unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraneZo.Text;
namespace DraneZo;
public sealed class Cells : IEnumerable<Cell>, IEnumerable
{
    /// <summary>
    /// Holds cells in insertion order. Insert and RemoveRange shift the indices of later cells.
    /// </summary>
    private List<Cell> cellList = new List<Cell>();
    public int Count
    {
        get
        {
            return cellList.Count;
        }
    }
    public Cell this[int index]
    {
        get
        {
            return cellList[index];
        }
        set
        {
            cellList[index] = value;
        }
    }
    public Cell Add()
    {
        Cell cell = new Cell();
        cellList.Add(cell);
        return cell;
    }
    /// <summary>
    /// The fragment's TextState takes the changes from ts through ApplyChangesFrom, so the caller's
    /// TextState object is not attached to the cell itself.
    /// </summary>
    public Cell Add(string text, TextState ts)
    {
        Cell cell = new Cell();
        TextFragment value = new TextFragment(text);
        value.TextState.ApplyChangesFrom(ts);
        cell.Paragraphs.Add(value);
        cellList.Add(cell);
        return cell;
    }
    public Cell Add(string text)
    {
        return Add(new TextFragment(text));
    }

    public Cell Add(TextFragment textFragment)
    {
        Cell cell = new Cell();
        cell.Paragraphs.Add(textFragment);
        cellList.Add(cell);
        return cell;
    }
    public void Add(Cell cell)
    {
        cellList.Add(cell);
    }
    public void RemoveRange(int index, int count)
    {
        cellList.RemoveRange(index, count);
    }
    /// <summary>
    /// The cast throws for an object that is not a Cell. A Cell that is not in the list is ignored.
    /// </summary>
    [Obsolete("Remove(Cell cell) method should be used instead.")]
    public void Remove(object obj)
    {
        cellList.Remove((Cell)obj);
    }
    /// <summary>
    /// Removes only the first occurrence and does nothing if the cell is absent.
    /// </summary>
    public void Remove(Cell cell)
    {
        cellList.Remove(cell);
    }
    public void Insert(int index, Cell cell)
    {
        cellList.Insert(index, cell);
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
        return cellList.GetEnumerator();
    }
    public IEnumerator<Cell> GetEnumerator()
    {
        return cellList.GetEnumerator();
    }
    public void Dispose()
    {
    }
}
