/*
 * Four array-backed collections: a growable list of bools over a BoolArray, growable byte and char
 * lists over plain arrays, and a fixed-size ring of object references. Each list keeps a used
 * count separate from its buffer length. Growing reallocates the buffer and copies the used
 * prefix, and several methods hand out or adopt the internal array itself rather than a copy. The
 * ring never grows: adding to a full ring overwrites and returns the oldest item. An empty ring is
 * marked by setting its start position to the array length, and its enumerator walks from newest
 * to oldest.
 */
namespace Aspose.Cells.Collections
{
    using System;

    /// <summary>
    /// Growable list of bools stored in a BoolArray; _count is the logical length and the buffer's
    /// Capacity may be larger, with most growth requests rounded up to a multiple of 32 by
    /// ExpandBufferLengthTo.
    /// </summary>
    class BoolArrayList
    {
        private BoolArray _buffer;
        private int _count;

        public BoolArrayList()
        {
            _count = 0;
            _buffer = BoolArray.CreateBoolArray(32);
        }

        public BoolArrayList(int capacity)
        {
            _count = 0;
            _buffer = BoolArray.CreateBoolArray(capacity);
        }

        public int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// Reads and writes go straight to the buffer, so the index is checked only against the
        /// buffer and not against Count, and setting a value never changes Count.
        /// </summary>
        public bool this[int index]
        {
            get { return _buffer[index]; }
            set { _buffer[index] = value; }
        }

        public void Add(bool v)
        {
            // When full, capacity doubles, so a list of 32 grows to 64; this path does not go
            // through the multiple-of-32 rounding in ExpandBufferLengthTo.
            if (_count == _buffer.Capacity)
            {
                _buffer = _buffer.ToLength(_count << 1);
            }
            _buffer[_count++] = v;
        }

        public void Add(bool v, int count)
        {
            // end is the new Count after appending count copies of v.
            var end = count + _count;
            if (end > _buffer.Capacity)
            {
                ExpandBufferLengthTo(end);
                // After expansion, a true value fills only the appended range, while false clears
                // from _count through the whole new capacity, so every slot past the old count
                // reads false. ExpandBufferLengthTo has just raised Capacity to at least end,
                // which is above _count, so the _count < Capacity test always holds here.
                if (v)
                {
                    _buffer.Fill(_count, end, true);
                }
                else if (_count < _buffer.Capacity)
                {
                    _buffer.Fill(_count, _buffer.Capacity, false);
                }
            }
            else
            {
                // Room already exists, so only the appended range is written.
                _buffer.Fill(_count, end, v);
            }
            _count = end;
        }

        public void Fill(int start, int end, bool v)
        {
            // When end exceeds capacity it is also past _count, so Count becomes end; otherwise
            // Count grows only if end passes it, and nothing happens when end is not above start.
            // Slots between the old Count and start are not written by this method.
            if (end > _buffer.Capacity)
            {
                ExpandBufferLengthTo(end);
                _buffer.Fill(start, end, v);
                _count = end;
            }
            else if (end > start)
            {
                _buffer.Fill(start, end, v);
                if (end > _count)
                {
                    _count = end;
                }
            }
        }
        public bool ContainsTrue()
        {
            // Only the first Count slots are checked; the ranged overloads pass their arguments
            // straight to the buffer without comparing them with Count.
            return _buffer.ContainsTrue(0, _count);
        }

        public bool ContainsTrue(int from, int count)
        {
            return _buffer.ContainsTrue(from, count);
        }

        public bool ContainsFalse()
        {
            return _buffer.ContainsFalse(0, _count);
        }

        public bool ContainsFalse(int from, int count)
        {
            return _buffer.ContainsFalse(from, count);
        }

        public BoolArray ToArray()
        {
            // Returns the internal buffer itself when its Length equals Count, so later changes to
            // the list show up in the caller's array; otherwise ToLength(_count) gives an array of
            // exactly Count entries.
            if (_count == _buffer.Length)
            {
                return _buffer;
            }
            return _buffer.ToLength(_count);
        }

        public void SetLength(int length)
        {
            // Growing clears the new slots from the old Count up to length to false; shrinking
            // only lowers Count and leaves the old values in the buffer, which a later growth
            // clears again.
            if (length > _buffer.Capacity)
            {
                ExpandBufferLengthTo(length);
            }
            if (length > _count)
            {
                _buffer.Fill(_count, length, false);
            }
            _count = length;
        }

