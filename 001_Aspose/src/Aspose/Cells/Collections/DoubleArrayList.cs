using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Collections
{
    /// <summary>
    /// An array list of double.
    /// </summary>
    internal class DoubleArrayList
    {
        #region Fields
        double[] _value;
        int _increment;
        /// <summary>
        /// Slots from _size up to the array length are unused.
        /// </summary>
        int _size = 0;
        #endregion

        #region ctor

        /// <summary>
        /// Constructs the list.
        /// </summary>
        /// <param name="initSize">Inital size.</param>
        /// <param name="increment">Increment.</param>
        public DoubleArrayList(int initSize, int increment)
        {
            _value = new double[initSize];
            _increment = increment;
        }

        internal DoubleArrayList(int initSize)
        {
            _value = new double[initSize];
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the element count of list.
        /// </summary>
        public int Count
        {
            get { return _size; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adds an element.
        /// </summary>
        /// <param name="val">The element to add.</param>
        public void Add(double val)
        {
            if (_size == _value.Length)
            {
                // An increment below 1 grows the array by its current size, which doubles
                // capacity: 8 full slots become 16.
                int inc = _increment < 1 ? Math.Max(_size, 1) : _increment;
                double[] newVal = new double[_size + inc];
                Array.Copy(_value, 0, newVal, 0, _size);
                _value = newVal;
            }

            _value[_size++] = val;
        }

        public void Add(double val, int count)
        {
            if (_size + count > _value.Length)
            {
                int inc = _increment < 1 ? _size : _increment;
                // When the step cannot hold the whole run, count is added to it. With 10 items,
                // increment 4 and count 6, the new array has 10 + 10 = 20 slots.
                if (inc <= count)
                {
                    inc += count;
                }
                double[] newVal = new double[_size + inc];
                Array.Copy(_value, 0, newVal, 0, _size);
                _value = newVal;
            }
            PalArrayUtil.Fill(_value, _size, _size + count, val);
            _size += count;
        }
        public double this[int index]
        {
            get { return _value[index]; }
        }

        /// <summary>
        /// Removes the range from inclusive to exclusive and shifts the tail left. With 10 items,
        /// Remove(2, 5) moves items 5..9 to 2..6 and leaves 7.
        /// </summary>
        public void Remove(int from, int to)
        {
            if (_size > to)
                Array.Copy(_value, to, _value, from, _size - to);
            _size -= (to - from);
        }

        /// <summary>
        /// Inserts a value to the specifed location of the list
        /// </summary>
        /// <param name="index">Insert location of the list.</param>
        /// <param name="value">The inserted value.</param>
        internal void Insert(int index, double value)
        {
            EnsureCapacity(1);
            if (index < _size)
                Array.Copy(_value, index, _value, index + 1, _size - index);
            _value[index] = value;
            _size++;
        }

        /// <summary>
        /// Inserts values to the specifed location of the list
        /// </summary>
        /// <param name="index">Insert location of the list.</param>
        /// <param name="values">The inserted values.</param>
        internal void Insert(int index, double[] values, int srcOffset, int length)
        {
            EnsureCapacity(length);
            if (index < _size)
                Array.Copy(_value, index, _value, index + length, _size - index);
            Array.Copy(values, srcOffset, _value, index, length);
            _size += length;
        }

        internal void Insert(int index, double[] values)
        {
            Insert(index, values, 0, values.Length);
        }

        /// <summary>
        /// Ensures the capacity of list.
        /// </summary>
        /// <param name="length">Capacity length.</param>
        internal void EnsureCapacity(int length)
        {
            int allocSize = _size + length;
            if (allocSize > _value.Length)
            {
                // Doubles the required size rather than the current capacity: with 10 items and
                // length 3, the new array has 26 slots.
                double[] newVal = new double[allocSize << 1];
                Array.Copy(_value, 0, newVal, 0, _size);
                _value = newVal;
            }
        }

        /// <summary>
        /// Converts the list to an array.
        /// </summary>
        /// <returns>An array of double.</returns>
        public double[] ToArray()
        {
            double[] arr = new double[_size];
            Array.Copy(_value, 0, arr, 0, _size);
            return arr;
        }

        /// <summary>
        /// This is the backing array itself. Its length is the capacity and only the first Count
        /// entries are live. Any growth replaces it, so a held reference goes stale.
        /// </summary>
        public double[] Buffer
        {
            get { return _value; }
        }

        #endregion
    }
}
