using GalnoRas.Watermark.Internal;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GalnoRas.Watermark.Common
{
    /// <summary>
    /// Represents an abstraction over a standard generic list that allows only remove.
    /// </summary>
    /// <typeparam name="T">The type of elements in the list.</typeparam>
    public abstract partial class RemoveOnlyListBase<T> : ReadOnlyListBase<T>, IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable, IList, ICollection
    {
        #region ICollection and IList members

        /// <summary>
        /// Gets a value indicating whether list can be modified.
        /// </summary>
        public override bool IsReadOnly => false;

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public void Clear()
        {
            // Checked before any OnItemRemoving call, so a throw here leaves every item unnotified
            // and the list unchanged.
            ContentWatermarkRegistry.ThrowIfReadOnly();
            // Walks from the last item to the first, so hooks see items in reverse order. All
            // hooks run before the list is emptied, so if one throws, nothing is removed.
            for (int index = this.GetItems().Count - 1; index >= 0; --index)
            {
                this.OnItemRemoving(this.GetItems()[index]);
            }
            this.GetItems().Clear();
        }

        /// <summary>
        /// Removes the object.
        /// </summary>
        /// <param name="item">The object.</param>
        public bool Remove(T item)
        {
            ContentWatermarkRegistry.ThrowIfReadOnly();
            // Keeps OnItemRemoving from running for an item that is not in the list. Only the
            // first equal occurrence is removed.
            if (this.GetItems().Contains(item))
            {
                this.OnItemRemoving(item);
                return this.GetItems().Remove(item);
            }

            return false;
        }

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">The object index.</param>
        public void RemoveAt(int index)
        {
            ContentWatermarkRegistry.ThrowIfReadOnly();
            // An out-of-range index throws from the indexer before the hook runs.
            this.OnItemRemoving(this.GetItems()[index]);
            this.GetItems().RemoveAt(index);
        }

        #endregion

        #region Explicit interface implementations

        void ICollection<T>.Clear()
        {
            this.Clear();
        }

        void IList.Clear()
        {
            this.Clear();
        }

        bool ICollection<T>.Remove(T item)
        {
            return this.Remove(item);
        }

        void IList.Remove(object value)
        {
            // A value that is not a T throws at the cast rather than being ignored.
            this.Remove((T)value);
        }

        void IList.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        void IList<T>.RemoveAt(int index)
        {
            this.RemoveAt(index);
        }

        #endregion
    }
}
