using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Vector;

/// <summary>
///     Represents a collection of subpaths within a path.
/// </summary>
public sealed class SubPathCollection : ICollection<SubPath>
{
    private EventHandler collectionModified;
    private readonly List<SubPath> collection = new List<SubPath>();

    internal SubPathCollection()
    {
    }

    internal void AddChangeHandler(EventHandler handler)
    {
        var value = collectionModified;
        EventHandler comparand;
        do
        {
            comparand = value;
            var handler2 = (EventHandler)Delegate.Combine(comparand, handler);
            // Lock-free update: retry until no other thread replaced the delegate between the read
            // and the swap.
            value = Interlocked.CompareExchange(ref collectionModified, handler2, comparand);
        }
        while (value != comparand);
    }

    internal void RemoveChangeHandler(EventHandler handler)
    {
        var value = collectionModified;
        EventHandler comparand;
        do
        {
            comparand = value;
            // Same retry loop as AddChangeHandler; removing a handler that is not present leaves
            // the delegate unchanged.
            var handler2 = (EventHandler)Delegate.Remove(comparand, handler);
            value = Interlocked.CompareExchange(ref collectionModified, handler2, comparand);
        }
        while (value != comparand);
    }

    public IEnumerator<SubPath> GetEnumerator() => new SubPathEnumerator(collection);

    IEnumerator IEnumerable.GetEnumerator() => new SubPathEnumerator(collection);

    /// <summary>
    ///     Adds a subpath to the collection.
    /// </summary>
    /// <param name="item">The subpath to add to the collection.</param>
    public void Add(SubPath item)
    {
        // Duplicates are ignored and raise no change notification.
        if (!collection.Contains(item))
        {
            collection.Add(item);
            ItemUpdated();
        }
    }

    /// <summary>
    ///     Removes all subpaths from the collection.
    /// </summary>
    public void Clear()
    {
        collection.Clear();
        ItemUpdated();
    }

    /// <summary>
    ///     Determines whether the <see cref="SubPathCollection" /> contains the specified subpath.
    /// </summary>
    /// <param name="item">The subpath to locate in the collection.</param>
    /// <returns>
    ///     true if the <see cref="SubPathCollection" /> contains the specified subpath; otherwise, false.
    /// </returns>
    public bool Contains(SubPath item) => collection.Contains(item);

    /// <summary>
    ///     Copies the elements of the <see cref="SubPathCollection" /> to a SubPath[], starting at a particular array index.
    /// </summary>
    /// <param name="array">
    ///     The one-dimensional System.Collections.Generic.SubPath[] that is the destination of the elements
    ///     copied from <see cref="SubPathCollection" />. The array must have zero-based indexing.
    /// </param>
    /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
    public void CopyTo(SubPath[] array, int arrayIndex)
    {
        foreach (var item in this)
        {
            array.SetValue(item, arrayIndex++);
        }
        // Notifies handlers even though the collection itself is not changed by the copy.
        ItemUpdated();
    }

    /// <summary>
    ///     Removes the specified subpath from the collection.
    /// </summary>
    /// <param name="item">The subpath to remove from the collection.</param>
    /// <returns>
    ///     true if the subpath is successfully removed; otherwise, false.
    ///     This method also returns false if the subpath was not found in the original collection.
    /// </returns>
    public bool Remove(SubPath item)
    {
        var result = collection.Remove(item);
        // Handlers are notified whether or not the item was found.
        ItemUpdated();
        return result;
    }

    /// <summary>
    ///     Gets the number of items contained in the <see cref="SubPathCollection" />.
    /// </summary>
    /// <returns>
    ///     The number of items contained in the SubPathCollection.
    /// </returns>
    public int Count => collection.Count;

    /// <summary>
    ///     Gets a value of subpath by index.
    /// </summary>
    /// <value>
    ///     The value of element.
    /// </value>
    /// <param name="index">The index of the element.</param>
    /// <exception cref="System.ArgumentException"><paramref name="index" /> must be one or greater.</exception>
    /// <exception cref="System.ArgumentException">
    ///     <paramref name="index" /> is larger than the number of element in the
    ///     project.
    /// </exception>
    /// <exception cref="System.IndexOutOfRangeException">The element at specified index does not have parent project.</exception>
    public SubPath this[int index]
    {
        get
        {
            // Indexing is one-based: valid values run from 1 to Count, so for three items index 3
            // reads the last element.
            if (index <= 0 || index > collection.Count)
            {
                throw new ArgumentException("index");
            }
            // The access check receives the one-based index before the element is returned.
            collection[index - 1].CheckMemberAccessByIndexer(index);
            return collection[index - 1];
        }
    }

    bool ICollection<SubPath>.IsReadOnly => false;

    void ItemUpdated() 
    {
        // The field is read once, so a handler removed on another thread between the check and the
        // call can still be invoked once with this snapshot.
        var handler = collectionModified;
        if (handler != null)
        {
            handler(this, EventArgs.Empty);
        }
    }

    private sealed class SubPathEnumerator : IEnumerator<SubPath>
    {
        private readonly IEnumerator<SubPath> enumerator;

        int index;

        public SubPathEnumerator(List<SubPath> list)
        {
            enumerator = list.GetEnumerator();
        }

        public bool MoveNext()
        {
            // On the first call there is no current element yet, so the check is skipped.
            if (index > 0)
            {
                // Checks the element just passed using its one-based position; after one advance
                // index is 1, so position 1 is checked.
                enumerator.Current.CheckMemberAccessByIndexer(index);
            }
            index++;
            return enumerator.MoveNext();
        }

        public void Reset()
        {
            enumerator.Reset();
            index = 0;
        }

        public SubPath Current
        {
            get
            {
                SubPath result;

                // Position passed is index, matching the check in MoveNext.
                enumerator.Current.CheckMemberAccessByIndexer(index);
                result = enumerator.Current;
                
                return result;
            }
        }

        /// <summary>
        /// The non-generic Current skips the access check.
        /// </summary>
        object IEnumerator.Current => enumerator.Current;

        public void Dispose()
        {
        }
    }
}
