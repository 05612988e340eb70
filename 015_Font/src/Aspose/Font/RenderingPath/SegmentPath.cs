using System;

namespace Aspose.Font.RenderingPath
{
    /// <summary>
    /// Represents a segmented path.
    /// </summary>
    public class SegmentPath : ICloneable
    {
        private PathSegmentCollection segments;

        internal SegmentPath()
        {
            this.segments = new PathSegmentCollection();
        }

        /// <summary>
        /// Path segment list. See PathSegment for more information.
        /// </summary>
        public PathSegmentCollection Segments
        {
            get { return this.segments; }
        }

        //ICloneable Members
        /// <summary>
        /// Returns copy of object.
        /// </summary>
        /// <returns>Copy of object.</returns>
        public object Clone()
        {
            // Deep copy: each segment is copied in order, so changes to the clone leave this path
            // untouched.
            SegmentPath _segmentPath = new SegmentPath();
            foreach (IPathSegment _pathSegment in this.segments)
            {
                _segmentPath.Segments.Add(_pathSegment.Copy());
            }
            return _segmentPath;
        }
    }
}
