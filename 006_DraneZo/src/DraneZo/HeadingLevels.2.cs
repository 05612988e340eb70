/*
 * Maps font sizes to heading levels, with level 1 for the largest size. AddLevels builds a list of
 * sizes kept in non-increasing order. GetLevelIndex then picks the nearest level for any size and
 * clamps sizes outside the list, while TryGetLevel accepts only a size within the threshold of a
 * listed one. Both lookups need at least one level added first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneZo
{
    public class HeadingLevels
    {
        /// <summary>
        /// Sizes run from largest to smallest, and index 0 is level 1.
        /// </summary>
        private readonly List<double> _levels;
        private readonly double _threshold;

        public HeadingLevels(double threshold)
        {
            _threshold = threshold;
            _levels = new List<double>(16);
        }

        public System.Collections.Generic.IList<double> AllLevels
        {
            get
            {
                return _levels.AsReadOnly();
            }
        }

        /// <summary>
        /// A batch of two or more sizes must be non-increasing and positive, or an
        /// ArgumentException is thrown; a single-size batch is not checked. On the first call every
        /// size is stored. After that, a size larger than the current last level is skipped, so the
        /// list stays ordered: levels [24, 18] plus [20, 14] become [24, 18, 14].
        /// </summary>
        public void AddLevels(System.Collections.Generic.ICollection<double> fontSizes)
        {
            if (fontSizes.Count > 1)
            {
                double minFontSize = double.MaxValue;

                foreach (double currentFontSize in fontSizes)
                {
                    if (currentFontSize <= minFontSize)
                    {
                        minFontSize = currentFontSize;

                        if (currentFontSize <= 0.0)
                        {
                            throw new ArgumentException(StringTable5.Lookup(-844470325));
                        }
                    }
                    else
                    {
                        throw new ArgumentException(StringTable5.Lookup(-844470499));
                    }
                }
            }

            if (_levels.Count == 0)
            {
                foreach (double currentFontSize in fontSizes)
                {
                    _levels.Add(currentFontSize);
                }
            }
            else
            {
                foreach (double currentFontSize in fontSizes)
                {
                    if (currentFontSize <= _levels[_levels.Count - 1])
                    {
                        _levels.Add(currentFontSize);
                    }
                }
            }
        }

        /// <summary>
        /// Sizes out of range are clamped: above the first level gives 1, below the last gives the
        /// count. Otherwise the loop finds the last level not smaller than the size, and the size
        /// goes to the nearer of that level and the next one, with ties going to the larger. With
        /// [24, 18, 12], 20 gives 2, 22 gives 1 and 12 gives 3.
        /// </summary>
        internal int GetLevelIndex(double fontSize)
        {
            if (!IsInRange(fontSize))
            {
                if (fontSize > this._levels[0])
                    return 1;
                else
                    return this._levels.Count;
            }

            int result = -1;
            for (int i = 0; i < this._levels.Count; i++)
            {
                double currentFontSize = this._levels[i];

                if (fontSize <= currentFontSize)
                {
                    result = i;
                }
                else if (result != -1)
                {
                    break;
                }
            }

            if (result == this._levels.Count - 1)
                return result + 1;
            // to avoid "out of range" exception
            else if (Math.Abs(this._levels[result] - fontSize) <= Math.Abs(fontSize - this._levels[result + 1]))
            {
                return result + 1;
            }
            else
            {
                return result + 2;
            }
        }

        /// <summary>
        /// Returns the 1-based level of the first listed size within ±threshold of fontSize. An
        /// out-of-range size or no match gives false with result -1. For example, with threshold
        /// 0.5 and [24, 18, 12], 18.3 gives 2 and 20 gives false.
        /// </summary>
        internal bool TryGetLevel(double fontSize, out int result)
        {
            result = -1;
            if (!this.IsInRange(fontSize))
            {
                return false;
            }
            for (int i = 0; i < this._levels.Count; i++)
            {
                double currentFontSize = this._levels[i];
                if (fontSize <= currentFontSize + this._threshold && fontSize >= currentFontSize - this._threshold)
                {
                    result = i + 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The range is inclusive, from the last (smallest) level up to the first (largest).
        /// </summary>
        private bool IsInRange(double fontSize)
        {
            if (fontSize > this._levels[0])
            {
                return false;
            }
            if (fontSize < this._levels[_levels.Count - 1])
            {
                return false;
            }
            return true;
        }
    }
}
