#region Usings

using DraneZo.Annotations;

#endregion

namespace DraneZo.Annotations
{
    /// <summary>
    ///   Provides information about the XYZ explicit destination.
    /// </summary>
    public sealed partial class XYZExplicitDestination : ExplicitDestination
    {
        #region Link Properties

        /// <summary>
        ///   Gets the left property of the destination.
        /// </summary>
        public double Left
        {
            // Left, Top and Zoom are read from array positions 2, 3 and 4 of the destination.
            get { return GetNumber(2); }
        }

        /// <summary>
        ///   Gets the top property of the destination.
        /// </summary>
        public double Top
        {
            get { return GetNumber(3); }
        }

        /// <summary>
        ///   Gets the zoom property of the destination.
        /// </summary>
        public double Zoom
        {
            get { return GetNumber(4); }
        }

        #endregion

        #region Methods

        private static Point ApplyRotation(Page page, Point point)
        {
            if (page.Rotate != Rotation.None)
            {
                var m = Matrix.Rotation(Matrix.GetAngle(page.Rotate));
                // The rotated page rectangle gives the offset that shifts rotated points back into
                // positive coordinates. For example, if the rotated rectangle starts at x = -800,
                // then 800 is added to x.
                var r = m.Transform(page.GetPageRect(true));
                m.E -= r.LowerLeftX;
                m.F -= r.LowerLeftY;
                point = m.Transform(point);
            }
            return point;
        }

        /// <summary>
        ///   Creates the destination.
        /// </summary>
        /// <param name = "page">The page.</param>
        /// <param name = "left">The left.</param>
        /// <param name = "top">The top.</param>
        /// <param name = "zoom">The zoom.</param>
        /// <param name = "considerRotation">if set to <c>true</c> [consider rotation].</param>
        /// <returns>The destination instance.</returns>
        public static XYZExplicitDestination CreateDestination(Page page, double left, double top, double zoom,
                                                               bool considerRotation)
        {
            var points = new Point(left, top);
            if (considerRotation)
            {
                // Without this step the coordinates are stored as given, which on a rotated page
                // places them in unrotated space.
                points = ApplyRotation(page, points);
            }
            return new XYZExplicitDestination(page, points.X, points.Y, zoom);
        }

        /// <summary>
        ///   Creates the destination.
        /// </summary>
        /// <param name = "page">The page.</param>
        /// <param name = "zoom">The zoom.</param>
        /// <returns>The destination instance.</returns>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page, double zoom)
        {
            var pageRect = page.GetPageRect(true);
            // Upper-left corner: left is 0 and top is the page height, always adjusted for
            // rotation.
            return CreateDestination(page, 0d, pageRect.Height, zoom, true);
        }

        /// <summary>
        ///   Creates the destination.
        /// </summary>
        /// <param name = "page">The page.</param>
        /// <returns>The destination instance.</returns>
        public static XYZExplicitDestination CreateDestinationToUpperLeftCorner(Page page)
        {
            // A zoom of 0 is passed through to the destination unchanged.
            return CreateDestinationToUpperLeftCorner(page, 0);
        }

        /// <summary>
        ///   Converts the destination properties to string representation.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            // Uses the fixed culture, so number formatting does not depend on the current thread's
            // culture.
            return string.Format(_culture, StringTable2.GetString2(2121733648), PageNumber, Left, Top, Zoom);
        }

        #endregion
    }
}
