using System;

namespace DraneZo.Annotations
{
    /// <summary>
    /// Represents a destination that displays a page with coordinates (left, top) positioned at the upper-left corner
    /// of the window and the contents of the page magnified by the factor zoom.
    /// </summary>
    public sealed partial class XYZExplicitDestination : ExplicitDestination
    {
        /// <summary>
        /// Left coordinate of the upper-left corner of the destination.
        /// </summary>
        public double Left
        {
            // Positions 2 to 4 of the destination array hold left, top and zoom.
            get { return GetNumber(2); }
        }

        /// <summary>
        /// Top coordinate of the upper-left corner of the destination.
        /// </summary>
        public double Top
        {
            get { return GetNumber(3); }
        }

        /// <summary>
        /// Zoom factor for destination's contents. Zero means to preserve the viewer's zoom level.
        /// </summary>
        public double Zoom
        {
            get { return GetNumber(4); }
        }

        /// <summary>
        /// Maps the point through the page rotation, then shifts it so the rotated page rect's
        /// lower-left corner lands at the origin. An unrotated page returns the point unchanged.
        /// </summary>
        private static Point RotatePoint(Page page, Point point)
        {
            if (page.Rotate != Rotation.None)
            {
                Matrix matrix = Matrix.Rotation(Matrix.GetAngle(page.Rotate));
                Rectangle rc = matrix.Transform(page.GetPageRect(true));
                matrix.E -= rc.LLX;
                matrix.F -= rc.LLY;
                point = matrix.Transform(point);
            }
            return point;
        }

        /// <summary>
        /// Create new XYZ destination object. 
        /// </summary>
        /// <param name="page">Target page of the destination.</param>
        /// <param name="left">Left coordinate of the destination.</param>
        /// <param name="top">Top coordinate of the destination.</param>
        /// <param name="zoom">Zoom factor of the destination.</param>
        /// <param name="considerRotation">Consider rotation of the target page.</param>
        public static XYZExplicitDestination CreateDestination(Page page, double left, double top, double zoom, bool considerRotation)
        {
            // Take into account rotation of the target page.
            Point point = new Point(left, top);
            // When considerRotation is false, the coordinates are stored exactly as given.
            if (considerRotation) point = RotatePoint(page, point);
            return new XYZExplicitDestination(page, point.X, point.Y, zoom);
        }

        /// <summary>
        /// Create new destination which refers to the upper left corner of the page, with the specified zoom factor.
        /// </summary>
        /// <param name="page">Target page.</param>
        /// <param name="zoom">Zoom factor of the destination.</param>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page, double zoom)
        {
            // Consider rotation of the target page.
            Rectangle rc = page.GetPageRect(true);
            // Left 0 with top equal to the page height is the upper-left corner in unrotated
            // space. CreateDestination then maps it for the page rotation.
            return CreateDestination(page, 0, rc.Height, zoom, true);
        }

        /// <summary>
        /// Create new destination which refers to the upper left corner of the page, preserving the viewer's zoom level.
        /// </summary>
        /// <param name="page">Target page.</param>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page)
        {
            return CreateDestinationToUpperLeftCorner(page, 0);
        }

        /// <summary>
        /// Returns string representation of the object.
        /// </summary>
        /// <returns>String in format (PageNumber Left Top Zoom).</returns>
        public override string ToString()
        {
            // InvariantCulture keeps the number format the same in every locale.
            return string.Format(this.InvariantCulture, ResourceStrings.ezih(937203052), this.PageNumber, this.Left, this.Top, this.Zoom);
        }
    }
}
