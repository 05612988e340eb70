/*
 * Exposes the four edge values held by BoundsBase through read-only accessors, each returning its
 * stored field unchanged.
 */
namespace Geometry
{
    internal class Margins : BoundsBase
    {
        internal float Left()
        {
            return this.left;
        }

        internal float Top()
        {
            return this.top;
        }

        internal float Right()
        {
            return this.right;
        }

        internal float Bottom()
        {
            return this.bottom;
        }
    }
}