        /// <summary>
        /// The argument is room wanted beyond the current Count, not a total: with Count 40 and
        /// capacity 64, EnsureCapacity(30) needs 70 and grows the buffer to 96.
        /// </summary>
        public void EnsureCapacity(int capacity)
        {
            if (capacity + _count > _buffer.Capacity)
            {
                ExpandBufferLengthTo(capacity + _count);
            }
        }
        private void ExpandBufferLengthTo(int length)
        {
            // Rounds up to a multiple of 32: 33 becomes 64, 64 stays 64.
            _buffer = _buffer.ToLength((length + 31) >> 5 << 5);
        }
    }
    /// <summary>
    /// Growable byte list over a plain array m_Data with m_Count bytes in use; Push and Pop let it
    /// serve as a byte stack as well.
    /// </summary>
    class ByteArrayList
    {
        byte[] m_Data;
        int m_Count;

        public ByteArrayList(int capacity)
        {
            // A capacity of zero or less is replaced by 2.
            m_Data = new byte[capacity > 0 ? capacity : 2];
            m_Count = 0;
        }

        public ByteArrayList()
        {
            m_Data = new byte[8];
            m_Count = 0;
        }

        /// <summary>
        /// Adopts the given array as storage without copying; count is taken as given and is not
        /// compared with the array length.
        /// </summary>
        public ByteArrayList(byte[] buffer, int count)
        {
            m_Count = count;
            m_Data = buffer;
        }

        public ByteArrayList(byte[] buffer)
        {
            // Every byte of the adopted array counts as used, and the caller and the list share
            // the array.
            m_Count = buffer.Length;
            m_Data = buffer;
        }

        public int Count
        {
            get { return m_Count; }
        }

        public void Add(byte value)
        {
            if (m_Count >= m_Data.Length)
            {
                // Doubling growth; a zero count with a full array only happens when the array has
                // length 0, such as one adopted from an empty buffer, and then 4 slots are
                // allocated.
                var newData = new byte[m_Count == 0 ? 4 : m_Data.Length << 1];
                Array.Copy(m_Data, 0, newData, 0, m_Data.Length);
                m_Data = newData;
            }
            m_Data[m_Count++] = value;
        }

