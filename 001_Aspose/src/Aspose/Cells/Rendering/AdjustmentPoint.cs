/*
 * Holds a fixed X/Y pair of longs, either given directly or resolved from two strings by
 * Geometry2D.AdjustableToLong against the caller's name-to-index map and guide list.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Rendering
{
    internal class AdjustmentPoint
    {
        public readonly long X, Y;

        public AdjustmentPoint(string x, string y, System.Collections.IDictionary nameToIndex,
            System.Collections.ArrayList geomGuides)
        {
            X = Geometry2D.AdjustableToLong(x, nameToIndex, geomGuides);
            Y = Geometry2D.AdjustableToLong(y, nameToIndex, geomGuides);
        }

        public AdjustmentPoint(long x, long y)
        {
            X = x;
            Y = y;
        }
    }
}
