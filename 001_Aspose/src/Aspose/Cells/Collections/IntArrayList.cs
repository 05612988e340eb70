/*
 * Growable lists of int and long values, two int and long lists kept sorted without duplicates,
 * index enumerators that yield -1 at the end, and a tri-state array whose slots are undefined,
 * true or false. The plain lists each hold a backing array plus a count. Slots past the count hold
 * leftover values, and several members hand out the backing array itself, so a caller can see and
 * change live data. The sorted lists use binary search to find where to insert. The tri-state
 * array picks one of three bit layouts by size when it is created.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Collections
{
    /// <summary>
    /// Walks a sequence of indexes. Reset must be called before the first Next, and Next returns -1
    /// once the sequence is used up, so a stored -1 cannot be told apart from the end.
    /// </summary>
    interface IIndexEnumerator
    {
        void Reset();
        int Next();
    }

    /// <summary>
    /// Enumerates the array slots from mStart up to, but not including, mEnd.
    /// </summary>
    class IndexEnumeratorOfArray : IIndexEnumerator
    {
        readonly int[] mArr;
        readonly int mStart;
        readonly int mEnd;
        int mPos;
        internal IndexEnumeratorOfArray(int[] arr)
        {
            this.mArr = arr;
            this.mStart = 0;
            this.mEnd = arr.Length;
        }
        internal IndexEnumeratorOfArray(int[] arr, int start, int end)
        {
            this.mArr = arr;
            this.mStart = start;
            this.mEnd = end;
        }

        public void Reset()
        {
            // Starts one before mStart so the first Next lands on mStart. Without this call mPos
            // keeps its default of 0, and the first Next reads slot 1.
            mPos = mStart - 1;
        }

        public int Next()
        {
            mPos++;
            if (mPos >= mEnd) return -1;
            return mArr[mPos];
        }
    }

    /// <summary>
    /// Enumerates an IIndexedList through GetIndex, using the count read at construction. Items
    /// added to the list later are not visited.
    /// </summary>
    class IndexEnumeratorOfIndexedList : IIndexEnumerator
    {
        readonly IIndexedList mList;
        readonly int mCount;
        int mPos;
        internal IndexEnumeratorOfIndexedList(IIndexedList list)
        {
            this.mList = list;
            this.mCount = list.Count;
        }

        public void Reset()
        {
            mPos = -1;
        }

        public int Next()
        {
            mPos++;
            if (mPos >= mCount) return -1;
            return mList.GetIndex(mPos);
        }

    }


    /// <summary>
    /// An array list of integer.
    /// </summary>
    internal class IntArrayList
    {
        #region Fields

        /// <summary>
        /// Backing array. Its length is the capacity, and only the first m_Count slots are valid.
        /// </summary>
        int[] m_Data;
        int m_Count;

        #endregion

        #region Cotr
        public IntArrayList(int capacity)
        {
            // A capacity of zero or less is replaced by 2, so the array is never empty.
            m_Data = new int[capacity > 0 ? capacity : 2];
            m_Count = 0;
        }
        public IntArrayList()
        {
            //Default size is 8
            m_Data = new int[8];
            m_Count = 0;
        }

        /// <summary>
        /// Adopts the caller's array as the backing store without copying, so later writes through
        /// either reference affect both. count must not exceed buffer.Length.
        /// </summary>
        public IntArrayList(int[] buffer, int count)
        {
            m_Count = count;
            m_Data = buffer;
        }

        public IntArrayList(int[] buffer)
        {
            m_Count = buffer.Length;
            m_Data = buffer;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the element count of list.
        /// </summary>
        public int Count
        {
            get { return m_Count; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adds an element.
        /// </summary>
        /// <param name="value">The element to add.</param>
        public void Add(int value)
        {
            // When full, the capacity doubles, or becomes 4 if the list is empty. For example, a
            // full list of 8 grows to 16 before the value is stored.
            if (m_Count >= m_Data.Length)
            {
                int[] newData = new int[m_Count == 0 ? 4 : m_Data.Length << 1];
                Array.Copy(m_Data, 0, newData, 0, m_Data.Length);
                m_Data = newData;
            }
            m_Data[m_Count++] = value;
        }

        public void Add(int[] values)
        {
            if (m_Count + values.Length > m_Data.Length)
            {
                // The new capacity is the count plus the larger of 1.5 times the added length and
                // the current count. For example, with count 10, capacity 12 and 5 values to add,
                // 15 > 12 gives 10 + max(7, 10) = 20 slots.
                int[] newData = new int[m_Count + Math.Max(values.Length + (values.Length >> 1), m_Count)];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
            Array.Copy(values, 0, m_Data, m_Count, values.Length);
            m_Count += values.Length;
        }

        public void Add(int[] values, int offset, int count)
        {
            // Uses the same growth rule as Add(int[]), but sized by count, and copies
            // values[offset .. offset+count).
            if (m_Count + count > m_Data.Length)
            {
                int[] newData = new int[m_Count + Math.Max(count + (count >> 1), m_Count)];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
            Array.Copy(values, offset, m_Data, m_Count, count);
            m_Count += count;
        }

        public void Add(IntArrayList values)
        {
            // Reads the other list's backing array directly, so only its first Count slots are
            // copied.
            Add(values.m_Data, 0, values.Count);
        }

        public int Capacity
        {
            get { return m_Data.Length; }
        }

        /// <summary>
        /// Gets or sets the element at the specified index.
        /// </summary>
        public int this[int index]
        {
            // Indexes the backing array directly. An index at or past Count but below Capacity
            // returns a leftover value and does not throw.
            get { return m_Data[index]; }
            set
            {
                m_Data[index] = value;
            }
        }

        internal int Pop()
        {
            // Popping an empty list throws instead of returning a sentinel.
            if (m_Count == 0)
            {
                throw new CellsException(ExceptionType.InvalidData, "No data in the stack");
            }
            int obj = m_Data[m_Count - 1];
            m_Count--;
            // Shrinks when less than a quarter of the capacity is in use, to the count plus a
            // quarter of it. For example, capacity 64 with 15 left gives 60 < 64, so the array
            // becomes 15 + 3 = 18 slots.
            if (m_Count > 0 && (m_Count << 2) < m_Data.Length)
            {
                int[] newData = new int[m_Count + (m_Count >> 2)];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
            return obj;
        }

        /// <summary>
        /// Unlike Pop, this never shrinks. It grows through EnsureCapacity, which doubles the
        /// required size.
        /// </summary>
        internal void Push(int value)
        {
            EnsureCapacity(1);
            m_Data[m_Count++] = value;
        }

        /// <summary>
        /// Drops the contents and swaps in a new 8-slot array. Clear keeps the array and only
        /// zeroes the count.
        /// </summary>
        internal void Reset()
        {
            m_Count = 0;
            m_Data = new int[8];
        }

        internal void Reset(int capacity)
        {
            m_Count = 0;
            m_Data = new int[capacity];
        }

        internal void Clear()
        {
            m_Count = 0;
        }

        /// <summary>
        /// Ensures the capacity of list.
        /// </summary>
        /// <param name="length">Capacity length.</param>
        internal void EnsureCapacity(int length)
        {
            // When growth is needed, the new capacity is twice the required size. For example,
            // count 8, capacity 8 and length 1 need 9, so 18 slots are allocated. Insert and Push
            // depend on this happening before they shift elements.
            int allocSize = m_Count + length;
            if (allocSize > m_Data.Length)
            {
                int[] newData = new int[allocSize << 1];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
        }

        /// <summary>
        /// Removes count elements starting at index by shifting the tail left. The range must lie
        /// within the list, and the slots past the new count keep stale values.
        /// </summary>
        internal void RemoveAt(int index, int count)
        {
            int copyIndex = index + count;
            if (copyIndex < m_Count)
                Array.Copy(m_Data, copyIndex, m_Data, index, m_Count - copyIndex);

            m_Count -= count;
        }

        internal void RemoveAt(int index)
        {
            RemoveAt(index, 1);
        }

        /// <summary>
        /// Removes in place every element greater than limit (when greaterOrLess is true) or less
        /// than limit (when false), keeping the order of the rest. The backward scan notes where a
        /// run of removable elements ends in copySrcIndex. When a kept element is reached, the tail
        /// is shifted left over the run. For example, [1,9,9,2,8] with limit 5 and true: the
        /// trailing 8 is cut by setting count to 4, then the run 9,9 is closed at index 0 by
        /// copying [2] to index 1, giving [1,2].
        /// </summary>
        internal void RemoveWithLimit(int limit, bool greaterOrLess)
        {
            var data = m_Data;
            int count = m_Count;
            int copySrcIndex = -1;
            for (int i = count - 1; i >= 0; i--)
            {
                if (((greaterOrLess == true) && (data[i] > limit))
                  | ((greaterOrLess == false) && (data[i] < limit)))
                {
                    if (copySrcIndex < 0) { copySrcIndex = i + 1; }
                    continue;
                }
                if (copySrcIndex > -1)
                {
                    // A run that reaches the current end needs no copy, because truncating count
                    // is enough.
                    if (count > copySrcIndex)
                    {
                        Array.Copy(data, copySrcIndex, data, i + 1, count - copySrcIndex);
                        count -= (copySrcIndex - i - 1);
                    }
                    else
                    {
                        count = i + 1;
                    }
                    copySrcIndex = -1;
                }

            }
            // A run still open after the loop starts at index 0, so the remaining tail is moved to
            // the front.
            if (copySrcIndex > -1)
            {
                Array.Copy(data, copySrcIndex, data, 0, count - copySrcIndex);
                count -= copySrcIndex;
            }
            m_Count = count;
        }

        /// <summary>
        /// Inserts a value to the specifed location of the list
        /// </summary>
        /// <param name="index">Insert location of the list.</param>
        /// <param name="value">The inserted value.</param>
        internal void Insert(int index, int value)
        {
            // Capacity is ensured before the shift, because the shift writes one slot past the
            // current count. index may equal Count to append.
            EnsureCapacity(1);
            if (index < m_Count)
                Array.Copy(m_Data, index, m_Data, index + 1, m_Count - index);
            m_Data[index] = value;
            m_Count++;
        }

        /// <summary>
        /// Inserts values to the specifed location of the list
        /// </summary>
        /// <param name="index">Insert location of the list.</param>
        /// <param name="values">The inserted values.</param>
        internal void Insert(int index, int[] values, int srcOffset, int length)
        {
            // Opens a gap of length slots at index and then copies values[srcOffset ..
            // srcOffset+length) into it.
            EnsureCapacity(length);
            if (index < m_Count)
                Array.Copy(m_Data, index, m_Data, index + length, m_Count - index);
            Array.Copy(values, srcOffset, m_Data, index, length);
            m_Count += length;
        }

        /// <summary>
        /// Shrinks the backing array to count + expand when at least limit slots are free, and
        /// returns whether it did. A limit below -1 means a percentage of capacity, so -11 is 10%.
        /// A limit of -1 means half the capacity, and a negative expand also means half. limit is
        /// raised to at least expand. For example, capacity 100, count 20, limit -1 and expand 10
        /// give limit 50, and 80 free slots are at least 50, so the array becomes 30 slots and true
        /// is returned.
        /// </summary>
        internal bool Trim(int limit, int expand)
        {
            if (limit < -1)
                limit = (int)(m_Data.Length * (-limit - 1) / 100f);
            else if (limit < 0)
                limit = m_Data.Length / 2;

            if (expand < 0)
                expand = m_Data.Length / 2;

            if (expand > limit) limit = expand;

            if ((m_Data.Length - m_Count) < limit) return false;
            int[] tmp = new int[m_Count + expand];
            Array.Copy(m_Data, 0, tmp, 0, m_Count);
            m_Data = tmp;
            return true;

        }

        /// <summary>
        /// Converts the list to an array.
        /// </summary>
        /// <returns>An array of integer.</returns>
        internal int[] ToArray(bool forceCopy)
        {
            // Without forceCopy, a full list returns its own backing array, so the caller shares
            // storage with the list.
            if ((!forceCopy) && (m_Data.Length == m_Count)) return m_Data;
            int[] mm_Data = new int[m_Count];
            Array.Copy(m_Data, mm_Data, m_Count);
            return mm_Data;
        }

        /// <summary>
        /// The internal buffer.
        /// </summary>
        /// <returns>An array of integer.</returns>
        internal int[] DataBuffer
        {
            get { return m_Data; }
        }

        /// <summary>
        /// Adopts the given array and count as the new contents without copying.
        /// </summary>
        internal void ResetBuffer(int[] buffer, int count)
        {
            m_Count = count;
            m_Data = buffer;
        }

        internal void Sort()
        {
            // Sorts only the valid first m_Count slots, leaving the unused tail untouched.
            Array.Sort(m_Data, 0, m_Count);
        }

        internal bool Contains(int n)
        {
            // Linear scan over the valid slots. ContainsAny calls this once for each element of
            // the other list.
            for (int i = 0; i < Count; i++)
            {
                if (m_Data[i] == n) return true;
            }
            return false;
        }

        internal int IndexOf(int n)
        {
            for (int i = 0; i < Count; i++)
            {
                if (m_Data[i] == n) return i;
            }
            return -1;
        }

        internal bool ContainsAny(IntArrayList list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (Contains(list[i])) return true;
            }
            return false;
        }

        /// <summary>
        /// The clone gets an array of the same capacity with the valid slots copied, so later edits
        /// to either list do not affect the other.
        /// </summary>
        internal IntArrayList Clone()
        {
            IntArrayList clone = new IntArrayList();
            clone.m_Count = this.m_Count;
            clone.m_Data = new int[m_Data.Length];
            Array.Copy(m_Data, 0, clone.m_Data, 0, m_Count);
            return clone;
        }

        #endregion
    }

    /// <summary>
    /// Growable list of long values. Its backing array is exposed through Buffer and sometimes by
    /// ToArray.
    /// </summary>
    internal class LongArrayList
    {
        #region Fields
        long[] _value;
        int _size;
        #endregion

        #region ctor

        /// <summary>
        /// Constructs the list.
        /// </summary>
        /// <param name="initSize">Inital size.</param>
        internal LongArrayList(int initSize)
        {
            _value = new long[initSize];
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the element count of list.
        /// </summary>
        internal int Count
        {
            get { return _size; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adds an element.
        /// </summary>
        /// <param name="val">The element to add.</param>
        internal void Add(long val)
        {
            // Growth doubles the current size. The array must start with at least one slot,
            // because doubling zero stays zero.
            if (_size == _value.Length)
            {
                long[] newVal = new long[_size << 1];
                Array.Copy(_value, 0, newVal, 0, _size);
                _value = newVal;
            }

            _value[_size++] = val;
        }

        internal void Add(long val, int count)
        {
            if (_size + count > _value.Length)
            {
                long[] newVal;
                // When the current capacity is not larger than count, it grows by exactly count.
                // Otherwise it doubles. For example, capacity 4, size 3, adding 6 gives 4 + 6 =
                // 10, while capacity 8, size 7, adding 3 gives 16.
                if (!(_value.Length > count))
                {
                    newVal = new long[_value.Length + count];
                }
                else
                {
                    newVal = new long[_value.Length << 1];
                }
                Array.Copy(_value, 0, newVal, 0, _size);
                _value = newVal;
            }
            // Writes val into the count slots starting at the old size, then advances the size.
            PalArrayUtil.Fill(_value, _size, _size + count, val);
            _size += count;
        }

        /// <summary>
        /// Copies vals[offset .. offset+count) to the end, with the same growth rule as Add(long,
        /// int).
        /// </summary>
        internal void Add(long[] vals, int offset, int count)
        {
            if (_size + count > _value.Length)
            {
                long[] newVal;
                if (!(_value.Length > count))
                {
                    newVal = new long[_value.Length + count];
                }
                else
                {
                    newVal = new long[_value.Length << 1];
                }
                Array.Copy(_value, 0, newVal, 0, _size);
                _value = newVal;
            }
            Array.Copy(vals, offset, _value, _size, count);
            _size += count;
        }

        /// <summary>
        /// Inserts val at pos, shifting later items right. When the list is full, the two halves
        /// are copied straight into a doubled array with a gap at pos, so nothing is shifted twice.
        /// </summary>
        internal void Insert(long val, int pos)
        {
            if (_size == _value.Length)
            {
                long[] newVal = new long[_size << 1];
                Array.Copy(_value, 0, newVal, 0, pos);
                Array.Copy(_value, pos, newVal, pos + 1, _size - pos);
                _value = newVal;
            }
            else
            {
                Array.Copy(_value, pos, _value, pos + 1, _size - pos);
            }
            _value[pos] = val;
            _size++;
        }

        internal long this[int index]
        {
            get { return _value[index]; }
            set { _value[index] = value; }
        }

        /// <summary>
        /// Takes the last element without checking for an empty list, and does not shrink the
        /// array.
        /// </summary>
        internal long Pop()
        {
            _size--;
            return _value[_size];
        }

        /// <summary>
        /// Removes the half-open range [from, to) by moving the tail left. to must not exceed the
        /// size.
        /// </summary>
        internal void Remove(int from, int to)
        {
            if (_size > to)
                Array.Copy(_value, to, _value, from, _size - to);
            _size -= (to - from);
        }

        /// <summary>
        /// Converts the list to an array.
        /// </summary>
        /// <returns>An array of long.</returns>
        internal long[] ToArray(bool forceCopy)
        {
            // Returns the backing array itself when it is exactly full and no copy is forced.
            if ((!forceCopy) && (_value.Length == _size)) return _value;
            long[] arr = new long[_size];
            Array.Copy(_value, 0, arr, 0, _size);
            return arr;
        }

        internal long[] ToArray(int offset, int count)
        {
            long[] arr = new long[count];
            Array.Copy(_value, offset, arr, 0, count);
            return arr;
        }

        internal long[] Buffer
        {
            get { return _value; }
        }

        /// <summary>
        /// Linear search over the first _size slots.
        /// </summary>
        internal bool Contains(long v)
        {
            if (_size > 0)
            {
                for (int i = 0; i < _size; i++)
                {
                    if (_value[i] == v)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first occurrence of v, shifting the later items left. It does nothing
        /// if v is absent.
        /// </summary>
        internal void Remove(long v)
        {
            if (_size > 0)
            {
                for (int i = 0; i < _size; i++)
                {
                    if (_value[i] == v)
                    {
                        _size--;
                        Array.Copy(_value, i + 1, _value, i, _size - i);
                        break;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// 移除重复的值
        /// </summary>
        /// <param name="keepOrder"> 是否保持原有顺序， true是保持原有顺序, false不保持原有顺序，且速度很快</param>
        /// <param name="offset">从第几个位置开始处理</param>
        internal void RemoveDuplicate(int offset, bool keepOrder)
        {
            // With fewer than two elements at or after offset, there is nothing to compare.
            if (_size < offset + 2) return;

            if (keepOrder)
            {
                // After the decrement, the test jj > offset means jj reaches the original offset.
                // Scanning from the end, each element with an earlier equal one in range is
                // removed, so first occurrences survive in order. For example, [5,3,5,3] from
                // offset 0 becomes [5,3].
                offset -= 1;
                for (int ii = _size - 1; ii > offset; ii--)
                {
                    long temp = _value[ii];
                    for (int jj = ii - 1; jj > offset; jj--)
                    {
                        if (temp == _value[jj])
                        {
                            _size -= 1;
                            if (ii < _size)
                                Array.Copy(_value, ii + 1, _value, ii, _size - ii);
                            break;
                        }
                    }
                }
            }
            else
            {
                // The faster path moves the last element into each duplicate slot and retries that
                // slot with jj--. This keeps one copy of each value but can reorder the list. For
                // example, [5,3,5,3] also ends as [5,3], by filling slot 2 from slot 3.
                for (int ii = offset; ii < _size; ii++)
                {
                    long temp = _value[ii];
                    for (int jj = ii + 1; jj < _size; jj++)
                    {
                        if (temp == _value[jj])
                        {
                            _size--;
                            _value[jj] = _value[_size];
                            jj--;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Set of ints kept in ascending order without duplicates, searched with Array.BinarySearch
    /// over the first mCount slots.
    /// </summary>
    internal class SortedIntList
    {
        int[] mList;
        int mCount;

        public SortedIntList()
        {
            mList = new int[8];
        }

        public SortedIntList(int initCapacity)
        {
            mList = new int[initCapacity];
        }

        public int Count
        {
            get { return mCount; }
        }

        public int this[int index]
        {
            get { return mList[index]; }
        }

        #region Methods
        internal void Reset()
        {
            mCount = 0;
            mList = new int[8];
        }

        internal void Reset(int capacity)
        {
            mCount = 0;
            mList = new int[capacity];
        }

        internal void Clear()
        {
            mCount = 0;
        }

        /// <summary>
        /// Returns false and changes nothing if iv is already present. Otherwise BinarySearch gives
        /// the complement of the insertion point, which -pos-1 turns back into an index. For
        /// example, searching 25 in [10,20,30] returns -3, so pos is 2.
        /// </summary>
        public bool Add(int iv)
        {
            int pos = Array.BinarySearch(mList, 0, mCount, iv);
            if (pos > -1) return false;
            pos = -pos - 1;
            if (pos == mCount)
            {
                if (mList.Length == mCount)
                {
                    // Doubling needs a non-zero starting capacity. A list built with capacity 0
                    // stays at 0 here.
                    int[] tmp = new int[(mCount << 1)];
                    Array.Copy(mList, 0, tmp, 0, mCount);
                    mList = tmp;
                }

            }
            else
            {
                if (mList.Length == mCount)
                {
                    // When full, the prefix and suffix are copied into the doubled array around
                    // the gap at pos in one pass.
                    int[] tmp = new int[(mCount << 1)];
                    if (pos > 0)
                    {
                        Array.Copy(mList, 0, tmp, 0, pos);
                    }
                    Array.Copy(mList, pos, tmp, pos + 1, mCount - pos);
                    mList = tmp;
                }
                else
                {
                    Array.Copy(mList, pos, mList, pos + 1, mCount - pos);
                }
            }
            mList[pos] = iv;
            mCount++;
            return true;
        }

        public bool Contains(int iv)
        {
            // An empty list is answered directly without a search.
            if (mCount < 1) return false;
            return Array.BinarySearch(mList, 0, mCount, iv) > -1;
        }



        /// <summary>
        /// Without forceCopy, a full list returns its own array, which the caller must not reorder.
        /// </summary>
        public int[] ToArray(bool forceCopy)
        {
            if (!forceCopy && mCount == mList.Length)
                return mList;

            int[] arr = new int[mCount];
            Array.Copy(mList, 0, arr, 0, mCount);
            return arr;
        }

        #endregion
    }

    /// <summary>
    /// Sorted long list like SortedIntList, but Add reports positions and can search within a
    /// sub-range.
    /// </summary>
    internal class SortedLongList
    {
        long[] mList;
        int mCount;

        public SortedLongList()
        {
            mList = new long[8];
        }
        public SortedLongList(int initCapacity)
        {
            mList = new long[initCapacity];
        }

        public int Count
        {
            get { return mCount; }
        }

        public long this[int index]
        {
            get { return mList[index]; }
        }

        #region Methods
        internal void Reset()
        {
            mCount = 0;
            mList = new long[8];
        }

        internal void Reset(int capacity)
        {
            mCount = 0;
            mList = new long[capacity];
        }

        internal void Clear()
        {
            mCount = 0;
        }

        public int Add(long lv)
        {
            return Add(lv, 0, mCount);
        }

        /// <summary>
        /// Inserts lv and returns its index, or, if lv already exists at index k, returns -k-1
        /// without inserting. A searchCount of 0 inserts at lowPos without any search, so the
        /// caller must keep the order. A lowPos at or past the count appends. A negative
        /// searchCount searches to the end. For example, with [10,20,30], Add(20) returns -2, and
        /// Add(25) inserts at 2 and returns 2.
        /// </summary>
        public int Add(long lv, int lowPos, int searchCount)
        {
            int pos = (searchCount == 0 ? lowPos : (lowPos >= mCount ? mCount : -Array.BinarySearch(mList, lowPos, (searchCount < 0) ? (mCount - lowPos) : searchCount, lv) - 1));
            if (pos < 0) return pos;
            if (pos == mCount)
            {
                if (mList.Length == mCount)
                {
                    long[] tmp = new long[(mCount << 1)];
                    Array.Copy(mList, 0, tmp, 0, mCount);
                    mList = tmp;
                }

            }
            else
            {
                if (mList.Length == mCount)
                {
                    long[] tmp = new long[(mCount << 1)];
                    if (pos > 0)
                    {
                        Array.Copy(mList, 0, tmp, 0, pos);
                    }
                    Array.Copy(mList, pos, tmp, pos + 1, mCount - pos);
                    mList = tmp;
                }
                else
                {
                    Array.Copy(mList, pos, mList, pos + 1, mCount - pos);
                }
            }
            mList[pos] = lv;
            mCount++;
            return pos;
        }

        /// <summary>
        /// Returns the BinarySearch result: the index if found, or the complement of the insertion
        /// point. It returns -1 for an empty list.
        /// </summary>
        public int GetPosition(long lv)
        {
            if (mCount < 1) return -1;
            return Array.BinarySearch(mList, 0, mCount, lv);
        }

        /// <summary>
        /// Follows the same convention within the range that starts at lowPos. A lowPos at or past
        /// the count reports insertion at the end as -mCount-1. A count of 0 reports insertion at
        /// lowPos as -lowPos-1.
        /// </summary>
        public int GetPosition(long lv, int lowPos, int count)
        {
            if (mCount < 1) return -1;
            if (lowPos >= mCount) return -mCount - 1;
            if (count == 0) return -lowPos - 1;
            return Array.BinarySearch(mList, lowPos, count < 0 ? mCount - lowPos : count, lv);
        }

        /// <summary>
        /// Shares the backing array when it is full and no copy is forced.
        /// </summary>
        public long[] ToArray(bool forceCopy)
        {
            if (!forceCopy && mCount == mList.Length)
                return mList;

            long[] arr = new long[mCount];
            Array.Copy(mList, 0, arr, 0, mCount);
            return arr;
        }

        #endregion
    }
    /// <summary>
    /// Array of tri-state flags. Each index is either undefined or defined as true or false.
    /// SetValue and Fill define slots, and Clear undefines them.
    /// </summary>
    public abstract class TriStateArray
    {

        #region Abstract Methods
        public abstract TriStateArray GetCopy();
        public abstract int Length { get; }
        public abstract bool IsDefined(int index);
        public abstract bool GetValue(int index);
        public abstract void SetValue(int index, bool value);
        public abstract void Fill(bool val);
        public abstract void Fill(int start, int end, bool val);
        public abstract void Clear();
        public abstract void Clear(int start, int end);
        public abstract bool HasDefined();
        public abstract bool HasDefined(int from, int count);
        public abstract bool HasUnDefined();
        public abstract bool HasUnDefined(int from, int count);
        #endregion

        #region static Methods
        /// <summary>
        /// Chooses the storage by size. Up to 16 slots use one int, holding defined bits in the low
        /// half and value bits in the high half. Up to 32 slots use two ints. Larger arrays use two
        /// BoolArray objects.
        /// </summary>
        public static TriStateArray CreateTriStateArray(int size)
        {
            if (size <= 16) return new TriStateArrayInt(size);
            if (size <= 32) return new TriStateArrayLong(size);
            return new TriStateArrayArr(size);
        }
        #endregion

        #region Virtual Methods
        public virtual bool Clearable
        {
            get { return true; }
        }
        #endregion

        #region Inner Classes

        /// <summary>
        /// Bit n marks index n as defined, and bit 16+n holds its value. Indexes must stay below
        /// 16.
        /// </summary>
        private class TriStateArrayInt : TriStateArray
        {
            private readonly int _length;
            internal int _bits;
            internal TriStateArrayInt(int size)
            {
                this._length = size;
            }
            public override TriStateArray GetCopy()
            {
                TriStateArrayInt nr = new TriStateArrayInt(_length);
                nr._bits = this._bits;
                return nr;
            }
            public override int Length
            {
                get { return _length; }
            }

            public override bool IsDefined(int index)
            {
                return (this._bits & (1 << index)) != 0;
            }

            public override bool GetValue(int index)
            {
                return (this._bits & (1 << 16 << index)) != 0;
            }

            public override void SetValue(int index, bool value)
            {
                _bits |= 1 << index;
                if (value)
                {
                    this._bits |= 1 << 16 << index;
                }
                else
                {
                    this._bits &= ~(1 << 16 << index);
                }
            }

            public override void Fill(bool val)
            {
                // Fill(true) sets every bit. Fill(false) sets only the 16 defined bits, which
                // leaves all values false.
                _bits = val ? -1 : 0xffff;
            }

            public override void Fill(int start, int end, bool val)
            {
                // ~(-1 << width) << start builds a mask of width ones starting at start. For
                // example, start 2 and end 5 give 0b111 << 2 = 0b11100. The same mask moved up 16
                // bits selects the value bits.
                _bits |= ~(-1 << (end - start)) << start;
                if (val)
                {
                    _bits |= ~(-1 << (end - start)) << ((start) + 16);
                }
                else
                {
                    _bits &= ~(~(-1 << (end - start)) << ((start) + 16));
                }
            }

            /// <summary>
            /// Clearing resets the whole field here, but the ranged Clear only drops defined bits.
            /// GetValue should therefore be read only after IsDefined returns true.
            /// </summary>
            public override void Clear()
            {
                _bits = 0;
            }

            public override void Clear(int start, int end)
            {
                _bits &= ~(~(-1 << (end - start)) << start);
            }

            /// <summary>
            /// Looks only at the low _length defined bits, so bits past the length do not count.
            /// </summary>
            public override bool HasDefined()
            {
                return ((_bits & ~(-1 << _length)) != 0);
            }

            public override bool HasDefined(int from, int count)
            {
                return ((_bits & ~(-1 << count) << from) != 0);
            }


            /// <summary>
            /// True when any of the first _length slots lacks its defined bit.
            /// </summary>
            public override bool HasUnDefined()
            {
                int expect = ~(-1 << _length);
                return ((_bits & expect) != expect);
            }

            /// <summary>
            /// Checks whether all count slots from from are defined, using the same shifted mask as
            /// Fill.
            /// </summary>
            public override bool HasUnDefined(int from, int count)
            {
                int expect = ~(-1 << count) << from;
                return ((_bits & expect) != expect);
            }


            #region PublicTest

            /// <summary>
            /// Joins the length and the raw bit field through PalFormatter.
            /// </summary>
            public override string ToString()
            {
                return PalFormatter.IntToStr(_length) + ":" + PalFormatter.IntToStrX(_bits);
            }

            #endregion

        }

        /// <summary>
        /// Keeps defined bits and value bits in separate ints, so up to 32 indexes fit.
        /// </summary>
        private class TriStateArrayLong : TriStateArray
        {
            private readonly int _length;
            internal int _bitsDefine;
            internal int _bitsValue;

            internal TriStateArrayLong(int size)
            {
                _length = size;
            }

            public override TriStateArray GetCopy()
            {
                TriStateArrayLong nr = new TriStateArrayLong(_length);
                nr._bitsDefine = this._bitsDefine;
                nr._bitsValue = this._bitsValue;
                return nr;
            }
            public override int Length
            {
                get { return _length; }
            }

            public override bool IsDefined(int index)
            {
                return (_bitsDefine & (1 << index)) != 0;
            }

            public override bool GetValue(int index)
            {
                return (_bitsValue & (1 << index)) != 0;
            }

            public override void SetValue(int index, bool value)
            {
                _bitsDefine |= 1 << index;
                if (value)
                {
                    _bitsValue |= 1 << index;
                }
                else
                {
                    _bitsValue &= ~(1 << index);
                }
            }

            public override void Fill(bool val)
            {
                _bitsDefine = -1;
                _bitsValue = val ? -1 : 0;
            }

            public override void Fill(int start, int end, bool val)
            {
                // The mask is built in long because an int shift by 32 wraps to a shift of 0. With
                // a width of 32, -1L << 32 inverted and cast to int gives all ones, while the int
                // form would give 0.
                _bitsDefine |= ((int)~(-1L << (end - start))) << start;
                if (val)
                {
                    _bitsValue |= ((int)~(-1L << (end - start))) << start;
                }
                else
                {
                    _bitsValue &= ~(((int)~(-1L << (end - start))) << start);
                }
            }

            /// <summary>
            /// Only the defined bits are reset, and the old values stay in _bitsValue.
            /// </summary>
            public override void Clear()
            {
                _bitsDefine = 0;
            }

            public override void Clear(int start, int end)
            {
                _bitsDefine &= ~(((int)~(-1L << (end - start))) << start);
            }

            public override bool HasDefined()
            {
                // Uses the same long-built mask, so a full 32-slot array checks every bit.
                return ((_bitsDefine & (int)~(-1L << _length)) != 0);
            }

            public override bool HasDefined(int from, int count)
            {
                return ((_bitsDefine & ((int)~(-1L << count)) << from) != 0);
            }

            public override bool HasUnDefined()
            {
                int expect = (int)~(-1L << _length);
                return ((_bitsDefine & expect) != expect);
            }

            public override bool HasUnDefined(int from, int count)
            {
                int expect = ((int)~(-1L << count)) << from;
                return ((_bitsDefine & expect) != expect);
            }


            #region PublicTest
            public override string ToString()
            {
                return PalFormatter.IntToStr(_length) + ":" + PalFormatter.IntToStrX(_bitsDefine) + "-" + PalFormatter.IntToStrX(_bitsValue);
            }

            #endregion
        }

        /// <summary>
        /// Keeps the defined flags and the values in two BoolArray objects of equal size, for
        /// arrays larger than 32 slots.
        /// </summary>
        [CXXSeparateInnerClass]
        private class TriStateArrayArr : TriStateArray
        {
            internal readonly BoolArray _bitsDefine;
            internal readonly BoolArray _bitsValue;
            internal TriStateArrayArr(int size)
            {
                _bitsDefine = BoolArray.CreateBoolArray(size);
                _bitsValue = BoolArray.CreateBoolArray(size);
            }

            /// <summary>
            /// Copies both BoolArray objects through GetCopy so the copy does not share them with
            /// the source.
            /// </summary>
            private TriStateArrayArr(TriStateArrayArr source)
            {
                _bitsDefine = (BoolArray)source._bitsDefine.GetCopy();
                _bitsValue = (BoolArray)source._bitsValue.GetCopy();
            }


            public override TriStateArray GetCopy()
            {
                return new TriStateArrayArr(this);
            }

            public override int Length
            {
                get { return _bitsValue.Length; }
            }

            public override bool IsDefined(int index)
            {
                return (_bitsDefine[index]);
            }

            public override bool GetValue(int index)
            {
                return (_bitsValue[index]);
            }

            public override void SetValue(int index, bool value)
            {
                // Defines the slot before storing its value, as the bit-packed forms do.
                _bitsDefine[index] = true;
                _bitsValue[index] = value;
            }

            public override void Fill(bool val)
            {
                _bitsDefine.Fill(true);
                _bitsValue.Fill(val);
            }

            public override void Fill(int start, int end, bool val)
            {

                _bitsDefine.Fill(start, end, true);
                _bitsValue.Fill(start, end, val);
            }

            /// <summary>
            /// Like the other forms, only the defined flags are cleared, and the values are kept.
            /// </summary>
            public override void Clear()
            {
                _bitsDefine.Fill(false);
            }

            public override void Clear(int start, int end)
            {
                _bitsDefine.Fill(start, end, false);
            }

            public override bool HasDefined()
            {
                return _bitsDefine.ContainsTrue();
            }

            public override bool HasDefined(int from, int count)
            {
                return _bitsDefine.ContainsTrue(from, count);
            }

            /// <summary>
            /// Any false defined flag means some slot is still undefined.
            /// </summary>
            public override bool HasUnDefined()
            {
                return _bitsDefine.ContainsFalse();
            }

            public override bool HasUnDefined(int from, int count)
            {
                return _bitsDefine.ContainsFalse(from, count);
            }

            #region PublicTest

            /// <summary>
            /// Joins the two BoolArray strings with a dash, defined flags first.
            /// </summary>
            public override string ToString()
            {
                return _bitsDefine.ToString() + "-" + _bitsValue.ToString();
            }

            #endregion
        }

        #endregion


    }
}
