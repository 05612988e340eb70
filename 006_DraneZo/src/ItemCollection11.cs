using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A thin IList wrapper over a private List, which keeps the items in insertion order, allows
/// duplicates and nulls, and never reports itself as read-only.
/// </summary>
internal sealed class ItemCollection11 : ServiceCollection, IList<TypeMapping2>
{
    /// <summary>
    /// The container
    /// </summary>
    private readonly List<TypeMapping2> container = new List<TypeMapping2>();

    /// <summary>
    /// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1" />.
    /// </summary>
    /// <returns>The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1" />.</returns>
    public int Count
    {
        get
        {
            return container.Count;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this instance is read only.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is read only; otherwise, <c>false</c>.
    /// </value>
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns><see cref="T:System.Collections.Generic.IEnumerator`1"/></returns>
    public IEnumerator<TypeMapping2> GetEnumerator()
    {
        return this.container.GetEnumerator();
    }

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns><see cref="T:System.Collections.Generic.IEnumerator`1"/></returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.GetEnumerator();
    }

    /// <summary>
    /// Gets or sets the <see cref="TypeMapping2"/> at the specified index.
    /// </summary>
    /// <value>
    /// The <see cref="TypeMapping2"/>.
    /// </value>
    /// <param name="index">The index.</param>
    public TypeMapping2 this[int index]
    {
        get
        {
            // An index below zero or at or beyond Count throws ArgumentOutOfRangeException, as
            // List does.
            return this.container[index];
        }

        set
        {
            this.container[index] = value;
        }
    }
    /// <summary>
    /// Adds to the end.
    /// </summary>
    /// <param name="item">The item.</param>
    void ICollection<TypeMapping2>.Add(TypeMapping2 item)
    {
        // Add is implemented explicitly, so callers must go through the ICollection or IList
        // interface to append an item.
        this.container.Add(item);
    }

    /// <summary>
    /// Clears this instance.
    /// </summary>
    public void Clear()
    {
        this.container.Clear();
    }

    /// <summary>
    /// Determines whether collection contains <paramref name="item" />.
    /// </summary>
    /// <param name="item">The element.</param>
    /// <returns>
    ///   <c>true</c> if [contains] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    public bool Contains(TypeMapping2 item)
    {
        // Uses default equality and scans the list in linear time.
        return this.container.Contains(item);
    }

    /// <summary>
    /// Copies to.
    /// </summary>
    /// <param name="array">The array.</param>
    /// <param name="arrayIndex">Zero-based index in array at which copying begins.</param>
    public void CopyTo(TypeMapping2[] array, int arrayIndex)
    {
        this.container.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Removes the specified item.
    /// </summary>
    /// <param name="item">The item.</param>
    public bool Remove(TypeMapping2 item)
    {
        // Removes only the first matching item and returns false when none is found.
        return this.container.Remove(item);
    }

    /// <summary>
    /// Returns the zero-based index of the first occurrence of an object <paramref name="item" /> in the collection.
    /// </summary>
    /// <param name="item">The object.</param>
    /// <returns>The zero-based index of the first occurrence of <paramref name="item" /> in the collection, if found; otherwise, -1.</returns>
    public int IndexOf(TypeMapping2 item)
    {
        return this.container.IndexOf(item);
    }

    /// <summary>
    /// Inserts into.
    /// </summary>
    /// <param name="index">The index.</param>
    /// <param name="item">The item.</param>
    public void Insert(int index, TypeMapping2 item)
    {
        // An index equal to Count appends the item; any index beyond Count throws.
        this.container.Insert(index, item);
    }

    /// <summary>
    /// Removes at.
    /// </summary>
    /// <param name="index">The index.</param>
    public void RemoveAt(int index)
    {
        // Later items move down one place, so indexes taken before this call become stale.
        this.container.RemoveAt(index);
    }
}
