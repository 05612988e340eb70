/*
 * Computes the bounding rectangle of one path element from its operator list, building the
 * geometry only once. The first read of Rectangle replays the move, line, curve and rectangle
 * operators into PathBuilder objects and appends each finished subpath to an outer builder. The
 * outer builder's __n82a6ab0fa555d8335ad4f69a result is cached in _path, so later reads only apply
 * the element's matrix to the cached path. The constructor is private, so instances come from the
 * nested SubPathHandle. CreatePlacedCopy makes a new instance under another parent, and that
 * instance builds its own cache.
 */
using System.Collections.Generic;
using DraneZo.Operators;
using DraneZo.Text;
using System.Drawing.Drawing2D;
using IMatrix = System.Drawing.Drawing2D.Matrix;




namespace DraneZo.Vector
{
    public sealed class SubPath : GraphicElement
    {
        private SubPath(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
            : base(operators, graphicState, currentContent, page)
        {
            // The matrix is read once here, so GetBound uses the matrix the graphic state had when
            // this element was built.
            _matrix = graphicState.Matrix;
        }

        /// <summary>
        /// Returns a handle rather than the element itself, so callers can set a parent through
        /// Place and then read the element with GetPath.
        /// </summary>
        internal static SubPathHandle Create(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
        {
            return new SubPathHandle(operators, graphicState, currentContent, page);
        }

        #region Basic methods

        public override Rectangle Rectangle
        {
            get { return GetBound(); }
        }

        #endregion

        /// <summary>
        /// Stays null until the first GetBound call and is reused after that, so the operators are
        /// replayed only once per instance.
        /// </summary>
        private GraphicsPath _path;

        #region Implementation methods

        /// <summary>
        /// Builds the path on the first call and on every call maps it through _matrix with
        /// GraphicsPath.GetBounds. For example, m(0,0), l(10,0), l(10,5), h, f under an identity
        /// matrix gives one subpath with a 10-by-5 box at the origin.
        /// </summary>
        private Rectangle GetBound()
        {
            if (_path != null)
            {
                // GDI+ takes a float matrix, so each double component is narrowed here.
                using (IMatrix cachedMatrix = new IMatrix((float) _matrix.A, (float) _matrix.B, (float) _matrix.C, (float) _matrix.D, (float) _matrix.E, (float) _matrix.F))
                {
                    return Rectangle.FromRect(_path.GetBounds(cachedMatrix));
                }
            }

            PathBuilder graphicsPath = new PathBuilder();
            // Holds the subpath opened by the last 'm'. A subpath that is still open when the
            // operators run out is never appended.
            PathBuilder currentSubPath = null;

            foreach (Operator op in Operators)
            {
                var opName = op.__na505fbeda2ed3b5bdac27279();
                // Operators without a name are skipped. Names longer than two characters match
                // neither branch and are ignored.
                if (opName == null) continue;
                var length = opName.Length;

                if (length == 1)
                {
                    switch (opName[0])
                    {
                        case 'h':
                            if (currentSubPath != null)
                            {
                                // __n73e75cf71145add8f0808eb5 is called on the builder before it
                                // is appended. Other ending operators append it without this call.
                                currentSubPath.__n73e75cf71145add8f0808eb5();
                                graphicsPath.__n6077026439b700f6283e11ad(currentSubPath);
                            }

                            currentSubPath = null;
                            break;

                        // These painting operators end the open subpath: it is appended if one
                        // exists, and the next segment needs a new 'm'.
                        case 'S':
                        case 's':
                        case 'B':
                        case 'b':
                        case 'F':
                        case 'f':
                            if (currentSubPath != null)
                            {
                                graphicsPath.__n6077026439b700f6283e11ad(currentSubPath);
                            }

                            currentSubPath = null;
                            break;

                        case 'c':
                            CurveTo curveTo = op as CurveTo;
                            // Curve and line segments that come before any 'm', or after the
                            // subpath has ended, are dropped.
                            if (currentSubPath == null)
                            {
                                // Inside the switch, continue moves to the next operator in the
                                // foreach, not to the next case.
                                continue;
                            }

                            currentSubPath.__n4c5adae99f361e5b5d198e42((float) curveTo.X1, (float) curveTo.Y1,
                                (float) curveTo.X2, (float) curveTo.Y2,
                                (float) curveTo.X3, (float) curveTo.Y3);
                            break;

                        case 'v':
                            CurveTo1 curve1To = op as CurveTo1;
                            if (currentSubPath == null)
                            {
                                continue;
                            }

                            currentSubPath.__naee2a2c0926869026522cbc5((float) curve1To.Points[0].X, (float) curve1To.Points[0].Y,
                                (float) curve1To.Points[1].X,
                                (float) curve1To.Points[1].Y);
                            break;

                        case 'y':
                            var curve2To = op as CurveTo2;
                            if (currentSubPath == null)
                            {
                                continue;
                            }

                            currentSubPath.__nb1ee3367e90ca6d1f34f1e8f((float) curve2To.Points[0].X, (float) curve2To.Points[0].Y,
                                (float) curve2To.Points[1].X,
                                (float) curve2To.Points[1].Y);
                            break;

                        case 'l':
                            LineTo lineTo = op as LineTo;
                            if (currentSubPath == null)
                            {
                                continue;
                            }

                            currentSubPath.__nceba10cb6ce9db230ae892b4((float) lineTo.X, (float) lineTo.Y);
                            break;

                        case 'm':
                            MoveTo moveTo = op as MoveTo;

                            // Each 'm' starts a new builder. A previous builder that was never
                            // ended is discarded without being appended.
                            currentSubPath = new PathBuilder();
                            currentSubPath.__n00239db111fc79726c1446b7((float) moveTo.X, (float) moveTo.Y);
                            break;
                    }

                    continue;
                }

                if (length == 2)
                {
                    switch (opName[0])
                    {
                        case 'r':
                            if (opName == "re")
                            {
                                Re re = op as Re;
                                // A rectangle is appended at once as its own builder, independent
                                // of any open subpath, and that subpath is then discarded.
                                PathBuilder reSubPath = new PathBuilder();
                                reSubPath.__n00239db111fc79726c1446b7((float) re.X, (float) re.Y);
                                reSubPath.__n170333929722125bb52223d0((float) re.X, (float) re.Y, (float) re.Width,
                                    (float) re.Height);
                                graphicsPath.__n6077026439b700f6283e11ad(reSubPath);
                                currentSubPath = null;
                                continue;
                            }

                            // Two-letter names starting with 'r' other than "re" are ignored.
                            continue;

                        case 'B':
                            // The two-letter names starting with 'B', 'b' or 'f' end the open
                            // subpath only when they equal the ResourceStrings.gjzz value. Any
                            // other such name is skipped.
                            if (opName != ResourceStrings.gjzz(1336437369))
                            {
                                continue;
                            }

                            break;

                        case 'b':
                            if (opName != ResourceStrings.gjzz(1336437358))
                            {
                                continue;
                            }

                            break;

                        case 'f':
                            if (opName != ResourceStrings.gjzz(1336423889))
                            {
                                continue;
                            }

                            break;

                        default:
                            continue;
                    }

                    if (currentSubPath != null)
                    {
                        graphicsPath.__n6077026439b700f6283e11ad(currentSubPath);
                    }

                    currentSubPath = null;
                }
            }

            // The result is cached here, so changes to Operators after this point do not change
            // the bounds.
            _path = graphicsPath.__n82a6ab0fa555d8335ad4f69a();

            using (IMatrix boundsMatrix = new IMatrix((float) _matrix.A, (float) _matrix.B, (float) _matrix.C, (float) _matrix.D, (float) _matrix.E, (float) _matrix.F))
            {
                return Rectangle.FromRect(_path.GetBounds(boundsMatrix));
            }
        }

        internal override GraphicElement CreatePlacedCopy(XFormPlacement parent)
        {
            // The copy gets this element's operators, state, content and page, but not _path, so
            // its first Rectangle read rebuilds the geometry.
            SubPath copy = new SubPath(this.Operators, this._graphicState, this._currentContent, _page) {Parent = parent};
            return copy;
        }

        /// <summary>
        /// Returns the coordinates of the first MoveTo or Re in operator order, whichever comes
        /// first, and (0, 0) when there is neither.
        /// </summary>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = 0;
            y = 0;

            for (int i = 0; i < Operators.Count; i++)
            {
                if (Operators[i] is MoveTo)
                {
                    MoveTo moveTo = Operators[i] as MoveTo;
                    x = moveTo.X;
                    y = moveTo.Y;
                    return;
                }

                if (Operators[i] is Re)
                {
                    Re re = Operators[i] as Re;
                    x = re.X;
                    y = re.Y;
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Wraps construction of SubPath, whose constructor is private, and lets the caller set
        /// Parent before taking the element.
        /// </summary>
        internal sealed class SubPathHandle
        {
            private readonly SubPath _svgPath;

            internal SubPathHandle(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
            {
                _svgPath = new SubPath(operators, graphicState, currentContent, page);
            }

            /// <summary>
            /// Sets Parent on the wrapped element and returns this same handle, so
            /// Create(...).Place(p).GetPath() can be chained.
            /// </summary>
            internal SubPathHandle Place(XFormPlacement parent)
            {
                _svgPath.Parent = parent;
                return this;
            }

            internal SubPath GetPath()
            {
                return _svgPath;
            }
        }
    }
}
