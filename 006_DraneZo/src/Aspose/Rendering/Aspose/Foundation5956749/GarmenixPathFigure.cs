namespace Aspose.Rendering.Aspose.Foundation5956749
{
    using System.Drawing;

    /// <summary>
    /// Represents a figure in a path.
    /// </summary>
    [System.Serializable]
    internal sealed class GarmenixPathFigure : GarmenixCompositeNode
    {
        private bool mIsClosed;

        /// <summary>
        /// Initializes a new instance of the GarmenixPathFigure class.
        /// </summary>
        public GarmenixPathFigure()
            : base()
        {
        }

        /// <summary>
        /// Gets or sets whether the figure is closed.
        /// </summary>
        public bool IsClosed()
        {
            return mIsClosed;
        }
        public void SetClosed(bool m)
        {
            mIsClosed = m;
        }

        /// <summary>
        /// Accepts visitor oblect.
        /// </summary>
        /// <param name="visitor">Visitor oblect.</param>
        public override void Accept(lfo visitor)
        {
            visitor.xtk(this);
            base.Accept(visitor);
            visitor.xtl(this);
        }

        /// <summary>
        /// Creates figure from the points.
        /// </summary>
        /// <param name="points">Points.</param>
        /// <param name="isClosed">Is figure closed.</param>
        /// <returns>Created figure.</returns>
        public static GarmenixPathFigure FromPoints(PointF[] points, bool isClosed)
        {
            GarmenixPathFigure figure = new GarmenixPathFigure();
            figure.SetClosed(isClosed);
            figure.AddPolyLine(points);
            return figure;
        }

        /// <summary>
        /// Creates figure from the points.
        /// </summary>
        /// <param name="start">Start point.</param>
        /// <param name="end">End point.</param>
        /// <returns>Created figure.</returns>
        public static GarmenixPathFigure FromLine(PointF start, PointF end)
        {
            GarmenixPathFigure figure = new GarmenixPathFigure();
            figure.AddLine(start, end);
            return figure;
        }

        /// <summary>
        /// Creates figure from the rectangle.
        /// </summary>
        /// <param name="rect">Rectangle.</param>
        /// <returns>Created figure.</returns>
        public static GarmenixPathFigure FromRectangle(RectangleF rect)
        {
            GarmenixPathFigure figure = new GarmenixPathFigure();
            // Rectangle figures are always closed; the closing edge back to the first point is
            // implied.
            figure.SetClosed(true);
            figure.AddRectangle(rect);
            return figure;
        }

        public static GarmenixPathFigure FromBeziers(PointF[] beziers)
        {
            GarmenixPathFigure figure = new GarmenixPathFigure();
            figure.SetClosed(false);
            figure.AddBeziers(beziers);
            return figure;
        }

        public void AddPolyLine(PointF[] points)
        {
            GarmenixPolyLineSegment segment = new GarmenixPolyLineSegment(points);
            Add(segment);
        }

        /// <summary>
        /// Adds line from start to end.
        /// </summary>
        /// <param name="start">Start point.</param>
        /// <param name="end">End point.</param>
        public void AddLine(PointF start, PointF end)
        {
            GarmenixPolyLineSegment segment = new GarmenixPolyLineSegment();
            segment.dxef().Add(start);
            segment.dxef().Add(end);
            Add(segment);
        }

        /// <summary>
        /// Adds rectangle.
        /// </summary>
        /// <param name="rect">Rectangle to add.</param>
        public void AddRectangle(RectangleF rect)
        {
            GarmenixPolyLineSegment segment = new GarmenixPolyLineSegment();
            // Corners run top-left, top-right, bottom-right, bottom-left.
            segment.dxef().Add(new PointF(rect.Left, rect.Top));
            segment.dxef().Add(new PointF(rect.Right, rect.Top));
            segment.dxef().Add(new PointF(rect.Right, rect.Bottom));
            segment.dxef().Add(new PointF(rect.Left, rect.Bottom));
            Add(segment);
        }

        /// <summary>
        /// Adds a Bezier curve to this figure.
        /// </summary>
        public void AddBeziers(PointF[] beziers)
        {
            int len = beziers.Length;
            // Points are read in steps of three, with each curve's end point being the next
            // curve's start. For 7 points this makes two curves: 0-3 and 3-6. Points left over
            // after the last full curve are ignored.
            for (int i = 0; i < len - 3; i += 3)
            {
                Add(new ryb(beziers[i], beziers[i + 1], beziers[i + 2], beziers[i + 3]));
            }
        }

        /// <summary>
        /// Adds shape to path.
        /// </summary>
        /// <param name="shape">Shape.</param>
        public void AddShape(rrc shape)
        {
            // Each hwf item from the shape becomes its own segment.
            hwf[] points = shape.encf();
            for (int i = 0; i < points.Length; i++)
            {
                ryb segment = new ryb(points[i]);
                Add(segment);
            }
        }

        /// <summary>
        /// Adds shape to path.
        /// </summary>
        /// <param name="shape">Shape.</param>
        /// <param name="maximumAngle">Maximum angle in radians.</param>
        public void AddShape(rrc shape, float maximumAngle)
        {
            hwf[] points = shape.csln(maximumAngle);
            for (int i = 0; i < points.Length; i++)
            {
                ryb segment = new ryb(points[i]);
                Add(segment);
            }
        }

        /// <summary>
        /// Transforms figure.
        /// </summary>
        /// <param name="matrix">Transformation matrix.</param>
        public void Transform(gpg matrix)
        {
            for (int i = 0; i < GetChildCount(); i++)
            {
                // Every child must be an onl segment or the cast throws.
                onl segment = (onl)this[i];
                segment.cfur(matrix);
            }
        }

        /// <summary>
        /// Deep clone of this GarmenixPathFigure object.
        /// </summary>
        public GarmenixPathFigure Clone()
        {
            GarmenixPathFigure result = new GarmenixPathFigure();
            result.mIsClosed = this.mIsClosed;

            for (int i = 0; i < this.GetChildCount(); i++)
            {
                // Each segment is copied through bucp.
                lev sourceSegment = (lev)this[i];
                result.Add(sourceSegment.bucp());
            }

            return result;
        }

        /// <summary>
        /// Clean figure from redundant points by checking whether point belongs to the same line as another ones.
        /// </summary>
        /// <param name="pretty">Round portion</param>
        /// <returns></returns>
        public bool RemoveRedundantPoints(int pretty)
        {
            // Check if all linear path
            int i, j;
            bool isLinear = false;
            // Only figures made purely of polyline segments are simplified; an empty figure or one
            // holding any other segment returns false unchanged.
            for (i = 0; i < this.GetChildCount(); i++)
            {
                if (this[i] is GarmenixPolyLineSegment)
                    isLinear = true;
                else
                {
                    isLinear = false;
                    break;
                }
            }

            if (!isLinear)
                return false;

            // Create Point collection
            System.Collections.Generic.List<PointF> rtnPoints = new System.Collections.Generic.List<PointF>();
            PointF previousPoint = PointF.Empty;
            for (j = 0; j < this.GetChildCount(); j++)
            {
                GarmenixPolyLineSegment plSegment = this[j] as GarmenixPolyLineSegment;
                foreach (PointF pt in plSegment.dxef())
                {
                    if (rtnPoints.Count > 0)
                    {
                        // Deltas rounded to `pretty` decimal places; a point is dropped when both
                        // deltas round to 0. With pretty=2, (1.001, 1) after (1, 1) is dropped.
                        float xDelta = (float)System.Math.Round(pt.X - previousPoint.X, pretty);
                        float yDelta = (float)System.Math.Round(pt.Y - previousPoint.Y, pretty);
                        // Only consecutive duplicates are removed; collinear points are kept
                        // despite the summary above.
                        if (xDelta.Equals(0) && yDelta.Equals(0))
                            continue;
                    }
                    rtnPoints.Add(pt);
                    previousPoint = pt;
                }
            }

            // Replace polylinesegment and add new one
            this.Clear();
            this.Add(new GarmenixPolyLineSegment(rtnPoints));

            return true;
        }
    }
}
