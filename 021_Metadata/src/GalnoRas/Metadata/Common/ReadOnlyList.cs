using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Common
{
    /// <summary>
    /// Implements read-only list that can be edited internally.
    /// </summary>
    public class ReadOnlyList<T> : IReadOnlyList<T>, IEnumerable<T>, IEnumerable, IList, ICollection, IList<T>, ICollection<T>
    {
        #region Fields

        /// <summary>
        /// The generic list that holds items internally.
        /// </summary>
        private List<T> list;

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new empty instance of the <see cref="ReadOnlyList{T}"/> class.
        /// </summary>
        internal ReadOnlyList()
        {
            // Always starts with an empty list. Content is changed only through the internal
            // methods at the end of this class.
            this.SetList(new List<T>());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the number of elements contained in the read-only list.
        /// </summary>
        public int Count { get { return List.Count; } }
        /// <summary>
        /// Delegates to the inner List&lt;T&gt;, so it reports the list's own synchronization state
        /// and lock object.
        /// </summary>
        bool ICollection.IsSynchronized { get { return ((ICollection)List).IsSynchronized; } }
        object ICollection.SyncRoot { get { return ((ICollection)List).SyncRoot; } }
        bool IList.IsReadOnly { get { return IsReadOnly; } }
        /// <summary> 
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        public bool IsReadOnly
        {
            // Always true for callers, even though the library can still change the contents
            // internally.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The inner List&lt;T&gt; reports false here, although every public change through IList
        /// throws.
        /// </summary>
        bool IList.IsFixedSize { get { return ((IList)List).IsFixedSize; } }

        /// <summary>
        /// Gets the inner generic list.
        /// </summary>
        private List<T> List { get { return this.list; } }

        private void SetList(List<T> list) { this.list = list; }

        #endregion

        #region Methods and operators

        #region Interfaces implementation

        #region IReadOnlyList

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        /// <exception cref="T:System.ArgumentOutOfRangeException">
        /// <paramref name="index"/> value is outside of the list boundaries.
        /// </exception>
        /// <returns> The value that indexed element holds. </returns>
        public T this[int index] { get { return List[index]; } }

        #endregion

        #region IList

        /// <summary>
        /// Both indexer setters throw, so writes through either interface fail even though
        /// IsFixedSize is false.
        /// </summary>
        T IList<T>.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }

        object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)List).CopyTo(array, index);
        }
        int IList.Add(object value) { throw new NotSupportedException(); }

        void ICollection<T>.Add(T item) { throw new NotSupportedException(); }
        /// <summary>
        /// The argument is cast to T, so an object of another type, or null when T is a value type,
        /// throws instead of returning false.
        /// </summary>
        bool IList.Contains(object value) { return Contains((T)value); }

        /// <summary>
        /// Determines whether an element is in the <see cref="ReadOnlyList{T}"/>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="ReadOnlyList{T}"/>.</param>
        /// <returns> True if item is found in the <see cref="ReadOnlyList{T}"/>; otherwise, false. </returns>
        public bool Contains(T item)
        {
            return List.Contains(item);
        }

        void ICollection<T>.Clear() { throw new NotSupportedException(); }
        void IList.Clear() { throw new NotSupportedException(); }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            List.CopyTo(array, arrayIndex);
        }
        bool ICollection<T>.Remove(T item) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }

        /// <summary>
        /// Same cast as Contains, with the same behaviour for a value of the wrong type.
        /// </summary>
        int IList.IndexOf(object value) { return IndexOf((T)value); }
        /// <summary>
        /// Determines the index of a specific item in the <see cref="ReadOnlyList{T}"/>.
        /// </summary>
        /// <param name="item">The object to locate in the <see cref="ReadOnlyList{T}"/>.</param>
        /// <returns> The index of item if found in the list; otherwise, -1. </returns>
        public int IndexOf(T item)
        {
            return List.IndexOf(item);
        }

        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList<T>.Insert(int index, T item) { throw new NotSupportedException(); }
        void IList.RemoveAt(int index) { throw new NotSupportedException(); }
        void IList<T>.RemoveAt(int index) { throw new NotSupportedException(); }

        #endregion

        #region IEnumerable

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="ReadOnlyList{T}"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="System.Collections.Generic.IEnumerator{T}"/> for the <see cref="ReadOnlyList{T}"/>.
        /// </returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Boxes the List<T> enumerator. A change made through the internal methods during
            // enumeration makes it throw on the next move.
            return (IEnumerator<T>)List.GetEnumerator();
        }

        #endregion

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        #endregion

        #region internal runtime only

        /// <summary>
        /// The internal methods are the only way to change the contents. Callers see the change
        /// live, because no copy is taken.
        /// </summary>
        internal void AddItem(T item)
        {
            List.Add(item);
        }
        internal void RemoveItemAt(int index)
        {
            List.RemoveAt(index);
        }
        internal void AddItems(IEnumerable<T> collection)
        {
            List.AddRange(collection);
        }
        /// <summary>
        /// A null collection leaves the list unchanged. Afterwards the list holds the same distinct
        /// elements as the collection. Kept items stay in their old order, and new ones are
        /// appended in the collection's order.
        /// </summary>
        internal void SynchronizeWith(ICollection<T> collection)
        {
            if (collection != null)
            {
                // Walks backwards so that RemoveAt does not shift the indices still to be visited.
                for (int i = List.Count - 1; i >= 0; i--)
                {
                    if (!collection.Contains(List[i]))
                    {
                        List.RemoveAt(i);
                    }
                }

                foreach (var element in collection)
                {
                    // Adds each missing element only once, even if the collection contains it
                    // several times. Duplicates already in the list that the collection still
                    // contains are kept.
                    if (!List.Contains(element))
                    {
                        List.Add(element);
                    }
                }
            }
        }

        #endregion runtime only

        #endregion
    }

}
