/*
 * Supplies two comparers that order PointItem objects ascending by the Y or the X coordinate of
 * GetLocation(). A null argument throws ArgumentException rather than being ordered.
 */
using System;
using System.Collections.Generic;

internal sealed class PointSorters {
    private sealed class PointYComparer : IComparer<PointItem> {
        public int Compare(PointItem first, PointItem second) {
            if (first == null || second == null)
            {
                throw new ArgumentException(StringTable.Get(-531549633));
            }
            // Only the sign of the float difference matters: Y values 2.5 and 4.0 give -1.5, so
            // the result is -1. Equal values return 0, and so does a NaN coordinate, because both
            // comparisons are false.
            float difference = first.GetLocation().Y - second.GetLocation().Y;
            if (difference < 0f)
            {
                return -1;
            }
            if (difference > 0f)
            {
                return 1;
            }
            return 0;
        }
    }
    private sealed class PointXComparer : IComparer<PointItem> {
        public int Compare(PointItem first, PointItem second) {
            if (first == null || second == null)
            {
                throw new ArgumentException(StringTable.Get(-531549633));
            }
            float difference = first.GetLocation().X - second.GetLocation().X;
            if (difference < 0f)
            {
                return -1;
            }
            if (difference > 0f)
            {
                return 1;
            }
            return 0;
        }
    }
}