        public void Add(byte[] values)
        {
            if (m_Count + values.Length > m_Data.Length)
            {
                // The new length is m_Count plus the larger of 1.5 times the added length and
                // m_Count: with 8 used and 3 added, 8 + max(4, 8) = 16; with 20 added, 8 + max(30,
                // 8) = 38. Only the used prefix is copied.
                var newData = new byte[m_Count + Math.Max(values.Length + (values.Length >> 1), m_Count)];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
            Array.Copy(values, 0, m_Data, m_Count, values.Length);
            m_Count += values.Length;
        }

        public void Add(byte[] values, int offset, int count)
        {
            if (m_Count + count > m_Data.Length)
            {
                // Same growth rule as the whole-array overload, using count in place of the array
                // length.
                var newData = new byte[m_Count + Math.Max(count + (count >> 1), m_Count)];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
            Array.Copy(values, offset, m_Data, m_Count, count);
            m_Count += count;
        }
        public void Add(ByteArrayList values)
        {
            // Reads the other list's used prefix directly from its backing array.
            Add(values.m_Data, 0, values.Count);
        }
        public void Add(ByteArrayList values, int offset, int count)
        {
            // offset and count are positions in the other list's backing array and are not
            // compared with its Count.
            Add(values.m_Data, offset, count);
        }

        public int Capacity
        {
            get { return m_Data.Length; }
        }

        public byte this[int index]
        {
            get { return m_Data[index]; }
        }

        internal byte Pop()
        {
            if (m_Count == 0)
            {
                // Popping an empty list throws CellsException with ExceptionType.InvalidData.
                throw new CellsException(ExceptionType.InvalidData, "No data in the stack");
            }
            var result = m_Data[m_Count - 1];
            m_Count--;
            // Shrinks once fewer than a quarter of the slots are in use, to Count plus a quarter:
            // with 64 slots and Count down to 15, 60 < 64, so the array drops to 15 + 3 = 18
            // slots. The Count > 0 test keeps an emptied stack on its current array instead of a
            // zero-length one.
            if (m_Count > 0 && (m_Count << 2) < m_Data.Length)
            {
                var newData = new byte[m_Count + (m_Count >> 2)];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
            return result;
        }

        internal void Push(byte value)
        {
            // Growth goes through EnsureCapacity, so a full array of 8 becomes 18 slots.
            EnsureCapacity(1);
            m_Data[m_Count++] = value;
        }

        internal void Reset()
        {
            m_Count = 0;
            // Reset drops the contents and allocates a fresh 8-byte array, unlike Clear, which
            // keeps the existing array and only zeroes the count.
            m_Data = new byte[8];
        }

        internal void Reset(int capacity)
        {
            m_Count = 0;
            m_Data = new byte[capacity];
        }

        internal void Clear()
        {
            m_Count = 0;
        }

        internal void EnsureCapacity(int length)
        {
            // length is the number of extra bytes needed; on growth the array becomes twice the
            // required count, so with 8 used in 8 slots, EnsureCapacity(1) allocates 18.
            var newCount = m_Count + length;
            if (newCount > m_Data.Length)
            {
                var newData = new byte[newCount << 1];
                Array.Copy(m_Data, 0, newData, 0, m_Count);
                m_Data = newData;
            }
        }

        internal void RemoveAt(int index, int count)
        {
            // Bytes after the removed range move down to index; when the range ends at or past
            // Count nothing moves and Count just drops by count. Arguments are not range-checked
            // here.
            var endpos = index + count;
            if (endpos < m_Count)
            {
                Array.Copy(m_Data, endpos, m_Data, index, m_Count - endpos);
            }
            m_Count -= count;
        }

        internal void RemoveAt(int index)
        {
            RemoveAt(index, 1);
        }

        internal void Insert(int index, byte value)
        {
            // Makes room first, then shifts the bytes from index to Count up one slot before
            // writing value; an index equal to Count appends.
            EnsureCapacity(1);
            if (index < m_Count)
            {
                Array.Copy(m_Data, index, m_Data, index + 1, m_Count - index);
            }
            m_Data[index] = value;
            m_Count++;
        }

        internal void Insert(int index, byte[] values, int srcOffset, int length)
        {
            // Room for length bytes is made first, then the existing tail shifts up by length
            // before the new bytes are copied in from values at srcOffset.
            EnsureCapacity(length);
            if (index < m_Count)
            {
                Array.Copy(m_Data, index, m_Data, index + length, m_Count - index);
            }
            Array.Copy(values, srcOffset, m_Data, index, length);
            m_Count += length;
        }

        internal byte[] ToArray(bool forceCopy)
        {
            // Without forceCopy, an exactly full array is returned itself and stays shared with
            // the list; otherwise a new array of Count bytes is made.
            if (!forceCopy && ((m_Data.Length == m_Count)))
            {
                return m_Data;
            }
            var result = new byte[m_Count];
            Array.Copy(m_Data, result, m_Count);
            return result;
        }

        /// <summary>
        /// Raw backing array; its length is Capacity, and only the first Count bytes are in use.
        /// </summary>
        internal byte[] DataBuffer
        {
            get { return m_Data; }
        }

        /// <summary>
        /// Replaces storage and count with the caller's values, without copying.
        /// </summary>
        internal void ResetBuffer(byte[] buffer, int count)
        {
            m_Count = count;
            m_Data = buffer;
        }

        internal bool Trim(int limit, int expand)
        {
            // Reallocates to Count + expand only when the unused slack is at least limit, and
            // returns whether it did. A limit below -1 encodes a percentage of the current length
            // as -(p + 1), so -26 means 25 percent; a limit of -1 and any negative expand mean
            // half the current length.
            if (limit < -1)
            {
                limit = (int)(m_Data.Length * (-limit - 1) / 100f);
            }
            else if (limit < 0)
            {
                limit = m_Data.Length / 2;
            }
            if (expand < 0)
            {
                expand = m_Data.Length / 2;
            }
            // limit never ends below expand. Example: 100 slots with 40 used and Trim(-1, 10)
            // gives limit 50 and expand 10; the slack of 60 is not below 50, so the array shrinks
            // to 50 slots and true is returned.
            if (expand > limit)
            {
                limit = expand;
            }
            if (m_Data.Length - m_Count < limit)
            {
                return false;
            }
            var newData = new byte[m_Count + expand];
            Array.Copy(m_Data, 0, newData, 0, m_Count);
            m_Data = newData;
            return true;
        }

        internal void Sort()
        {
            // Sorts only the used prefix, in ascending byte order.
            Array.Sort(m_Data, 0, m_Count);
        }

        internal bool Contains(int n)
        {
            // Linear scan of the used prefix; n is compared as an int, so values outside 0 to 255
            // never match.
            for (int i = 0; i < Count; i++)
            {
                if (m_Data[i] == n) return true;
            }
            return false;
        }

        internal bool ContainsAny(ByteArrayList list)
        {
            // Returns true as soon as any byte of list is found in this list; an empty list gives
            // false.
            for (int i = 0; i < list.Count; i++)
            {
                if (Contains(list[i])) return true;
            }
            return false;
        }

        internal ByteArrayList Clone()
        {
            var result = new ByteArrayList();
            result.m_Count = m_Count;
            // The copy keeps the same capacity, but only the first Count bytes are copied, so the
            // rest of the new array stays zero.
            result.m_Data = new byte[m_Data.Length];
            Array.Copy(m_Data, 0, result.m_Data, 0, m_Count);
            return result;
        }
    } 

    /// <summary>
    /// Growable char buffer with _size chars in use; _value and _size are internal fields, so other
    /// code in the assembly can read or set them directly.
    /// </summary>
    class CharArrayList
    {
        internal char[] _value;
        int _increment;

        internal int _size = 0;

        /// <summary>
        /// increment is the fixed growth step; a value below 1 makes each growth add the current
        /// size instead.
        /// </summary>
        public CharArrayList(int initSize, int increment)
        {
            _value = new char[initSize];
            _increment = increment;
        }

        public int Count
        {
            get { return _size; }
        }

        public void Append(char[] val, int index, int count)
        {
            // Enough space?
            if (_size + count > _value.Length)
            {
                // No!
                int ii = _increment < 1 ? _size : _increment; // enough increment?
                // The step is widened by count whenever it would not cover the new chars: with 10
                // used in 10 slots, increment 0 and 15 appended, the step becomes 10 + 15 = 25 and
                // the array grows to 35.
                if (ii <= count) ii += count;
                char[] newVal = new char[_size + ii];
                Array.Copy(_value, 0, newVal, 0, _size);
                _value = newVal;
            }
            // The new chars go right after the used part.
            Array.Copy(val, index, _value, _size, count);

            _size += count;
        }

        public char this[int index]
        {
            get { return _value[index]; }
        }

        public void Clear()
        {
            _size = 0;
        }

        /// <summary>
        /// Same value as Count.
        /// </summary>
        internal int Length
        {
            get { return _size; }
        }

        public void Remove(int index, int len)
        {
            // An index at or past the end does nothing; a range reaching the end truncates the
            // size to index; otherwise the chars after the range move down over it.
            if (index >= _size)
            { }
            else if ((index + len) >= _size)
                _size = index;
            else
            {
                Array.Copy(_value, index + len, _value, index, _size - (index + len));
                _size -= len;
            }
        }

        public override string ToString()
        {
            return new string(_value, 0, _size);
        }

        public string ToString(int startPos, int size)
        {
            // Reads the backing array directly, so the range is not limited to the used size.
            return new string(_value, startPos, size);
        }
    }

    /// <summary>
    /// Fixed-capacity ring of object references. _startPos is the slot of the oldest item and
    /// _nextPos the slot the next item is written to; _startPos equal to the array length marks an
    /// empty ring, and _startPos equal to _nextPos marks a full one. Items lie in [_startPos,
    /// _nextPos) when _nextPos is greater; otherwise they run from _startPos to the array end and
    /// on through [0, _nextPos). Lookups compare references with ==.
    /// </summary>
    class CircularArray : System.IDisposable
    {
        object[] _arr;
        int _startPos;
        int _nextPos;

        public void Dispose()
        {
            // Only the slots are handed to the fill; _startPos and _nextPos are left as they were,
            // so Count and IsEmpty still report the earlier state.
            Aspose.Cells.Internal.Porting.PalArrayUtil.Fill(_arr, 0, _arr.Length, null);
        }

        public CircularArray(int size)
        {
            _arr = new object[size];
            // Clear sets the empty marker.
            Clear();
        }

        public object this[int index]
        {
            // Logical index 0 is the oldest item; the modulo wraps past the array end and also
            // works while empty, since _startPos then equals the length. The index is not compared
            // with Count.
            get { return _arr[(_startPos + index) % _arr.Length]; }
            set { _arr[(_startPos + index) % _arr.Length] = value; }
        }

        public int Count
        {
            get
            {
                // Empty gives length - (length - 0) = 0; full gives length - 0 = length; with 8
                // slots, start 6 and next 2, the count is 8 - 4 = 4.
                return _nextPos > _startPos ?
                    _nextPos - _startPos :
                    _arr.Length - (_startPos - _nextPos);
            }
        }

        public object First
        {
            get { return _startPos == _arr.Length ? null : _arr[_startPos]; }
        }
        public object Last
        {
            get
            {
                // The newest item sits just before _nextPos; when _nextPos is 0 it has wrapped to
                // the array's last slot, unless the ring is empty, which gives null.
                if (_nextPos > 0)
                    return _arr[_nextPos - 1];
                return _startPos == _arr.Length ? null : _arr[_arr.Length - 1];
            }
        }
        public bool IsFull
        {
            get { return _startPos == _nextPos; }
        }
        public bool IsEmpty
        {
            get { return _startPos == _arr.Length; }
        }

        public void Clear()
        {
            _startPos = _arr.Length;
            _nextPos = 0;
        }

        public object Add(object value)
        {
            // Full ring: the oldest item at _nextPos is overwritten, both positions advance
            // together, and the evicted item is returned; otherwise null is returned.
            if (_nextPos == _startPos)
            {
                object retval = _arr[_nextPos];
                _arr[_nextPos] = value;
                _startPos++;
                // Advancing start to the array end while full wraps both positions to 0, keeping
                // them equal so the ring stays full instead of reaching the empty marker.
                if (_startPos == _arr.Length) { _startPos = 0; _nextPos = 0; }
                else
                {
                    _nextPos = _startPos;
                }
                return retval;
            }
            else
            {
                _arr[_nextPos] = value;
                // The first add after empty writes slot 0, since Clear left _nextPos at 0, and
                // replaces the empty marker with start 0.
                if (_startPos == _arr.Length)
                {
                    _startPos = 0;
                }
                _nextPos++; if (_nextPos == _arr.Length) _nextPos = 0;
                return null;
            }
        }

        public void MoveToLast(int index)
        {
            // The item is removed and re-added; the removal frees a slot, so the Add never evicts
            // anything.
            if (index == Count - 1) return;
            object val = this[index];
            this.Remove(index);
            Add(val);
        }

        public void MoveToLast(object val)
        {
            // Moves the item with this reference to the newest position, shifting the items
            // between; nothing happens when it is already newest or not found. The three blocks
            // below handle a full ring, an unwrapped ring and a wrapped ring.
            if (val == Last) return;
            if (_startPos == _nextPos)
            {
                for (int i = 0; i < _arr.Length; i++)
                {
                    if (_arr[i] == val)
                    {
                        // In a full ring the newest position is the slot before _startPos, so
                        // advancing both positions past the oldest item makes it the newest
                        // without moving data.
                        if (i == _startPos)
                        {
                            _startPos++;
                            if (_startPos == _arr.Length) { _startPos = 0; }
                            _nextPos = _startPos;
                        }
                        else if (i > _startPos)
                        {
                            // The item lies after start: the items from start up to it shift up
                            // one slot, it takes start's slot, and start advances, so that slot
                            // becomes the one just before the new start, the newest position.
                            System.Array.Copy(_arr, _startPos, _arr, _startPos + 1, i - _startPos);
                            _arr[_startPos] = val;
                            _startPos++;
                            _nextPos = _startPos;
                        }
                        else
                            if (i < _startPos - 1)
                            {
                                // The item lies in the wrapped part before start: the items after
                                // it shift down and it takes the slot just before start.
                                System.Array.Copy(_arr, i + 1, _arr, i, _startPos - 1 - i);
                                _arr[_startPos - 1] = val;
                            }
                        return;
                    }
                }
                return;
            }
            if (_startPos < _nextPos)
            {
                for (int i = _startPos; i < _nextPos; i++)
                {
                    if (_arr[i] == val)
                    {
                        // Unwrapped: the items after it shift down one slot and it takes the last
                        // used slot.
                        System.Array.Copy(_arr, i + 1, _arr, i, _nextPos - 1 - i);
                        _arr[_nextPos - 1] = val;
                        return;
                    }
                }
                return;
            }
            // Wrapped: the front segment [0, _nextPos) is searched first and handled the same way.
            for (int i = 0; i < _nextPos; i++)
            {
                if (_arr[i] == val)
                {
                    System.Array.Copy(_arr, i + 1, _arr, i, _nextPos - 1 - i);
                    _arr[_nextPos - 1] = val;
                    return;
                }
            }
            if (_arr[_startPos] == val)
            {
                // The oldest item is copied into the free slot at _nextPos and start advances past
                // its old slot; a wrapped ring has free slots, so _nextPos + 1 stays within the
                // array.
                _arr[_nextPos] = val;
                _nextPos++;
                _startPos++;
                if (_startPos == _arr.Length) { _startPos = 0; }
            }
            else
            {
                for (int i = _startPos + 1; i < _arr.Length; i++)
                {
                    if (_arr[i] == val)
                    {
                        // Found in the tail segment: it is appended at _nextPos, the items from
                        // start up to it shift up over its old slot, and start advances.
                        _arr[_nextPos] = val;
                        _nextPos++;
                        System.Array.Copy(_arr, _startPos, _arr, _startPos + 1, i - _startPos);
                        _startPos++;
                        return;
                    }
                }
            }
        }

        public void Remove(int index)
        {
            // Removes the item at a logical index by moving whichever side is shorter: items
            // before it shift up and start advances, or items after it shift down and _nextPos
            // retreats. The index is not range-checked. The three blocks handle unwrapped, full
            // and wrapped rings.
            if (_nextPos > _startPos)
            {
                if (index == 0)
                {
                    // Removing the only item of an unwrapped ring restores the empty marker.
                    if (_startPos + 1 == _nextPos)
                    {
                        Clear();
                    }
                    else
                        _startPos++;
                    return;
                }
                // Example: with start 2 and next 10, logical 6 is slot 8; 2 + 10 - 1 = 11 <= 16,
                // so slot 9 shifts down and next becomes 9. Logical 1 is slot 3; 11 <= 6 fails, so
                // slot 2 shifts up and start becomes 3.
                index += _startPos;
                if (index == _nextPos - 1)
                    _nextPos--;
                else
                {
                    //counting from _nextPos-1
                    if ((_nextPos + _startPos - 1) <= (index << 1))
                    {
                        System.Array.Copy(_arr, index + 1, _arr, index, _nextPos - index - 1);
                        _nextPos--;
                    }
                    else
                    {
                        System.Array.Copy(_arr, _startPos, _arr, _startPos + 1, index - _startPos);
                        _startPos++;
                    }
                }
                return;
            }
            if (_nextPos == _startPos)
            {
                // Full ring: removing the oldest only advances start, leaving _nextPos behind it;
                // removing the newest, logical index length - 1, moves _nextPos back one, wrapping
                // from 0 to the last slot.
                if (index == 0) { _startPos++; if (_startPos == _arr.Length) { _startPos = 0; } }
                else if (index == _arr.Length - 1)
                {
                    if (_nextPos == 0)
                    {
                        _nextPos = index;
                    }
                    else
                    {
                        _nextPos--;
                    }
                }
                else if (_startPos == 0)
                {

                    // Full with start 0 means the items fill the array unwrapped: with 8 slots,
                    // index 2 shifts slots 0 and 1 up and start becomes 1, freeing slot 0; index 5
                    // shifts slots 6 and 7 down and _nextPos becomes 7.
                    if ((index << 1) < (_arr.Length - 1))
                    {
                        System.Array.Copy(_arr, 0, _arr, 1, index);
                        _startPos = 1;
                    }
                    else
                    {
                        System.Array.Copy(_arr, index + 1, _arr, index, _arr.Length - index - 1);
                        _nextPos = _arr.Length - 1;
                    }



                }
                else
                {
                    // Full and wrapped: a slot below the array length is in the tail segment,
                    // where either the items from start shift up and start advances, or the items
                    // after it shift down and the front segment rotates down by one through the
                    // last slot, which takes the old slot-0 item.
                    index += _startPos;
                    if (index < _arr.Length)
                    {
                        if ((_arr.Length - index + _startPos) << 2 > _arr.Length)
                        {
                            //must count from _startPos
                            System.Array.Copy(_arr, _startPos, _arr, _startPos + 1, index - _startPos);
                            _startPos++;
                        }
                        else
                        {
                            System.Array.Copy(_arr, index + 1, _arr, index, _arr.Length - index - 1);
                            _arr[_arr.Length - 1] = _arr[0];
                            if (_nextPos > 1)
                            {
                                System.Array.Copy(_arr, 1, _arr, 0, _nextPos - 1);
                            }
                            _nextPos--;
                        }
                    }
                    else
                    {
                        // In the front segment, either the items before it shift up, the last
                        // slot's item rotates into slot 0 and the tail above start shifts up, or
                        // the items after it shift down and _nextPos retreats.
                        index -= _arr.Length;
                        if ((_arr.Length - _startPos + index) << 2 <= _arr.Length)
                        {
                            System.Array.Copy(_arr, 0, _arr, 1, index);
                            _arr[0] = _arr[_arr.Length - 1];
                            if (_startPos < _arr.Length - 1)
                            {
                                System.Array.Copy(_arr, _startPos, _arr, _startPos + 1, _arr.Length - 1 - _startPos);
                                _startPos++;
                            }
                            else
                                _startPos = 0;
                        }
                        else
                        {
                            System.Array.Copy(_arr, index + 1, _arr, index, _nextPos - 1 - index);
                            _nextPos--;
                        }
                    }
                }
                return;
            }
            // Wrapped with free slots: count spans the tail and front segments; one or zero items
            // clears the ring, and index 0 just advances start.
            int count = _arr.Length - (_startPos - _nextPos);
            if (count <= 1) { Clear(); return; }
            if (index == 0)
            {
                _startPos++;
                if (_startPos == _arr.Length) { _startPos = 0; }
            }
            else
            {
                // Same choices as the full wrapped case, with the size test made against count;
                // when the front segment rotates down, _nextPos retreats, wrapping from 0 to the
                // last slot.
                index += _startPos;
                if (index < _arr.Length)
                {
                    if ((count - index + _startPos) << 2 > count)
                    {
                        //must count from _startPos
                        System.Array.Copy(_arr, _startPos, _arr, _startPos + 1, index - _startPos);
                        _startPos++;
                    }
                    else
                    {
                        System.Array.Copy(_arr, index + 1, _arr, index, _arr.Length - index - 1);
                        _arr[_arr.Length - 1] = _arr[0];
                        if (_nextPos > 1)
                        {
                            System.Array.Copy(_arr, 1, _arr, 0, _nextPos - 1);
                            _nextPos--;
                        }
                        else if (_nextPos < 1)
                            _nextPos = _arr.Length - 1;
                        else
                            _nextPos = 0;
                    }
                }
                else
                {
                    index -= _arr.Length;
                    if ((_arr.Length - _startPos + index) << 2 <= count)
                    {
                        System.Array.Copy(_arr, 0, _arr, 1, index);
                        _arr[0] = _arr[_arr.Length - 1];
                        if (_startPos < _arr.Length - 1)
                        {
                            System.Array.Copy(_arr, _startPos, _arr, _startPos + 1, _arr.Length - 1 - _startPos);
                            _startPos++;
                        }
                        else
                            _startPos = 0;
                    }
                    else
                    {
                        System.Array.Copy(_arr, index + 1, _arr, index, _nextPos - 1 - index);
                        _nextPos--;
                    }
                }
            }
        }

        public int Find(object value)
        {
            // Returns the logical index of the first slot found holding this reference, or -1.
            if (_nextPos > _startPos)
            {
                if (_startPos + 1 == _nextPos)
                {
                    if (_arr[_startPos] == value) return 0;
                    return -1;
                }
                for (int i = _startPos; i < _nextPos; i++)
                {
                    if (_arr[i] == value) return i - _startPos;
                }
                return -1;
            }
            else if (_nextPos == _startPos)
            {
                for (int i = 0; i < _arr.Length; i++)
                {
                    // Full: the whole array is scanned by slot and the slot converted to a logical
                    // index, so slot 1 with start 6 in 8 slots is logical 8 - 6 + 1 = 3.
                    if (_arr[i] == value) return i >= _startPos ? i - _startPos : _arr.Length - _startPos + i;
                }
                return -1;
            }
            var count = _arr.Length - (_startPos - _nextPos);
            // A count below 1 is the empty ring, whose _startPos equals the length.
            if (count < 1) return -1;
            if (count == 1)
            {
                if (_arr[_startPos] == value) return 0;
                return -1;
            }
            // _nextPos 0 means all items lie in [_startPos, length).
            if (_nextPos == 0)
            {
                for (int i = _startPos; i < _arr.Length; i++)
                {
                    if (_arr[i] == value) return i - _startPos;
                }
                return -1;
            }
            // Under a third full, the two segments are scanned in separate loops; otherwise one
            // pass over the array skips the unused gap. Both check the front segment first, so
            // when the same reference is in both segments, the later logical position is returned.
            if ((count << 1) + count < _arr.Length)
            {
                for (int i = 0; i < _nextPos; i++)
                {
                    if (_arr[i] == value) return _arr.Length - _startPos + i;
                }
                for (int i = _startPos; i < _arr.Length; i++)
                {
                    if (_arr[i] == value) return i - _startPos;
                }
                return -1;
            }
            else
            {
                for (int i = 0; i < _arr.Length; i++)
                {
                    if (i < _nextPos)
                    {
                        if (_arr[i] == value) return _arr.Length - _startPos + i;
                    }
                    else if (i >= _startPos && _arr[i] == value) return i - _startPos;
                }
                return -1;
            }
        }

        public void Remove(object val)
        {
            // Only the occurrence Find returns is removed.
            int index = Find(val);
            if (index > -1) Remove(index);
        }

        public void Remove(System.Collections.IList items)
        {
            // Removes every item for which items.Contains is true and keeps the rest in order; in
            // an unwrapped ring the survivors compact down toward start, and a ring left with none
            // becomes empty.
            if (_nextPos > _startPos)
            {
                int nextPos = _startPos;
                for (int i = _startPos; i < _nextPos; i++)
                {
                    if (!items.Contains(_arr[i]))
                    {
                        if (nextPos < i)
                        {
                            _arr[nextPos] = _arr[i];
                        }
                        nextPos++;
                    }
                }
                if (nextPos == _startPos)
                {
                    Clear();
                }
                else
                {
                    _nextPos = nextPos;
                }
            }
            else
            {
                if (_startPos == _arr.Length)
                {
                    return;
                }
                // Wrapped or full: the tail segment is compacted up toward the array end by
                // scanning backward, start lands just below its survivors, and the front segment
                // then compacts down toward slot 0.
                int startPos = _arr.Length - 1;
                for (int i = startPos; i >= _startPos; i--)
                {
                    if (!items.Contains(_arr[i]))
                    {
                        if (startPos > i)
                        {
                            _arr[startPos] = _arr[i];
                        }
                        startPos--;
                    }
                }
                _startPos = startPos + 1;
                if (_nextPos > 0)
                {
                    startPos = 0;
                    for (int i = 0; i < _nextPos; i++)
                    {
                        if (!items.Contains(_arr[i]))
                        {
                            if (startPos < i)
                            {
                                _arr[startPos] = _arr[i];
                            }
                            startPos++;
                        }
                    }
                    _nextPos = startPos;
                }
                // With no tail survivors, start sits at the length marker: remaining front items
                // make start 0 so they read as an unwrapped ring, and with none the ring is
                // cleared.
                if (_startPos == _arr.Length)
                {
                    if (_nextPos == 0)
                    {
                        Clear();
                    }
                    else
                    {
                        _startPos = 0;
                    }
                }
            }
        }

        public void RemoveNull()
        {
            // Same compaction as Remove(IList), keeping the non-null items.
            if (_nextPos > _startPos)
            {
                int nextPos = _startPos;
                for (int i = _startPos; i < _nextPos; i++)
                {
                    if (_arr[i] != null)
                    {
                        if (nextPos < i)
                        {
                            _arr[nextPos] = _arr[i];
                        }
                        nextPos++;
                    }
                }
                if (nextPos == _startPos)
                {
                    Clear();
                }
                else
                {
                    _nextPos = nextPos;
                }
            }
            else
            {
                if (_startPos == _arr.Length)
                {
                    return;
                }
                int startPos = _arr.Length - 1;
                for (int i = startPos; i >= _startPos; i--)
                {
                    if (_arr[i] != null)
                    {
                        if (startPos > i)
                        {
                            _arr[startPos] = _arr[i];
                        }
                        startPos--;
                    }
                }
                _startPos = startPos + 1;
                if (_nextPos > 0)
                {
                    startPos = 0;
                    for (int i = 0; i < _nextPos; i++)
                    {
                        if (_arr[i] != null)
                        {
                            if (startPos < i)
                            {
                                _arr[startPos] = _arr[i];
                            }
                            startPos++;
                        }
                    }
                    _nextPos = startPos;
                }
                if (_startPos == _arr.Length)
                {
                    if (_nextPos == 0)
                    {
                        Clear();
                    }
                    else
                    {
                        _startPos = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Walks from the newest item to the oldest, starting at _nextPos and stepping back one
        /// slot per MoveNext. unique is set for empty or unwrapped rings, where stepping below
        /// start ends the walk; otherwise negative positions map to the array end until they fall
        /// below start.
        /// </summary>
        class CircularArrayEnumerator : System.Collections.IEnumerator
        {
            CircularArray array;
            int pos;
            bool unique;

            internal CircularArrayEnumerator(CircularArray arr)
            {
                array = arr;
                Reset();
            }

            public bool MoveNext()
            {
                pos--;
                if (unique)
                {
                    return pos >= array._startPos;
                }
                if (pos < 0)
                {
                    // Example: 8 slots, start 6, next 2 visits positions 1, 0, -1 (slot 7) and -2
                    // (slot 6); then -3 maps to slot 5, below start, and the walk ends.
                    return array._arr.Length + pos >= array._startPos;
                }
                return true;
            }

            public object Current
            {
                get
                {
                    return pos < 0 ?
                        array._arr[array._arr.Length + pos] :
                        array._arr[pos];
                }
            }

            public void Reset()
            {
                // pos and unique are taken from the ring here, so later changes to its positions
                // are not reflected in them.
                pos = array._nextPos;
                unique = (array._startPos == array._arr.Length ||
                    array._nextPos > array._startPos);
            }
        }
        /// <summary>
        /// A public GetEnumerator lets foreach walk the ring, newest first, even though the class
        /// does not implement IEnumerable.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator()
        {
            return new CircularArrayEnumerator(this);
        }
    }
}
