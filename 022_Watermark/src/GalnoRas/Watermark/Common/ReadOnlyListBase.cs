using GalnoRas.Watermark.Internal;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Watermark.Common
{
    /// <summary>
    /// Represents an abstraction over the inner read only collection.
    /// </summary>
    /// <typeparam name="T">The type of elements in the list.</typeparam>
    public abstract class ReadOnlyListBase<T> : IPageList<T>, IList, IList<T>
    {
        #region fields & ctors
        /// <summary>
        /// Backing store for every list built on this class. The public surface never changes it,
        /// and only InnerAdd adds to it.
        /// </summary>
        private List<T> list;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlyListBase{T}"/> class.
        /// </summary>
        protected internal ReadOnlyListBase()
        {
            this.list = new List<T>();
        }
        #endregion

        #region public properties
        /// <summary>
        /// See <see cref="ICollection{T}.Count"/>.
        /// </summary>
        /// <value>
        /// <see cref="ICollection{T}.Count"/>
        /// </value>
        public virtual int Count
        {
            get { return this.list.Count; }
        }

        #endregion

        #region ICollection members

        bool ICollection.IsSynchronized
        {
            get { return ((ICollection)this.list).IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            get { return ((ICollection)this.list).SyncRoot; }
        }

        bool IList.IsReadOnly
        {
            // Routes through the virtual IsReadOnly, so a subclass that reports false is also seen
            // that way through the non-generic IList.
            get { return this.IsReadOnly; }
        }

        /// <summary>
        /// Gets the value indicating whether list can be modified.
        /// </summary>
        public virtual bool IsReadOnly => true;

        /// <summary>
        /// Reports the inner List&lt;T&gt; value, which is false, even though Add and Insert always
        /// throw here.
        /// </summary>
        bool IList.IsFixedSize
        {
            get { return ((IList)this.list).IsFixedSize; }
        }

        #endregion ICollection members

        /// <summary>
        /// Returns the live inner list, not a copy, so a caller that changes it changes this
        /// collection.
        /// </summary>
        internal List<T> GetItems()
        {
            return this.list;
        }

        #region IList members

        /// <summary>
        /// Gets element at the specified index.
        /// </summary>
        /// <value>
        /// The element at the specified index.
        /// </value>
        public virtual T this[int index]
        {
            get { return this.GetItems()[index]; }
        }

        T IList<T>.this[int index]
        {
            get { return this[index]; }
            // Replacing an element always throws, even in subclasses whose IsReadOnly is false.
            set { throw new NotSupportedException(); }
        }

        object IList.this[int index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)this.GetItems()).CopyTo(array, index);
        }

        #endregion

        #region ICollection members

        int IList.Add(object value)
        {
            throw new NotSupportedException();
        }

        void ICollection<T>.Add(T item)
        {
            throw new NotSupportedException();
        }

        bool IList.Contains(object value)
        {
            // The cast throws for a value that is not a T instead of returning false.
            return this.Contains((T)value);
        }

        /// <summary>
        /// Determines whether collection contains specified element.
        /// </summary>
        /// <param name="item">The element.</param>
        /// <returns>
        /// <see langword="true" /> if collection contains element with the specified value; otherwise, <see langword="false" />.
        /// </returns>
        public virtual bool Contains(T item)
        {
            return this.GetItems().Contains(item);
        }

        void ICollection<T>.Clear()
        {
            throw new NotSupportedException();
        }

        void IList.Clear()
        {
            throw new NotSupportedException();
        }

        void ICollection<T>.CopyTo(T[] array, int arrayIndex)
        {
            this.GetItems().CopyTo(array, arrayIndex);
        }

        bool ICollection<T>.Remove(T item)
        {
            throw new NotSupportedException();
        }

        void IList.Remove(object value)
        {
            throw new NotSupportedException();
        }

        int IList.IndexOf(object value)
        {
            // Same cast rule as Contains: a value of another type throws rather than giving -1.
            return IndexOf((T)value);
        }

        /// <summary>
        /// Searches for the specified object and returns the zero-based index
        /// of the first occurrence within the collection.
        /// </summary>
        /// <param name="item">The object.</param>
        /// <returns>
        /// The zero-based index of the first occurrence of value within the
        /// collection, if found; otherwise, -1.
        /// </returns>
        public virtual int IndexOf(T item)
        {
            return this.GetItems().IndexOf(item);
        }

        void IList.Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        void IList<T>.Insert(int index, T item)
        {
            throw new NotSupportedException();
        }

        void IList.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        void IList<T>.RemoveAt(int index)
        {
            throw new NotSupportedException();
        }

        #endregion ICollection members

        #region IEnumerator members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="IEnumerator{T}"/> that can be used to iterate
        /// through the collection.
        /// </returns>
        public virtual IEnumerator<T> GetEnumerator()
        {
            // Boxes the List<T> enumerator, so changing the list while enumerating makes the next
            // MoveNext throw.
            return (IEnumerator<T>)this.GetItems().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// The only way items enter the list. There is no duplicate check, so the same item can be
        /// added twice.
        /// </summary>
        internal virtual void InnerAdd(T item)
        {
            this.GetItems().Add(item);
        }

        #endregion
    }
}
