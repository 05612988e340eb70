/*
 * Works out the bounding rectangle of a path element by replaying its path operators into a
 * PathBuilder. The operators are converted into a System.Drawing GraphicsPath, which is cached,
 * and the bounds are taken through the element's own matrix. Instances are built through Create,
 * which returns a SubPathHandle. The handle lets the caller set Parent before taking out the
 * SubPath. CopyWithParent and GetInitialPoint reuse the same operator list for re-parenting and
 * for finding a start point.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DraneZo.Operators;
using DrawingGraphicsPath = System.Drawing.Drawing2D.GraphicsPath;
using DrawingMatrix = System.Drawing.Drawing2D.Matrix;

namespace DraneZo.Vector
{
    /// <summary>
    /// CAPABILITIES
    /// - Retrieving the path geometric information
    /// LIMITATION
    /// the path should consist only of the primitive segments {MoveTo, LineTo, CurveTo(1-3), ConClosePath, Re, FillStrokeMode}
    /// </summary>
    public sealed class SubPath : GraphicElement
    {
        /// <summary>
        /// Stays null until the first Rectangle read. After that, every read reuses this path and
        /// does not rescan Operators.
        /// </summary>
        private DrawingGraphicsPath graphicsPath;
        // Just initialize its members
        private SubPath(List<Operator> operators, GraphicState state, OperatorCollection operatorCollection, Page page)
            : base(operators, state, operatorCollection, page)
        {
            // Captured once from the graphic state. Each bounds calculation rebuilds a float
            // Matrix from its six components.
            _matrix = state.Matrix;
        }

        internal static SubPathHandle Create(List<Operator> operators, GraphicState state, OperatorCollection operatorCollection, Page page)
        {
            return new SubPathHandle(operators, state, operatorCollection, page);
        }

        public override Rectangle Rectangle
        {
            get { return CalculateRectangle(); }
        }

        private Rectangle CalculateRectangle()
        {
            // Fast path: the cached path keeps its untransformed coordinates, so the transform is
            // applied freshly inside GetBounds each time.
            if (this.graphicsPath != null)
                using (DrawingMatrix boundsMatrix = new DrawingMatrix((float)this._matrix.A, (float)this._matrix.B, (float)this._matrix.C, (float)this._matrix.D, (float)this._matrix.E, (float)this._matrix.F))
                    return Rectangle.FromRect(this.graphicsPath.GetBounds(boundsMatrix));
            PathBuilder fullPath = new PathBuilder();
            PathBuilder currentPath = null;
            // Operators are replayed in order. currentPath holds the open figure and only reaches
            // fullPath when it is flushed. A figure is flushed by a painting operator, by closing
            // it, or when a rectangle replaces it.
            foreach (Operator @operator in this.Operators)
            {
                string name = @operator.GetName();
                if (name == null)
                    continue;
                bool flushCurrent = false;
                if (name.Length == 1)
                {
                    switch (name[0])
                    {
                        // One-letter painting operators end the figure. It is added as it stands,
                        // without being closed.
                        case 'B':
                        case 'F':
                        case 'S':
                        case 'b':
                        case 'f':
                        case 's':
                            flushCurrent = true;
                            break;
                        case 'c':
                            CurveTo curveTo = @operator as CurveTo;
                            // Segments met while no figure is open are ignored. For example, an
                            // 'l' before any 'm' adds nothing to the bounds.
                            if (currentPath != null)
                                currentPath.AddBezierCurve((float)curveTo.X1, (float)curveTo.Y1, (float)curveTo.X2, (float)curveTo.Y2, (float)curveTo.X3, (float)curveTo.Y3);
                            break;
                        // Closing adds the figure and then clears currentPath. Any segments after
                        // it are dropped until the next 'm'.
                        case 'h':
                            if (currentPath != null)
                            {
                                currentPath.CloseFigure();
                                fullPath.AddPath(currentPath);
                            }
                            currentPath = null;
                            break;
                        case 'm':
                            MoveTo moveTo = @operator as MoveTo;
                            // Starting a new figure replaces currentPath. A previous figure that
                            // was not yet flushed is not added to fullPath.
                            currentPath = new PathBuilder();
                            currentPath.AddMove((float)moveTo.X, (float)moveTo.Y);
                            break;
                        case 'l':
                            LineTo lineTo = @operator as LineTo;
                            if (currentPath != null)
                                currentPath.AddLine((float)lineTo.X, (float)lineTo.Y);
                            break;
                        case 'v':
                            CurveTo1 curveTo1 = @operator as CurveTo1;
                            // 'v' supplies only two points to AddBezierCurve, while 'c' passes
                            // three.
                            if (currentPath != null)
                                currentPath.AddBezierCurve((float)curveTo1.Points[0].X, (float)curveTo1.Points[0].Y, (float)curveTo1.Points[1].X, (float)curveTo1.Points[1].Y);
                            break;
                        case 'y':
                            CurveTo2 curveTo2 = @operator as CurveTo2;
                            if (currentPath != null)
                                currentPath.AddBezierCurveToFirst((float)curveTo2.Points[0].X, (float)curveTo2.Points[0].Y, (float)curveTo2.Points[1].X, (float)curveTo2.Points[1].Y);
                            break;
                    }
                }
                else if (name.Length == 2)
                {
                    // Two-letter names are first narrowed by their first character. The whole name
                    // is then compared with a string-table entry, and only a match acts.
                    switch (name[0])
                    {
                        case 'B':
                            flushCurrent = name == StringTable.GetString(516311946);
                            break;
                        case 'b':
                            flushCurrent = name == StringTable.GetString(516311953);
                            break;
                        case 'f':
                            flushCurrent = name == StringTable.GetString(516304336);
                            break;
                        case 'r':
                            if (name == StringTable.GetString(516460957))
                            {
                                // The rectangle becomes its own figure: a move to its corner, then
                                // the rectangle. It is added at once and currentPath is cleared,
                                // so any unflushed figure is discarded.
                                Re re = @operator as Re;
                                currentPath = new PathBuilder();
                                currentPath.AddMove((float)re.X, (float)re.Y);
                                currentPath.AddRectangle((float)re.X, (float)re.Y, (float)re.Width, (float)re.Height);
                                fullPath.AddPath(currentPath);
                                currentPath = null;
                            }
                            break;
                    }
                }
                if (flushCurrent)
                {
                    // A painting operator with no open figure only clears the state.
                    if (currentPath != null)
                        fullPath.AddPath(currentPath);
                    currentPath = null;
                }
            }
            // The combined figure list is stored in the cache before its bounds are returned.
            this.graphicsPath = fullPath.ToGraphicsPath();
            using (DrawingMatrix boundsMatrix = new DrawingMatrix((float)this._matrix.A, (float)this._matrix.B, (float)this._matrix.C, (float)this._matrix.D, (float)this._matrix.E, (float)this._matrix.F))
                return Rectangle.FromRect(this.graphicsPath.GetBounds(boundsMatrix));
        }

        /// <summary>
        /// The copy shares this instance's operator list, graphic state, collection and page, and
        /// only Parent differs. The cached path is not carried over, so the copy rebuilds it on its
        /// first Rectangle read.
        /// </summary>
        internal override GraphicElement CopyWithParent(XFormPlacement placement)
        {
            return new SubPath(this.Operators, this._graphicState, this._currentContent, this._page)
            {
                Parent = placement
            };
        }

        /// <summary>
        /// Falls back to (0,0) when no MoveTo or Re operator exists.
        /// </summary>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = 0;
            y = 0;

            // The first MoveTo or Re wins. For example, [re(10,20,w,h), m(5,5)] gives (10,20).
            for (int i = 0; i < Operators.Count; i++)
            {
                if (Operators[i] is MoveTo)
                {
                    MoveTo moveToOperator = Operators[i] as MoveTo;
                    if (moveToOperator != null)
                    {
                        x = moveToOperator.X;
                        y = moveToOperator.Y;
                    }

                    break;
                }
                else if (Operators[i] is Re)
                {
                    Re reOperator = Operators[i] as Re;
                    if (reOperator != null)
                    {
                        x = reOperator.X;
                        y = reOperator.Y;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Wraps a freshly built SubPath so that Parent can be assigned before the element is
        /// handed out.
        /// </summary>
        internal sealed class SubPathHandle
        {
            private readonly SubPath subPath;
            internal SubPathHandle(List<Operator> operators, GraphicState state, OperatorCollection operatorCollection, Page page)
            {
                this.subPath = new SubPath(operators, state, operatorCollection, page);
            }

            internal SubPathHandle SetParent(XFormPlacement placement)
            {
                this.subPath.Parent = placement;
                // Returns the same handle, so SetParent can be chained straight into GetSubPath.
                return this;
            }

            internal SubPath GetSubPath()
            {
                return this.subPath;
            }
        }
    }
}
