/*
 * Holds a font's bounding box as four doubles. The edges are public read-only properties, while
 * each has an internal setter method so code in the same assembly can adjust it.
 */
namespace Aspose.Font
{
    public class FontBBox
    {
        private double xMin;

        private double yMin;

        private double xMax;

        private double yMax;

        /// <summary>
        /// A box made here starts with every edge at zero.
        /// </summary>
        internal FontBBox()
        {
            xMin = 0.0;
            yMin = 0.0;
            xMax = 0.0;
            yMax = 0.0;
        }

        /// <summary>
        /// Values are stored as given, with no check that a minimum is at or below its maximum.
        /// </summary>
        internal FontBBox(double xMin, double yMin, double xMax, double yMax)
        {
            this.xMin = xMin;
            this.yMin = yMin;
            this.xMax = xMax;
            this.yMax = yMax;
        }

        public double XMin
        {
            get { return xMin; }
        }

        internal void SetXMin(double value)
        {
            xMin = value;
        }

        public double YMin
        {
            get { return yMin; }
        }

        internal void SetYMin(double value)
        {
            yMin = value;
        }

        public double XMax
        {
            get { return xMax; }
        }

        internal void SetXMax(double value)
        {
            xMax = value;
        }

        public double YMax
        {
            get { return yMax; }
        }

        internal void SetYMax(double value)
        {
            yMax = value;
        }

        /// <summary>
        /// Uses exact double equality on all four edges, so 0.1 + 0.2 and 0.3 count as different
        /// bounds. A null argument throws NullReferenceException on the first field read.
        /// </summary>
        internal bool HasSameBounds(FontBBox other)
        {
            if (xMin == other.xMin
                && xMax == other.xMax
                && yMin == other.yMin
                && yMax == other.yMax)
            {
                return true;
            }

            return false;
        }
    }
}
