/*
 * Holds a path as shapes in a Hashtable keyed by integers, where the constructors and ClosePath
 * add each shape under the key shapes.Count, so keys run 0, 1, 2 in insertion order unless entries
 * are removed through the public Shapes table. A path counts as closed when the first shape's
 * first point exactly equals the last shape's last point. ClosePath uses that test and the
 * first/last point helpers to append a connecting Line. DeepClone rebuilds the table with cloned
 * shapes under the same keys.
 */
using System;
using System.Collections;

namespace DraneZo.Generator
{
    /// <summary>
    /// Area Defined by Path (closed or not)
    /// </summary>
    [Obsolete("DraneZo.Generator namespace is obsolete")]
    public class PathArea : ClosedShape
    {
        /// <summary>
        /// Collection of shapes
        /// </summary>
        internal Hashtable shapes = new System.Collections.Hashtable();

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PathArea()
        {
            // Default style: no dash pattern (both lengths zero), unfilled, line width 1, and
            // black stroke and fill in RGB.
            GraphInfo.DashLengthInBlack = 0.0f;
            GraphInfo.DashLengthInWhite = 0.0f;
            this.GraphInfo.IsFilled = false;
            this.GraphInfo.LineWidth = 1f;
            this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Construction from array of Shapes
        /// </summary>
        /// <param name="shapeArr"></param>
        public PathArea(Shape[] shapeArr)
        {
            GraphInfo.DashLengthInBlack = 0.0f;
            GraphInfo.DashLengthInWhite = 0.0f;
            this.GraphInfo.IsFilled = false;
            this.GraphInfo.LineWidth = 1f;
            this.GraphInfo.Color.ColorSpaceType = ColorSpaceType.Rgb;
            this.GraphInfo.Color.RgbColorSpace = System.Drawing.Color.Black;
            this.GraphInfo.FillColor.ColorSpaceType = ColorSpaceType.Rgb;
            this.GraphInfo.FillColor.RgbColorSpace = System.Drawing.Color.Black;

            // Each shape is keyed by the current count, so the first gets 0 and the next gets 1;
            // GetFirstPoint and GetLastPoint depend on this numbering.
            foreach (Shape sh in shapeArr)
            {
                shapes.Add(shapes.Count, sh);
            }
        }

        /// <summary>
        /// Constructor with collection Graphs
        /// </summary>
        /// <param name="graph"></param>
        public PathArea(Graph graph)
        {
            // Style is copied from the graph, and the shapes table stays empty.
            GraphInfoHelper.CopyFrom(this.GraphInfo, graph.GraphInfo, false);
        }

        /// <summary>
        /// Constructor with Graph and Shapes
        /// </summary>
        /// <param name="graph"></param>
        /// <param name="shapeArr"></param>
        public PathArea(Graph graph, Shape[] shapeArr)
        {
            GraphInfoHelper.CopyFrom(this.GraphInfo, graph.GraphInfo, false);
            foreach (Shape sh in shapeArr)
            {
                shapes.Add(shapes.Count, sh);
            }
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Collection of shapes
        /// </summary>
        public System.Collections.Hashtable Shapes
        {
            get { return this.shapes ; }
        }

        #endregion

        /// <summary>
        /// Returns True if path closed
        /// </summary>
        /// <returns></returns>
        internal bool IsClosed()
        {
            // An empty path is never closed; this check also keeps GetFirstPoint from reading the
            // missing key 0.
            if (shapes.Count < 1)
            {
                return false;
            }
            else
            {
                float[] firstPoint = GetFirstPoint();

                float[] lastPoint = GetLastPoint();

                // Uses exact float comparison, so (0,0) and (0,0.0001) count as an open path.
                if ((null != firstPoint) && (null != lastPoint) &&  (firstPoint[0] == lastPoint[0]) && (firstPoint[1] == lastPoint[1]))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets first point
        /// </summary>
        /// <returns></returns>
        internal float[] GetFirstPoint()
        {
            // A missing key 0 yields null and then a NullReferenceException; a shape that is not a
            // NonClosedShape throws InvalidCastException.
            return ((NonClosedShape)shapes[0]).FirstPoint();
        }


        /// <summary>
        /// Gets last point
        /// </summary>
        /// <returns></returns>
        internal float[] GetLastPoint()
        {
            // The last shape sits at key Count-1; with three shapes that is key 2.
            return ((NonClosedShape)shapes[shapes.Count - 1]).LastPoint();
        }


        /// <summary>
        /// Close path to first point
        /// </summary>
        internal void ClosePath()
        {
            if (!IsClosed() && shapes.Count > 0)
            {
                float[] fp = GetFirstPoint();
                float[] lp = GetLastPoint();
                if ((null != fp) && (null != lp))
                {
                    // Coordinates are start x, start y, end x, end y, running from the last point
                    // back to the first: last (5,5) and first (0,0) give {5,5,0,0}.
                    float[] pt = new float[] { lp[0], lp[1], fp[0], fp[1] };
                    Line ln = new Line(pt);
                    // Stored under the next key, so the closing line becomes the new last shape.
                    shapes.Add(shapes.Count, ln);
                }
            }
        }

        /// <summary>
        /// Create copy of PathArea
        /// </summary>
        /// <returns></returns>
        internal override object DeepClone()
        {
            PathArea pAr = new PathArea();
            // Replaces the defaults set by the parameterless constructor with a clone of this
            // path's style.
            pAr.GraphInfo = GraphInfo.Clone() as GraphInfo;
            // Keys are carried over unchanged, and null entries are skipped, which leaves a gap in
            // the copy's keys.
            foreach (int key in shapes.Keys)
            {
                object val = shapes[key];
                if (null != val)
                {
                    pAr.Shapes.Add(key, ((Shape)val).DeepClone());
                }
            }
            return pAr;
        }
    }
}
