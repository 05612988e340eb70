/*
 * Describes a connection site as a fixed position plus a direction value, either given as longs or
 * resolved from strings through Geometry2D.AdjustableToLong with the caller's name-to-index map
 * and guide list.
 */
using System.Collections.Generic;

namespace Aspose.Cells.Rendering
{
    internal class ConnectionSite
    {
        public readonly AdjustmentPoint Pos;
        public readonly long Direction;

        public ConnectionSite(string posX, string posY, string direction,
            System.Collections.IDictionary nameToIndex, System.Collections.ArrayList geomGuides)
        {
            Pos = new AdjustmentPoint(posX, posY, nameToIndex, geomGuides);
            Direction = Geometry2D.AdjustableToLong(direction, nameToIndex, geomGuides);
        }

        public ConnectionSite(long posX, long posY, long direction)
        {
            Pos = new AdjustmentPoint(posX, posY);
            Direction = direction;
        }
    }
}
