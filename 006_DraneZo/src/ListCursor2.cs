/*
 * Walks the child list of a layout node with an index that sits between entries. Next returns the
 * entry at the index and moves forward, and Previous moves back and returns that entry.
 * RemoveCurrent deletes the entry just before the index and steps back. Insert and Replace always
 * throw. With three entries and three Next calls, the index is 3 and PreviousIndex is 2;
 * RemoveCurrent then removes entry 2 and the index becomes 2.
 */
using System;
using System.Collections.Generic;

internal class ListCursor2 : IQueue<ILayoutNode2>
{
    #region Fields

    protected List<ILayoutNode2> fMREntries;

    protected Int32 fIndex;

    protected ILayoutNode2 Source;
    #endregion

    public ListCursor2(ILayoutNode2 parent)
    {
        this.Source = parent;
        fMREntries = parent.GetChildren();
    }

    /// <summary>
    /// Inside the list the answer is true. Past its end the answer comes from Source.HasChild at
    /// the current index.
    /// </summary>
    public virtual Boolean MoveNext()
    {
        if (fIndex < fMREntries.Count)
        {
            return true;
        }
        else
        {
            return Source.HasChild(fIndex);
        }
    }

    public Boolean HasPrevious()
    {
        return fIndex > 0;
    }

    public ILayoutNode2 Previous()
    {
        if (fIndex > 0)
        {
            List<ILayoutNode2> locker = fMREntries;
            --fIndex;
            Int32 index = fIndex;
            ILayoutNode2 result = locker[index];
            return result;
        }
        else
        {
            throw new InvalidOperationException();
        }
    }

    public ILayoutNode2 Next()
    {
        if (fIndex < fMREntries.Count)
        {
            List<ILayoutNode2> locker = fMREntries;
            Int32 index = fIndex++;
            ILayoutNode2 result = locker[index];
            return result;
        }
        else
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// RemoveAt acts on the list object GetChildren returned.
    /// </summary>
    public void RemoveCurrent()
    {
        if (fIndex > 0)
        {
            List<ILayoutNode2> locker = fMREntries;
            --fIndex;
            locker.RemoveAt(fIndex);
        }
        else
        {
            throw new InvalidOperationException();
        }
    }

    public virtual void Insert(ILayoutNode2 value)
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1579546858));
    }

    public void Replace(ILayoutNode2 value)
    {
        throw new InvalidOperationException(StringDecoder2.GetString(1579546757));
    }

    public Int32 GetPosition()
    {
        return fIndex;
    }

    public Int32 PreviousIndex()
    {
        return fIndex - 1;
    }
}
