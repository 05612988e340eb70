using DraneZo.Drawing;
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// List of bounds-checkable items
    /// </summary>
    public class BoundsCheckableList : List<Shape>
    {
        /// <summary>
        /// List of items
        /// </summary>
        protected readonly List<IBoundsCheckableItem> Items = new List<IBoundsCheckableItem>();
        private BoundsCheckMode boundsCheckMode;
        private double containerWidth;
        private double containerHeight;

        /// <summary>
        /// Initializes a new instance of <see cref="BoundsCheckableList"/>
        /// </summary>
        public BoundsCheckableList()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of <see cref="BoundsCheckableList"/>
        /// </summary>
        /// <param name="boundsCheckMode">Bound check mode</param>
        /// <param name="containerWidth">Width of the container</param>
        /// <param name="containerHeight">Height of the container</param>
        public BoundsCheckableList(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
        {
            // Sizes are stored before the mode is applied because UpdateBoundsCheckModeInternal
            // validates these fields.
            this.containerWidth = containerWidth;
            this.containerHeight = containerHeight;
            UpdateBoundsCheckModeInternal(boundsCheckMode);
        }

        /// <summary>
        /// Adds the specified item
        /// </summary>
        /// <param name="item">The item</param>
        public void Add(IBoundsCheckableItem item)
        {
            // In None mode any item, null included, is stored without a size check.
            if (boundsCheckMode == BoundsCheckMode.None)
            {
                Items.Add(item);
            }
            else if (boundsCheckMode == BoundsCheckMode.ThrowExceptionIfDoesNotFit)
            {
                // A null item skips CheckBounds and is stored. A false result throws and leaves
                // the list unchanged.
                if (item == null || item.CheckBounds(containerWidth, containerHeight))
                {
                    Items.Add(item);
                }
                else
                {
                    throw new BoundsOutOfRangeException("shape size out of bound", containerWidth, containerHeight);
                }
            }
            else
            {
                // Any mode other than None or ThrowExceptionIfDoesNotFit adds nothing and throws.
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns>Returns the enumerator</returns>
        public IEnumerator<IBoundsCheckableItem> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        /// <summary>
        /// Removes all items from the <see cref="BoundsCheckableList"/>
        /// </summary>
        public void Clear()
        {
            Items.Clear();
        }

        /// <summary>
        /// Determines whether the <see cref="BoundsCheckableList"/> contains a specific item
        /// </summary>
        /// <param name="item">The item</param>
        /// <returns>true if item is found in the <see cref="BoundsCheckableList"/>; otherwise, false.</returns>
        public bool Contains(IBoundsCheckableItem item)
        {
            return Items.Contains(item);
        }

        /// <summary>
        /// Copies the <see cref="BoundsCheckableList"/> to the specified array
        /// </summary>
        /// <param name="array">The array</param>
        /// <param name="arrayIndex">The array index</param>
        public void CopyTo(IBoundsCheckableItem[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Removes item from the <see cref="BoundsCheckableList"/>
        /// </summary>
        /// <param name="item">The item</param>
        /// <returns>true if item is removed from the <see cref="BoundsCheckableList"/>; otherwise, false.</returns>
        public bool Remove(IBoundsCheckableItem item)
        {
            return Items.Remove(item);
        }

        /// <summary>
        /// Gets the number of items in the <see cref="BoundsCheckableList"/>
        /// </summary>
        public int Count => Items.Count;

        /// <summary>
        /// Gets a value indicating whether the list is read-only
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Returns the index of specified item
        /// </summary>
        /// <param name="item">The item</param>
        /// <returns>Returns the index</returns>
        public int IndexOf(IBoundsCheckableItem item)
        {
            return Items.IndexOf(item);
        }

        /// <summary>
        /// Inserts the specified item
        /// </summary>
        /// <param name="index">The index</param>
        /// <param name="item">The item</param>
        public void Insert(int index, IBoundsCheckableItem item)
        {
            // Only Add runs the bounds check, so an item inserted here is stored whatever its
            // size.
            Items.Insert(index, item);
        }

        /// <summary>
        /// Removes the item at the specified index
        /// </summary>
        /// <param name="index">The index</param>
        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }

        /// <summary>
        /// Gets or sets the <see cref="IBoundsCheckableItem"/> at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>Returns <see cref="IBoundsCheckableItem"/></returns>
        public IBoundsCheckableItem this[int index]
        {
            get
            {
                return Items[index];
            }
            set
            {
                // Items stored through the indexer are not bounds-checked.
                Items[index] = value;
            }
        }

        /// <summary>
        /// Updates the bound check info
        /// </summary>
        /// <param name="boundsCheckMode">Bounds check mode</param>
        /// <param name="containerWidth">The container width</param>
        /// <param name="containerHeight">The container height</param>
        public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
        {
            // Sizes are assigned first so the validation below sees the new values.
            var oldWidth = this.containerWidth;
            var oldHeight = this.containerHeight;
            this.containerWidth = containerWidth;
            this.containerHeight = containerHeight;
            try
            {
                UpdateBoundsCheckModeInternal(boundsCheckMode);
            }
            catch (ArgumentOutOfRangeException)
            {
                this.containerWidth = oldWidth;
                this.containerHeight = oldHeight;
                throw;
            }
        }
        
        /// <summary>
        /// Updates the bound check mode.
        /// </summary>
        /// <param name="boundsCheckMode">The bounds check mode.</param>
        public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode)
        {
            // Keeps the current container sizes, so switching away from None throws unless both
            // sizes are already above zero.
            UpdateBoundsCheckModeInternal(boundsCheckMode);
        }

        /// <summary>
        /// Updates the bounds check mode and validates the container size
        /// </summary>
        /// <param name="boundsCheckMode">The bounds check mode.</param>
        private void UpdateBoundsCheckModeInternal(BoundsCheckMode boundsCheckMode)
        {
            // The mode is stored after the size check, so a throw leaves the previous mode in
            // place. Items already in the list are never rechecked.
            if (boundsCheckMode != BoundsCheckMode.None)
            {
                // Zero and negative sizes are rejected, e.g. width 0 with height 10 throws for
                // containerWidth. NaN passes, since comparisons with NaN are false.
                if (containerWidth <= 0)
                {
                    throw new ArgumentOutOfRangeException("containerWidth","containerWidth must be greater than zero");
                }
                else if (containerHeight <= 0)
                {
                    throw new ArgumentOutOfRangeException("containerHeight", "containerHeight must be greater than zero");
                }
            }
            this.boundsCheckMode = boundsCheckMode;
        }
    }
}
