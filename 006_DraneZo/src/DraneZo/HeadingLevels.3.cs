/*
 * Maps font sizes to heading levels. AddLevels fills a list of sizes in non-increasing order, one
 * per level, so level 1 is the largest size. FindLevelIndex picks the nearest level for any size,
 * and TryGetLevel matches a size to a level only within the threshold. Both return 1-based levels
 * and read the first and last entries, so at least one size must have been added first.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    /// <summary>
    /// Represents service class for internal usage.
    /// </summary>
    public class HeadingLevels
    {
        /// <summary>
        /// Sizes in non-increasing order; index i is level i + 1.
        /// </summary>
        private readonly List<double> _values;
        /// <summary>
        /// Tolerance that TryGetLevel applies on each side of a level size.
        /// </summary>
        private readonly double _threshold;

        /// <summary>
        /// Initializes new instance of <see cref="DraneZo.HeadingLevels"/> class.
        /// </summary>
        /// <param name="threshold">Tolerance value.</param>
        public HeadingLevels(double threshold)
        {
            _threshold = threshold;
            _values = new List<double>(16);
        }

        /// <summary>
        /// Gets all levels.
        /// </summary>
        public IList<double> AllLevels { get { return _values.AsReadOnly(); } }

        /// <summary>
        /// Adds the levers.
        /// </summary>
        /// <param name="fontSizes">Font sizes.</param>
        public void AddLevels(ICollection<double> fontSizes)
        {
            // Order and sign are validated only for two or more sizes; a single size is added
            // unchecked.
            if (fontSizes.Count > 1)
            {
                //Check collection for order. Order must satisfy the following requirement:
                //each value is less than or equal to the preceding one.
                double prev = double.MaxValue;
                foreach (double curr in fontSizes)
                {
                    if (curr <= prev)
                    {
                        prev = curr;
                        if (curr <= 0)
                        {
                            throw new ArgumentException("Font size shouldn't be negative");
                        }
                    }
                    else
                    {
                        throw new ArgumentException("Font sizes are used to determine headings, so first level heading must have smallest font size");
                    }
                }
            }

            // The first call copies the sizes in the order given.
            if (_values.Count == 0)
            {
                foreach (double temp in fontSizes)
                    _values.Add(temp);
            }
            else
            {
                //Add only values not larger than the last one if the collection is not empty.
                foreach (double temp in fontSizes)
                    if (temp <= _values[_values.Count - 1])
                    {
                        _values.Add(temp);
                    }
            }
        }

        /// <summary>
        /// Finds the nearest level, 1-based. E.g. with levels [20, 16, 12] and size 15, the last
        /// entry not below 15 is 16 at index 1, and 15 is closer to 16 than to 12, so it returns
        /// level 2; size 13 gives level 3. Ties go to the larger size. Sizes above the first entry
        /// give 1, and sizes below the last give the level count.
        /// </summary>
        internal int FindLevelIndex(double size)
        {
            if (IsSizeInRange(size))
            {
                int foundIndex = -1;
                for (int index = 0; index < _values.Count; index++)
                {
                    double current = _values[index];
                    if (size <= current)
                    {
                        foundIndex = index;
                    }
                    else if (foundIndex != -1)
                    {
                        break;
                    }
                }

                if (foundIndex == _values.Count - 1)
                {
                    //Greater than last element.
                    return foundIndex + 1;
                }

                if (Math.Abs(_values[foundIndex] - size) <= Math.Abs(size - _values[foundIndex + 1]))
                    return foundIndex + 1;

                return foundIndex + 2;
            }
            else
            {
                if (size > _values[0])
                {
                    return 1;
                }
                return _values.Count;
            }
        }

        /// <summary>
        /// The first level within the tolerance wins. E.g. with threshold 0.5 and levels [20, 16,
        /// 12], size 15.7 matches level 2, while 14 matches none and returns false with index -1.
        /// </summary>
        internal bool TryGetLevel(double size, out int index)
        {
            index = -1;

            if (IsSizeInRange(size))
            {
                for (int i = 0; i < _values.Count; i++)
                {
                    double current = _values[i];
                    if (size <= current + _threshold)
                    {
                        if (size >= current - _threshold)
                        {
                            index = i + 1;
                            return true;
                        }
                    }
                }
                return false;
            }

            return false;
        }

        /// <summary>
        /// Inclusive range between the largest (first) and the smallest (last) size.
        /// </summary>
        private bool IsSizeInRange(double size)
        {
            if (size > _values[0] || size < _values[_values.Count - 1])
            {
                return false;
            }
            else
            {
                return true;            
            }
        }
    }
}
