/*
 * An abstract growable array. Subclasses own the storage array through GetItems, SetItems and
 * AllocateItems, and expose each slot's integer through GetValueAt. This base keeps the logical
 * count in itemCount and builds search, insertion, removal and capacity management on top. The
 * array length is the capacity, and only the first itemCount slots are live. The search methods
 * assume GetValueAt is ascending over the searched range.
 */
using System;

namespace Aspose.Cells
{
    /// <summary>
    /// 可擴充陣列。
    /// </summary>
    internal abstract class ObjectCollectionBase : ISheetIndex
    {
        /// <summary>
        /// Number of live slots at the front of the storage array; the copies below move only this
        /// many.
        /// </summary>
        internal int itemCount = 0;

        /// <summary>
        /// Growth size used by EnsureCapacity; a negative value means double the current length
        /// instead.
        /// </summary>
        internal int capacityHint = -1;

        protected ObjectCollectionBase()
        {
        }

        /// <summary>
        /// 獲取指定位置的元素值。
        /// </summary>
        /// <returns>元素值。</returns>
        public abstract int GetValueAt(int index);

        /// <summary>
        /// 獲取儲存陣列。
        /// </summary>
        /// <returns>儲存陣列。</returns>
        protected abstract object[] GetItems();

        /// <summary>
        /// 設置容器。
        /// </summary>
        /// <param name="arr">陣列。</param>
        protected abstract void SetItems(object[] arr);

        /// <summary>
        /// 獲取新容器。
        /// </summary>
        /// <param name="len">新容器大小。</param>
        protected abstract object[] AllocateItems(int len);

        public int Count
        {
            get { return itemCount; }
        }

        /// <summary>
        /// Returns an IntArrayEnumerator built over this collection.
        /// </summary>
        public IAttemptTracker Sheet()
        {
            return new IntArrayEnumerator(this);
        }

        public bool IsHidden
        {
            get { return true; }
        }

        /// <summary>
        /// Builds a new array of length itemCount holding each live slot's value from GetValueAt.
        /// </summary>
        public virtual int[] Columns()
        {
            var values = new int[itemCount];
            for (var i = 0; i < values.Length; i++) values[i] = GetValueAt(i);
            return values;
        }

        /// <summary>
        /// Returns the index of value when found. Otherwise, on the inline path, it returns minus
        /// the insertion point minus one: with values 10, 20, 30, searching 25 gives -3 (insertion
        /// point 2) and searching 5 gives -1.
        /// </summary>
        public virtual int BinarySearch(int value)
        {
            var count = itemCount;
            if (count < 1) return -1;
            // More than four items are handed to BinarySearchHelper; up to four are compared one
            // by one.
            if (count > 4) return BinarySearchHelper.Search(this, value, 0, itemCount - 1);
            var current = GetValueAt(0);
            if (value < current) return -1;
            if (value == current) return 0;
            if (count == 1) return -2;
            current = GetValueAt(1);
            if (value < current) return -2;
            if (value == current) return 1;
            if (count == 2) return -3;
            current = GetValueAt(2);
            if (value < current) return -3;
            if (value == current) return 2;
            if (count == 3) return -4;
            current = GetValueAt(3);
            if (value < current) return -4;
            if (value == current) return 3;
            return -5;
        }

        /// <summary>
        /// Searches the inclusive range start..end; a negative start means 0 and a negative end
        /// means the last item. Example: for range 2..5 with value between items 3 and 4, slots 2,
        /// 3 and 4 are probed and the result is -5, insertion point 4.
        /// </summary>
        public virtual int BinarySearchRange(int value, int start, int end)
        {
            var length = itemCount;
            if (length < 1) return -1;
            // A start past the end returns -length - 1, the insertion point after all items,
            // without reading any value.
            if (start < 0)
                start = 0;
            else if (start >= length) return -length - 1;
            if (end < 0) end = length - 1;
            // length now holds the range size, so range 2..5 counts 4 items and is searched
            // inline.
            length = end - start + 1;
            if (length > 4) return BinarySearchHelper.Search(this, value, start, end);
            var current = GetValueAt(start);
            if (value < current) return -start - 1;
            if (value == current) return start;
            if (length == 1) return -start - 2;
            start++;
            current = GetValueAt(start);
            if (value < current) return -start - 1;
            if (value == current) return start;
            if (length == 2) return -start - 2;
            start++;
            current = GetValueAt(start);
            if (value < current) return -start - 1;
            if (value == current) return start;
            if (length == 3) return -start - 2;
            // Only a four-item range reaches this point; after two increments start is end - 1, so
            // this probe compares the last item.
            current = GetValueAt(end);
            if (value < current) return -end - 1;
            if (value == current) return end;
            return -end - 2;
        }

        /// <summary>
        /// Removes the absolute value of delta items by sliding the tail left, and lowers itemCount
        /// by that amount. Where the removed block sits depends on the sign of delta.
        /// </summary>
        public virtual void ShiftRange(int index, int delta)
        {
            // Negative delta removes the items ending at index: count 10, index 3, delta -2 moves
            // items 4..9 to 2..7 and leaves count 8, dropping items 2 and 3.
            if (delta < 0)
            {
                index++;
                if (itemCount > index)
                {
                    Array.Copy(GetItems(), index, GetItems(), index + delta, itemCount - index);
                }

                itemCount += delta;
            }
            else
            {
                // Positive delta removes the items starting at index: count 10, index 3, delta 2
                // moves items 5..9 to 3..7 and leaves count 8, dropping items 3 and 4.
                itemCount -= delta;
                if (itemCount > index)
                {
                    Array.Copy(GetItems(), index + delta, GetItems(), index, itemCount - index);
                }
            }
        }

