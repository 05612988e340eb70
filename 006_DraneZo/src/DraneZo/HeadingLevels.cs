/*
 * Assigns 1-based heading levels to font sizes, with level 1 being the largest stored size.
 * AddLevels checks and appends descending sizes, GetLevelIndex snaps any size to the nearest
 * level, and TryGetLevel accepts only sizes within the threshold of a level. Both lookups read
 * levels[0], so AddLevels must have stored a size first.
 */
using System;
using System.Collections.Generic;

namespace DraneZo
{
    public class HeadingLevels
    {
        private readonly List<double> levels;
        private readonly double threshold;
        public HeadingLevels(double threshold)
        {
            this.threshold = threshold;
            levels = new List<double>(16);
        }

        public IList<double> AllLevels => this.levels.AsReadOnly();

        public void AddLevels(ICollection<double> fontSizes)
        {
            double current = default;
            // Order and positivity are checked only when more than one size is given.
            if (fontSizes.Count > 1)
            {
                double previous = double.MaxValue;
                foreach (double size in fontSizes)
                {
                    current = size;
                    if (current <= previous)
                    {
                        previous = current;
                        if (current <= 0)
                        {
                            throw new ArgumentException("The input font size is negative");
                        }

                        continue;
                    }

                    throw new ArgumentException("Input fonts array must be sorted in descending order");
                }
            }

            if (levels.Count == 0)
            {
                foreach (double size in fontSizes)
                {
                    levels.Add(size);
                }

                return;
            }

            // On later calls a size is appended only if it is no larger than the current last
            // level, so the list stays non-increasing and larger sizes are dropped.
            foreach (double size in fontSizes)
            {
                if (size <= levels[levels.Count - 1])
                {
                    levels.Add(size);
                }
            }
        }

        internal int GetLevelIndex(double fontSize)
        {
            if (!IsInRange(fontSize))
            {
                // Sizes above the largest level clamp to level 1, and sizes below the smallest
                // clamp to the last level.
                if (fontSize > levels[0])
                {
                    return 1;
                }

                return levels.Count;
            }

            int index = -1;
            // Leaves index at the last level still at least fontSize. For example, with levels 24,
            // 18, 12 and size 16, index is 1.
            for (int num = 0; num < levels.Count; num++)
            {
                double level = levels[num];
                if (fontSize <= level)
                {
                    index = num;
                }
                else if (index != -1)
                {
                    break;
                }
            }

            if (index == levels.Count - 1)
            {
                return index + 1;
            }

            // Picks the closer of the two neighbours, and a tie goes to the larger size. Size 16
            // gives 2 (nearer 18), and size 14 gives 3 (nearer 12).
            if (Math.Abs(levels[index] - fontSize) <= Math.Abs(fontSize - levels[index + 1]))
            {
                return index + 1;
            }

            return index + 2;
        }

        internal bool TryGetLevel(double fontSize, out int level)
        {
            level = -1;
            if (!IsInRange(fontSize))
            {
                return false;
            }

            // Scans from the largest size, so if windows overlap the first match wins.
            for (int num = 0; num < levels.Count; num++)
            {
                double num2 = levels[num];
                if (fontSize <= num2 + threshold && fontSize >= num2 - threshold)
                {
                    level = num + 1;
                    return true;
                }
            }

            return false;
        }

        private bool IsInRange(double fontSize)
        {
            if (fontSize > levels[0])
            {
                return false;
            }

            if (fontSize < levels[levels.Count - 1])
            {
                return false;
            }

            return true;
        }
    }
}
