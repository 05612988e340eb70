/*
 * SubPath is a graphic element built from a list of path operators. Instances are only made
 * through the nested handle or through PlaceInXForm, because the constructor is private. The
 * bounding rectangle is worked out lazily. The operators are replayed into a GraphicsPathBuilder,
 * and the produced GraphicsPath is kept in _gpath. Its bounds are then measured under the matrix
 * taken from the graphic state when the element was built.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Class to systemize SubPath
    /// </summary>
    public sealed class SubPath : GraphicElement
    {
        /// <summary>
        /// Empty until the first request for Rectangle; every later request reuses this path
        /// instead of replaying the operators.
        /// </summary>
        private GraphicsPath _gpath;

        private SubPath(List<DraneZo.Operator> list, GraphicState graphicState, OperatorCollection ocoll, DraneZo.Page page)
            : base(list, graphicState, ocoll, page)
        {
            // The matrix is captured once from the graphic state, so the bounds use the transform
            // in force when this element was created.
            _matrix = graphicState.Matrix;
        }

        internal static SubPathHandle Create(List<Operator> list, GraphicState graphicState, OperatorCollection ocoll, Page page)
        {
            // The handle lets a caller set a parent before getting the finished SubPath, without
            // exposing the private constructor.
            return new SubPathHandle(list, graphicState, ocoll, page);
        }

        internal sealed class SubPathHandle
        {
            private readonly SubPath _instance;

            internal SubPathHandle(List<Operator> list, GraphicState graphicState, OperatorCollection ocoll, Page page)
            {
                _instance = new SubPath(list, graphicState, ocoll, page);
            }

            internal SubPathHandle WithParent(XFormPlacement parent)
            {
                // Sets the parent on the one shared instance and returns the same handle, so calls
                // can be chained before GetSubPath.
                _instance.Parent = parent;
                return this;
            }


            internal SubPath GetSubPath()
            {
                return _instance;
            }
        }


        /// <summary>
        /// Calculate the bounding rectangle. This is done by calculating the bounding rectangle of the outline.
        /// </summary>
        public override Rectangle Rectangle
        {
            get { return _GetRectangle(); }
        }

        /// <summary>
        /// Calculate the bounding rectangle.
        /// </summary>
        /// <returns></returns>
        private Rectangle _GetRectangle()
        {
            // The six coefficients A to F become a GDI+ matrix, which the using block disposes
            // after GetBounds has applied it.
            if (_gpath != null)
                using (var cachedMatrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                    return Rectangle.FromRect(_gpath.GetBounds(cachedMatrix));

            // For rectangle approximation we collect the segments of the outline and produce the GDI+ structure
            // <see cref="GraphicsPath"/>. After that, we request the bounding rectangle of the outline.

            // We collect paths. Each a new path we get starting with the operator 'm' or 're'
            var gpl = new GraphicsPathBuilder();
            // Null means no path is open; segment operators that arrive then are ignored until a
            // move or rectangle opens one.
            GraphicsPathBuilder gpath = null;

            foreach (Operator oper in Operators)
            {
                var o = oper.GetOperatorName();

                // Operators that have no name cannot be matched, so they do not affect the
                // outline.
                if (o == null)
                    continue;

                int len = o.Length;
                bool finishPath = false;

                if (len == 1)
                {
                    char token1st_short = o[0];
                    switch (token1st_short)
                    {
                        case 'B':
                        case 'F':
                        case 'S':
                        case 'b':
                        case 'f':
                        case 's':
                            // We do not close the path.
                            finishPath = true;
                            break;

                        case 'c':
                            var curveTo = oper as CurveTo;

                            if (gpath != null)
                                gpath.BezierCurveTo((float)curveTo.X1, (float)curveTo.Y1, (float)curveTo.X2, (float)curveTo.Y2, (float)curveTo.X3, (float)curveTo.Y3);
                            break;

                        case 'h':
                            if (gpath != null)
                            {
                                // Closing hands the path over at once, and the builder is cleared.
                                // A segment that follows before the next move therefore has no
                                // path to join.
                                gpath.ClosePath();
                                gpl.AddPath(gpath);
                            }
                            gpath = null;
                            break;

                        case 'm':
                            // We are starting a new path.
                            var moveTo = oper as MoveTo;

                            // A move always starts a fresh builder at the given point.
                            gpath = new GraphicsPathBuilder();
                            gpath.MoveTo((float)moveTo.X, (float)moveTo.Y);
                            break;

                        case 'l':
                            var lineTo = oper as LineTo;

                            if (gpath != null)
                                gpath.LineTo((float)lineTo.X, (float)lineTo.Y);
                            break;

                        case 'v':
                            var curveTo1 = oper as CurveTo1;

                            if (gpath != null)
                                gpath.QuadraticCurveTo((float)curveTo1.Points[0].X, (float)curveTo1.Points[0].Y, (float)curveTo1.Points[1].X, (float)curveTo1.Points[1].Y);
                            break;

                        case 'y':
                            var curveTo2 = oper as CurveTo2;

                            if (gpath != null)
                                gpath.Rect((float)curveTo2.Points[0].X, (float)curveTo2.Points[0].Y, (float)curveTo2.Points[1].X, (float)curveTo2.Points[1].Y);
                            break;
                    }
                }
                else if (len == 2)
                {
                    char token1st_long = o[0];
                    switch (token1st_long)
                    {
                        case 'B':
                            // Two-letter names are first narrowed by their first character. The
                            // path is only finished when the whole name matches the stored value.
                            finishPath = o == StringTable5.Lookup(-845036961);
                            break;

                        case 'b':
                            finishPath = o == StringTable5.Lookup(-845036954);
                            break;

                        case 'f':
                            finishPath = o == StringTable5.Lookup(-845045723);
                            break;

                        case 'r':
                            if (o == StringTable5.Lookup(-844162280))
                            {
                                var re = oper as DraneZo.Operators.Re;

                                // The rectangle's origin and size go into a builder that is added
                                // straight away, so a rectangle never waits for a painting
                                // operator.
                                gpath = new GraphicsPathBuilder();
                                gpath.MoveTo((float)re.X, (float)re.Y);
                                gpath.Arc((float)re.X, (float)re.Y, (float)re.Width, (float)re.Height);
                                gpl.AddPath(gpath);
                                gpath = null;
                            }
                            break;
                    }
                }

                if (finishPath)
                {
                    // A finishing operator with no open path adds nothing; it only keeps the state
                    // cleared.
                    if (gpath != null) gpl.AddPath(gpath);
                    gpath = null;
                }
            }
            // Whatever was collected becomes the cache. For example, m 0 0, l 10 0, l 10 5 and S
            // make one open path, which gives bounds from 0,0 to 10,5 under an identity matrix.
            _gpath = gpl.Produce();
            using (var boundsMatrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                return Rectangle.FromRect(_gpath.GetBounds(boundsMatrix));
        }

        internal override GraphicElement PlaceInXForm(XFormPlacement parent)
        {
            // The new element shares the operator list and graphic state but starts with no cached
            // path, and it gets the given parent.
            return new SubPath(Operators, _graphicState, _currentContent, _page) { Parent = parent };
        }

        /// <summary>
        /// Calculate initial point of graphicobject coordinates
        /// </summary>
        /// <returns>initial coordincates of gpaphicobject</returns>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = 0;
            y = 0;
            // Operators are scanned in order, and the first MoveTo or Re found gives the point.
            // For example, re 10 20 ... followed by m 5 5 yields 10,20, and a list with neither
            // yields 0,0.
            for (int i = 0; i < Operators.Count; i++)
            {
                if (Operators[i] is MoveTo)
                {
                    MoveTo pos = Operators[i] as MoveTo;
                    x = pos.X;
                    y = pos.Y;
                    return;
                }
                else if (Operators[i] is Re)
                {
                    Re pos = Operators[i] as Re;
                    x = pos.X;
                    y = pos.Y;
                    return;
                }
            }
        }
    }
}