        /// <summary>
        /// Removes the inclusive range start..end and returns how many items were removed; a
        /// negative end truncates the collection at start. Example: count 10, RemoveRange(2, 4)
        /// moves items 5..9 to 2..6, leaves count 7 and returns 3.
        /// </summary>
        public virtual int RemoveRange(int start, int end)
        {
            if (start < 0) start = 0;
            if (end < 0)
            {
                end = itemCount;
            }
            else
            {
                end++;
                // When end reaches past the last item there is no tail to move, and only the count
                // drops.
                if (itemCount > end)
                {
                    Array.Copy(GetItems(), end, GetItems(), start, itemCount - end);
                }
            }

            end -= start;
            itemCount -= end;
            return end;
        }

        /// <summary>
        /// Uses the same bound rules as RemoveRange but changes nothing: (2, 4) gives 3 and (2, -1)
        /// gives itemCount - 2. end is not clamped to itemCount.
        /// </summary>
        public int CountInRange(int start, int end)
        {
            if (start < 0) start = 0;
            if (end < 0)
            {
                end = itemCount;
            }
            else
            {
                end++;
            }

            return end - start;
        }

        public virtual int GetCapacityHint()
        {
            return capacityHint;
        }

        public virtual void SetCapacityHint(int hint)
        {
            // A hint of 0 is ignored, so the hint can only change to a positive size or to a
            // negative value such as -1.
            if (hint != 0) capacityHint = hint;
        }

        /// <summary>
        /// 擴充容器至指定空間。
        /// </summary>
        /// <param name="size">目標大小。</param>
        public virtual void EnsureCapacity(int size)
        {
            // Grows only when storage is shorter than size, to the larger of size and either the
            // hint or the doubled length: length 16 with size 20 and hint -1 gives 32, hint 100
            // gives 100, and hint 18 gives 20.
            if (GetItems().Length < size)
            {
                var arr = AllocateItems(System.Math.Max(size, capacityHint < 0 ? GetItems().Length << 1 : capacityHint)); //左移bit
                Array.Copy(GetItems(), 0, arr, 0, itemCount);
                SetItems(arr);
            }
        }

        /// <summary>
        /// 清除数组。
        /// </summary>
        public virtual void ResetCapacity(int len)
        {
            // The count drops to zero in every case. Storage is replaced by a smaller array only
            // when len is at least 0 and shorter than the current length; otherwise the same array
            // is kept.
            itemCount = 0;
            if (len > -1 && len < GetItems().Length)
                SetItems(AllocateItems(len));
        }

        /// <summary>
        /// Shrinks storage to itemCount + size when it has more than force spare slots, and returns
        /// whether it did. force -1 or a negative size returns false without any change.
        /// </summary>
        public virtual bool TryReserve(int force, int size)
        {
            if (force == -1 || size < 0) return false;
            var arr = GetItems();
            // A force below -1 is a percentage of the current length: force -11 on length 200
            // means 10 percent, or 20 slots.
            if (force < -1) force = (int) ((arr.Length / 100f) * (-force - 1));
            if (arr.Length <= itemCount + force) return false;
            size += itemCount;
            // Example: length 200, count 50, force 20, size 10 passes both checks (200 > 70 and
            // 200 > 60), so storage becomes 60 slots and the method returns true.
            if (arr.Length <= size) return false;
            var n = AllocateItems(size);
            Array.Copy(arr, 0, n, 0, itemCount);
            SetItems(n);
            return true;
        }

        /// <summary>
        /// 向指定位置添加元素。
        /// </summary>
        /// <param name="index">元素位置。</param>
        /// <param name="obj">元素。</param>
        /// <returns>返回添加元素位置。</returns>
        public virtual int InsertItem(int index, object obj)
        {
            // A negative index appends at the end.
            if (index < 0) index = itemCount;
            var src = GetItems();
            if (itemCount == src.Length)
            {
                // Storage is full, so allocate double the count (16 when empty) and copy the head
                // and the shifted tail in one pass, leaving a gap at index.
                var dest = AllocateItems(itemCount > 0 ? itemCount << 1 : 16);
                if (index > 0) Array.Copy(src, 0, dest, 0, index);
                if (index < itemCount) Array.Copy(src, index, dest, index + 1, itemCount - index);
                SetItems(dest);
                src = dest;
            }
            else
            {
                if (index < itemCount)
                    Array.Copy(src, index, src, index + 1, itemCount - index);
            }

            src[index] = obj;
            itemCount++;
            return index;
        }

        /// <summary>
        /// 向指定位置添加元素。
        /// </summary>
        /// <param name="index">元素位置。</param>
        /// <param name="obj">數組。</param>
        /// <param name="offset">偏移量。</param>
        /// <param name="count">增加數量。</param>
        /// <returns>返回添加元素位置。</returns>
        public virtual int InsertRange(int index, object[] obj, int offset, int count)
        {
            if (index < 0) index = itemCount;
            var src = GetItems();
            // The new capacity is the larger of the needed size and double the length: length 16
            // holding 10 items plus 20 new ones gives 32, and plus 30 gives 40.
            if (itemCount + count > src.Length)
            {
                var dest = AllocateItems(Math.Max(itemCount + count, src.Length << 1));
                if (index > 0) Array.Copy(src, 0, dest, 0, index);
                if (index < itemCount) Array.Copy(src, index, dest, index + count, itemCount - index);
                SetItems(dest);
                src = dest;
            }
            else
            {
                if (index < itemCount)
                    Array.Copy(src, index, src, index + count, itemCount - index);
            }

            // The count items of obj starting at offset fill the gap opened at index, and that
            // index is returned.
            Array.Copy(obj, offset, src, index, count);
            itemCount += count;
            return index;
        }
    }
}
