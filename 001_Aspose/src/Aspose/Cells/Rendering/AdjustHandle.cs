/*
 * Stores one adjust handle: a Polar flag, two values U and V each with its own minimum and
 * maximum, and a position held as an AdjustmentPoint. All fields are readonly, so a handle cannot
 * change once built. The first constructor takes the longs as given. The second resolves every
 * string, including the position, through Geometry2D.AdjustableToLong, passing the same
 * name-to-index map and guide list to each call so that all eight values are read against one set
 * of guides.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Rendering
{
    internal class AdjustHandle
    {
        public readonly bool Polar;
        public readonly long U, MinU, MaxU, V, MinV, MaxV;
        public readonly AdjustmentPoint Pos;

        public AdjustHandle(bool polar, long u, long minU, long maxU, long v, long minV, long maxV,
            long posX, long posY)
        {
            Polar = polar;
            U = u;
            MinU = minU;
            MaxU = maxU;
            V = v;
            MinV = minV;
            MaxV = maxV;
            Pos = new AdjustmentPoint(posX, posY);
        }

        public AdjustHandle(
            bool polar,
            string u, string minU, string maxU,
            string v, string minV, string maxV,
            string posX, string posY,
            System.Collections.IDictionary nameToIndex,
            System.Collections.ArrayList geomGuides)
        {
            Polar = polar;
            U = Geometry2D.AdjustableToLong(u, nameToIndex, geomGuides);
            MinU = Geometry2D.AdjustableToLong(minU, nameToIndex, geomGuides);
            MaxU = Geometry2D.AdjustableToLong(maxU, nameToIndex, geomGuides);
            V = Geometry2D.AdjustableToLong(v, nameToIndex, geomGuides);
            MinV = Geometry2D.AdjustableToLong(minV, nameToIndex, geomGuides);
            MaxV = Geometry2D.AdjustableToLong(maxV, nameToIndex, geomGuides);
            Pos = new AdjustmentPoint(posX, posY, nameToIndex, geomGuides);
        }
    }
}
