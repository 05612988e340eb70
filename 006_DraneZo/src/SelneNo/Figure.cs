/*
 * Keeps an ordered list of path segments for one figure, with a closed flag that changes how the
 * outline is assembled. Bounds come from unioning each segment's own bounds, with or without a
 * matrix and pen, and Transform applies a matrix to every segment in place. GetCurvePoints walks
 * the list and gathers the curve pieces of each curved segment. Using GetNextGraphicsCurveStart to
 * find the next curved segment with wraparound, it inserts straight LineSegments that join open
 * pieces and, for a closed figure, close the outline. ReverseSegments flips both the list order
 * and each shape segment's direction.
 */
using System;

namespace SelneNo
{
    using System.Collections.Generic;

    internal sealed class Figure : GraphicsPathBase
    {
        /// <summary>
        /// Order matters: GetCurvePoints joins curved segments by end and start points in list
        /// order.
        /// </summary>
        private readonly List<PathSegment> segments = new List<PathSegment>();
        /// <summary>
        /// False until SetClosed(true); while true, GetCurvePoints adds closing lines.
        /// </summary>
        private bool isClosed;

        public Figure()
        {
        }

        public PathSegment[] GetSegements()
        {
            // Returns a new array; adding to or removing from it leaves the figure's own list
            // unchanged.
            return segments.ToArray();
        }

        #region GraphicsPathBase Implementation
        public override RectangleF GetBounds()
        {
            // One bounds entry per segment, merged by RectangleUtils.GetRectUnion.
            RectangleF[] boundsArray = new RectangleF[segments.Count];
            for (int i = 0; i < segments.Count; i++)
            {
                boundsArray[i] = segments[i].GetBounds();
            }

            return RectangleUtils.GetRectUnion(boundsArray);
        }

        public bool IsClosed()
        {
            return this.isClosed;
        }

        public void SetClosed(bool closed)
        {
            this.isClosed = closed;
        }

        public CurveSegment[] GetCurvePoints()
        {
            int startSegIndex;
            CurveSegment[] curvePts;
            Tuple<int, PathSegment> nextSegment;
            int nextSptStartSegIndex;

            List<CurveSegment> curvePoints = new List<CurveSegment>();
            // These hold the start and end indices of the current run of open shape segments. A
            // value of -1 means no run, and both reset whenever a run is closed or broken off.
            nextSptStartSegIndex = -1;
            int nextSptEndSegIndex = -1;
            for (startSegIndex = 0; startSegIndex < this.segments.Count; startSegIndex++)
            {
                PathSegment currentSeg = this.segments[startSegIndex];
                // Non-curved segments are skipped; only the lines added below bridge across them.
                if (currentSeg.IsCurved())
                {
                    curvePts = currentSeg.GetCurvePoints();
                    curvePoints.AddRange(curvePts);
                    ShapeSegment nextSeg = currentSeg as ShapeSegment;
                    // Closed shape segments, and curved segments that are not ShapeSegments,
                    // contribute their points and nothing else.
                    if (nextSeg != null && !nextSeg.IsClosed())
                    {
                        // The first open segment seen starts the run; each later one moves the
                        // run's end forward.
                        if (nextSptStartSegIndex < 0)
                        {
                            nextSptStartSegIndex = startSegIndex;
                        }
                        else
                        {
                            nextSptEndSegIndex = startSegIndex;
                        }

                        bool loopEnd = false;
                        bool autoClosed = false;
                        nextSegment = this.GetNextGraphicsCurveStart(startSegIndex);
                        if (nextSegment.Item2 != null)
                        {
                            bool joined = false;
                            ShapeSegment nextSegNotNeeded = nextSegment.Item2 as ShapeSegment;
                            if (nextSegNotNeeded != null && !nextSegNotNeeded.IsClosed())
                            {
                                // A join is made when the next open curved segment lies further
                                // on, or when the search wrapped back to the run's first segment
                                // and the figure is closed. The line runs from this segment's end
                                // to that segment's start.
                                if ((nextSegment.Item1 > startSegIndex) || ((nextSegment.Item1 < startSegIndex) && (nextSegment.Item1 == nextSptStartSegIndex) && this.isClosed))
                                {
                                    curvePoints.Add(new LineSegment(nextSeg.GetEndPoint(), nextSegNotNeeded.GetStartPoint()));
                                    autoClosed = true;
                                    joined = true;
                                }
                            }

                            if (!joined)
                            {
                                // Without a join, a closed figure whose run spans at least two
                                // segments gets a line from the run's last end point back to its
                                // first start point; the run then resets.
                                if ((this.isClosed) && (nextSptStartSegIndex >= 0) && (nextSptEndSegIndex > 0))
                                {
                                    curvePoints.Add(new LineSegment(((ShapeSegment)this.segments[nextSptEndSegIndex]).GetEndPoint(), ((ShapeSegment)this.segments[nextSptStartSegIndex]).GetStartPoint()));
                                    autoClosed = true;
                                }

                                nextSptStartSegIndex = -1;
                                nextSptEndSegIndex = -1;
                            }

                            // The search skipped only non-curved segments, so the loop jumps to
                            // just before the found index and the for increment lands on it. A
                            // wraparound result ends the walk instead.
                            if (nextSegment.Item1 > startSegIndex)
                            {
                                startSegIndex = nextSegment.Item1 - 1;
                            }
                            else
                            {
                                loopEnd = true;
                            }
                        }
                        else
                        {
                            loopEnd = true;
                        }

                        // Closes a single segment's own outline when nothing else closed it and
                        // its first and last pieces do not already meet.
                        if ((this.isClosed) && (!autoClosed) && (curvePts.Length > 1) && (curvePts[0].GetStartPoint() != curvePts[curvePts.Length - 1].GetEndPoint()))
                        {
                            curvePoints.Add(new LineSegment(curvePts[curvePts.Length - 1].GetEndPoint(), curvePts[0].GetStartPoint()));
                        }

                        if (loopEnd)
                        {
                            break;
                        }
                    }
                }
            }

            return curvePoints.ToArray();
        }

