using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Collection of elements, which have bounds set.
    /// </summary>
    /// <typeparam name="T">Type of collection item.</typeparam>
    public class BoundsCheckableList<T> : IList<T> where T : IBoundsCheckableItem
    {
        private BoundsCheckMode _boundsCheckMode;
        private double _containerWidth;
        /// <summary>
        /// Only Add applies the bounds check. Insert and the indexer store items without checking.
        /// </summary>
        protected readonly List<T> Items = new List<T>();
        private double _containerHeight;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundsCheckableList<T>"/> class.
        /// </summary>
        public BoundsCheckableList() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BoundsCheckableList<T>"/> class.
        /// </summary>
        /// <param name="boundsCheckMode">Bounds cehck mode.</param>
        /// <param name="containerWidth">Container width.</param>
        /// <param name="containerHeight">Container height.</param>
        public BoundsCheckableList(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
        {
            // Width and height must be set before _setCheckMode, because it validates them.
            _containerWidth = containerWidth;
            _containerHeight = containerHeight;
            _setCheckMode(boundsCheckMode);
        }

        /// <summary>
        /// Adds an item to the collection in accordance with <see cref="BoundsCheckableList<T>.BoundsCheckMode"/>.
        /// </summary>
        public void Add(T item)
        {
            if (_boundsCheckMode == BoundsCheckMode.None)
            {
                Items.Add(item);
                return;
            }

            if (_boundsCheckMode == BoundsCheckMode.ThrowExceptionIfDoesNotFit)
            {
                // A null item skips the bounds check and is added.
                if (item == null || item.CheckBounds(_containerWidth, _containerHeight))
                {
                    Items.Add(item);
                }
                else
                {
                    throw new BoundsOutOfRangeException("item", _containerWidth, _containerHeight);
                }
            }
            else
            {
                // Any mode other than None and ThrowExceptionIfDoesNotFit is rejected, and the
                // item is not added.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="IEnumerator<T>"/> that can be used to iterate through the collection.</returns>
        public IEnumerator<T> GetEnumerator()
        {
            // Casting List<T>.Enumerator to the interface boxes the struct.
            return (IEnumerator<T>)this.Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Removes all items from the collection.
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Determines whether the collection contains a specific value.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>true if the object is found in the collection;
        /// otherwise, false.</returns>
        public bool Contains(T item)
        {
            return Items.Contains(item);
        }

        /// <summary>
        /// Copies the entire collection to a compatible one-dimensional array,
        /// starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">
        /// The array.
        /// </param>
        /// <param name="arrayIndex">
        /// The array index.
        /// </param>
        public void CopyTo(T[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes the first occurrence of a specific object from the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// True if item is successfully removed;
        /// otherwise, false.  This method also returns
        /// false if item was not found in the collection.
        /// </returns>
        public bool Remove(T item)
        {
            return Items.Remove(item);
        }

        /// <summary>
        /// Gets the number of elements contained in the collection.
        /// </summary>
        public int Count
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Determines the index of a specific item in the collection.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The index of item if found in the list; otherwise, -1.</returns>
        public int IndexOf(T item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// Inserts an item to the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which item should be inserted.</param>
        /// <param name="item">The item.</param>
        public void Insert(int index, T item)
        {
            Items.Insert(index, item);
        }

        /// <summary>
        /// Removes the collection item at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the item to remove.</param>
        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the <see cref="T"/> at the specified index.
        /// </summary>
        /// <value></value>
        public T this[int index]
        {
            get { return Items[index]; }
            set { Items[index] = value; }
        }

        /// <summary>
        /// Updates the bounds check mode <see cref="BoundsCheckableList<T>.BoundsCheckMode"/>.
        /// </summary>
        /// <param name="boundsCheckMode">Bounds cehck mode.</param>
        /// <param name="containerWidth">Container width.</param>
        /// <param name="containerHeight">Container height.</param>
        public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
        {
            // The size must be stored before the mode is validated against it.
            var oldWidth = _containerWidth;
            var oldHeight = _containerHeight;
            _containerWidth = containerWidth;
            _containerHeight = containerHeight;

            try
            {
                _setCheckMode(boundsCheckMode);
            }
            catch (ArgumentOutOfRangeException)
            {
                _containerWidth = oldWidth;
                _containerHeight = oldHeight;
                throw;
            }
        }

        /// <summary>
        /// Updates the bounds check mode <see cref="BoundsCheckableList<T>.BoundsCheckMode"/>.
        /// </summary>
        public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode)
        {
            // Keeps the previous width and height. It throws if they were never set above zero and
            // the mode is not None.
            _setCheckMode(boundsCheckMode);
        }

        private void _setCheckMode(BoundsCheckMode checkMode)
        {
            // The mode is assigned only after validation, so the previous mode stays in effect
            // when validation throws.
            if (checkMode != BoundsCheckMode.None)
            {
                // Zero or a negative value counts as unset. This is checked only when the mode is
                // not None.
                if (_containerWidth <= 0d)
                {
                    throw new ArgumentOutOfRangeException("containerWidth", "Container width is not set.");
                }

                if (_containerHeight <= 0d)
                {
                    throw new ArgumentOutOfRangeException("containerHeight", "Container height is not set.");
                }
            }

            _boundsCheckMode = checkMode;
        }
    }
}
