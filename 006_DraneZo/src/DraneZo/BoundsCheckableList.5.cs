/*
 * Wraps a List<T> as an IList<T> whose Add can refuse items that do not fit a container of a given
 * width and height. Under BoundsCheckMode.ThrowExceptionIfDoesNotFit the check runs through each
 * item's CheckBounds. Under None items are added as given, and any other mode makes Add throw
 * NotSupportedException. Every mode change goes through SetBoundsCheckMode, which requires
 * positive container sizes for any mode other than None. The remaining members pass straight to
 * the inner list.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    public class BoundsCheckableList<T> : IList<T> where T : IBoundsCheckableItem
    {
        /// <summary>
        /// Subclasses reach the stored items directly, which skips the check in Add.
        /// </summary>
        protected readonly List<T> Items = new List<T>();

        public BoundsCheckableList()
        {
        }

        public BoundsCheckableList(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
        {
            _containerWidth = containerWidth;
            _containerHeight = containerHeight;
            // Sizes are stored before the mode so the validation sees them; e.g. width 0 with
            // ThrowExceptionIfDoesNotFit makes this constructor throw ArgumentOutOfRangeException.
            SetBoundsCheckMode(boundsCheckMode);
        }

        public void Add(T item)
        {
            if (_boundsCheckMode == BoundsCheckMode.None)
            {
                Items.Add(item);
                return;
            }

            if (_boundsCheckMode == BoundsCheckMode.ThrowExceptionIfDoesNotFit)
            {
                // A null item is added without checking. A non-null item must report through
                // CheckBounds that it fits the stored width and height; otherwise
                // BoundsOutOfRangeException carries both sizes and nothing is added.
                if (item == null || item.CheckBounds(_containerWidth, _containerHeight))
                {
                    Items.Add(item);
                }
                else
                {
                    throw new BoundsOutOfRangeException(StringTable.bbaj(1814504022), _containerWidth,
                        _containerHeight);
                }
            }
            else
            {
                throw new NotSupportedException();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The list's struct enumerator is boxed to the interface, and changing the list during
            // enumeration still invalidates it.
            return (IEnumerator<T>)Items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Clear()
        {
            Items.Clear();
        }

        public bool Contains(T item)
        {
            return Items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            Items.CopyTo(array, arrayIndex);
        }

        public bool Remove(T item)
        {
            return Items.Remove(item);
        }

        public int Count
        {
            get { return Items.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public int IndexOf(T item)
        {
            return Items.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            Items.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            Items.RemoveAt(index);
        }

        public T this[int index]
        {
            get { return Items[index]; }
            set { Items[index] = value; }
        }

        /// <summary>
        /// Updates bounds check mode with every invokation. Use with caution, when changing mode from None to something else.
        /// </summary>
        public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode, double containerWidth, double containerHeight)
        {
            // The old sizes are kept so a rejected call leaves the list as it was: with sizes
            // 100×50, a call with width -1 and a checking mode throws, restores 100×50 and keeps
            // the previous mode.
            var oldWidth = _containerWidth;
            var oldHeight = _containerHeight;
            _containerWidth = containerWidth;
            _containerHeight = containerHeight;
            try
            {
                SetBoundsCheckMode(boundsCheckMode);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                _containerWidth = oldWidth;
                _containerHeight = oldHeight;
                throw;
            }
        }

        /// <summary>
        /// Updates only bounds check mode.
        /// </summary>
        public void UpdateBoundsCheckMode(BoundsCheckMode boundsCheckMode)
        {
            // Validates the new mode against the sizes already stored, so switching to a checking
            // mode fails unless both stored sizes are positive.
            SetBoundsCheckMode(boundsCheckMode);
        }

        private void SetBoundsCheckMode(BoundsCheckMode boundsCheckMode)
        {
            // Only checking modes need positive sizes, and None accepts any stored values. Items
            // already in the list are not rechecked when the mode changes.
            if (boundsCheckMode != BoundsCheckMode.None)
            {
                if (_containerWidth <= 0)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.bbaj(1814503968),
                        StringTable.bbaj(1814503997));
                }

                if (_containerHeight <= 0)
                {
                    throw new System.ArgumentOutOfRangeException(StringTable.bbaj(1814503962),
                        StringTable.bbaj(1814504180));
                }
            }

            // Reached only after validation passes, so a throw above leaves the old mode in place.
            _boundsCheckMode = boundsCheckMode;
        }

        private BoundsCheckMode _boundsCheckMode;
        private double _containerHeight;
        private double _containerWidth;
    }
}