        public void AddSegment(PathSegment segment)
        {
            this.segments.Add(segment);
        }

        public void AddSegments(PathSegment[] newSegments)
        {
            this.segments.AddRange(newSegments);
        }

        public void RemoveSegment(PathSegment segment)
        {
            // List.Remove drops only the first matching entry and does nothing when the segment is
            // absent.
            this.segments.Remove(segment);
        }

        public void RemoveSegments(PathSegment[] oldSegments)
        {
            foreach (PathSegment segment in oldSegments)
            {
                this.segments.Remove(segment);
            }
        }

        public void ReverseSegments()
        {
            foreach (var seg in this.segments)
            {
                ShapeSegment projSegment = seg as ShapeSegment;
                if (projSegment != null)
                {
                    // Each shape segment is reversed before the list order flips, so the figure
                    // traces its outline from the old end back to the old start.
                    projSegment.Reverse();
                }
            }

            this.segments.Reverse();
        }

        public override RectangleF GetBounds(Matrix matrix)
        {
            RectangleF[] boundsArray = new RectangleF[segments.Count];
            for (int i = 0; i < segments.Count; i++)
            {
                boundsArray[i] = segments[i].GetBounds(matrix);
            }

            return RectangleUtils.GetRectUnion(boundsArray);
        }

        public override RectangleF GetBounds(Matrix matrix, Pen pen)
        {
            RectangleF[] boundsArray = new RectangleF[segments.Count];
            for (int i = 0; i < segments.Count; i++)
            {
                boundsArray[i] = segments[i].GetBounds(matrix, pen);
            }

            return RectangleUtils.GetRectUnion(boundsArray);
        }

        public override void Transform(Matrix matrix)
        {
            foreach (var seg in segments)
            {
                seg.Transform(matrix);
            }
        }

        private Tuple<int, PathSegment> GetNextGraphicsCurveStart(int index)
        {
            int currentSegmentIndex = index;
            Tuple<int, PathSegment> nextSegm = new Tuple<int, PathSegment>(currentSegmentIndex, null);
            while (nextSegm.Item2 == null)
            {
                // Steps forward one index, wrapping from the end to 0; for 4 segments and index 2
                // it tries 3, then 0, then 1.
                nextSegm = new Tuple<int, PathSegment>(nextSegm.Item1 + 1, null);
                if (nextSegm.Item1 == this.segments.Count)
                {
                    nextSegm = new Tuple<int, PathSegment>(0, null);
                }

                // Back at the starting index, no other curved segment exists; the result keeps
                // Item2 null with Item1 equal to index.
                if (nextSegm.Item1 == index)
                {
                    break;
                }

                var nextSeg = segments[nextSegm.Item1];
                if (nextSeg.IsCurved())
                {
                    nextSegm = new Tuple<int, PathSegment>(nextSegm.Item1, nextSeg);
                }
            }

            return nextSegm;
        }
        #endregion
    }
}
