/*
 * Works out the bounding rectangle of a run of path-building operators by replaying them into
 * GraphicsPathBuilder figures. It also makes copies of such a run for a given placement.
 * CalculateRectangle walks Operators once: a move or rectangle operator opens a figure, line and
 * curve operators extend it, and a close or certain painting operators commit it to an aggregate
 * builder. The resulting GraphicsPath is cached, and its bounds are measured under the element's
 * stored matrix. GetInitialPoint scans the same list for the first move or rectangle, and callers
 * outside the class get instances through the nested handle, which can set a parent placement.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents operator group starting from MoveTo.
    /// </summary>
    public sealed class SubPath : GraphicElement
    {
        /// <summary>
        /// Combined path cached by the first CalculateRectangle call; while null the operators are
        /// replayed, and once set later calls only re-measure its bounds under the matrix.
        /// </summary>
        private GraphicsPath _bullshit;

        /// <summary>
        /// Assigns the state's Matrix to _matrix, which both bounds measurements in
        /// CalculateRectangle use as the transform.
        /// </summary>
        private SubPath(List<Operator> operators, GraphicState state, OperatorCollection currentContent, Page page) : base(operators, state, currentContent, page)
        {
            _matrix = state.Matrix;
        }

        /// <summary>
        /// The constructor is private, so code outside the class obtains a SubPath through this
        /// handle, optionally via WithParent, then GetPath.
        /// </summary>
        internal static SubPathHandle CreateHandle(List<Operator> a, GraphicState b, OperatorCollection c, Page d)
        {
            return new SubPathHandle(a, b, c, d);
        }
        /// <summary>
        /// Rectangle of subpath.
        /// </summary>
        public override Rectangle Rectangle
        {
            get
            {
                return CalculateRectangle();
            }
        }

        #region Methods
        /// <summary>
        /// Example with an identity matrix: m(0,0), l(10,0), l(10,5), h builds one closed figure
        /// that is committed on h, so the bounds come out as the rectangle from (0,0) to (10,5).
        /// </summary>
        private Rectangle CalculateRectangle()
        {
            if (_bullshit != null)
            {
                using (var matrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                    return Rectangle.FromRect(_bullshit.GetBounds(matrix));
            }

            // The aggregate collects committed figures, while m holds the figure still open and is
            // null when none is open.
            var _bullshit2 = new GraphicsPathBuilder();
            GraphicsPathBuilder m;

            m = null;

            foreach (Operator currentOperator in this.Operators)
            {
                var opStr = currentOperator.GetOperatorName();

                // Operators that report no name are skipped and leave the open figure untouched.
                if (opStr == null)
                    continue;

                var opStrLen = opStr.Length;

                // Names are dispatched by length: one-letter names are handled in the inner
                // switch, two-letter names by the checks below, and any other length is skipped.
                switch (opStrLen)
                {
                    case 1:
                        switch (opStr[0])
                        {
                            // Painting letters leave the switch through break and reach the commit
                            // step after it, which adds the open figure to the aggregate and
                            // clears m.
                            case 'S':
                            case 'F':
                            case 's':
                            case 'f':
                            case 'B':
                            case 'b':
                                break;
                            case 'c':
                                var c = currentOperator as CurveTo;

                                // Segment operators are ignored when no figure is open, for
                                // example after a close or before the first move.
                                if (m == null)
                                    continue;

                                m.CurveTo((float)c.X1, (float)c.Y1, (float)c.X2, (float)c.Y2, (float)c.X3, (float)c.Y3);

                                continue;
                            // Closing and committing here, then clearing m, means segments that
                            // follow are ignored until the next move opens a new figure.
                            case 'h':
                                if (m != null)
                                {
                                    m.CloseFigure();
                                    _bullshit2.AddPath(m);
                                }

                                m = null;

                                continue;
                            case 'v':
                                var v = currentOperator as CurveTo1;

                                if (m == null)
                                    continue;

                                m.CurveToV((float)v.Points[0].X, (float)v.Points[0].Y, (float)v.Points[1].X, (float)v.Points[1].Y);

                                continue;
                            case 'y':
                                var y = currentOperator as CurveTo2;

                                if (m == null)
                                    continue;

                                m.CurveToY((float)y.Points[0].X, (float)y.Points[0].Y, (float)y.Points[1].X, (float)y.Points[1].Y);

                                continue;
                            case 'l':
                                var l = currentOperator as LineTo;

                                if (m == null)
                                    continue;

                                m.LineTo((float)l.X, (float)l.Y);

                                continue;
                            // These letters are skipped without committing or clearing the open
                            // figure.
                            case 'd':
                                continue;
                            case 'e':
                                continue;
                            case 'g':
                                continue;
                            case 'm':
                                var mt = currentOperator as MoveTo;

                                // A new builder replaces m, so a figure that was opened but not
                                // yet committed does not reach the aggregate.
                                m = new GraphicsPathBuilder();

                                m.MoveTo((float)mt.X, (float)mt.Y);

                                continue;
                            default:
                                continue;
                        }
                        break;
                    case 2:
                        // A rectangle forms a figure of its own and is committed at once; m is
                        // cleared, so any figure that was open before it is replaced and not
                        // committed.
                        if (opStr == "re")
                        { 
                            Re re = currentOperator as Re;
                            m = new GraphicsPathBuilder();
                            m.MoveTo((float)re.X, (float)re.Y);
                            m.AddRectangle((float)re.X, (float)re.Y, (float)re.Width, (float)re.Height);

                            _bullshit2.AddPath(m);

                            m = null;
                            continue;
                        }

                        // Among the other two-letter names, only the three table entries fall
                        // through to the commit step; all the rest are skipped.
                        if (opStr != StringTable2.GetString2(-1499780179)
                            && opStr != StringTable2.GetString2(-1499780188)
                            && opStr != StringTable2.GetString2(-1499771545))
                            continue;

                        break;
                    default:
                        continue;
                }

                // This step is reached only through a break from the switch above, that is, for
                // painting operators.
                if (m != null)
                {
                    _bullshit2.AddPath(m);
                }

                m = null;
            }

            // Stored so that later calls take the cached branch at the top.
            _bullshit = _bullshit2.ToGraphicsPath();

            // The six matrix components are narrowed to float to build the System.Drawing matrix
            // that GetBounds applies.
            using (var matrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                return Rectangle.FromRect(_bullshit.GetBounds(matrix));
        }
        #endregion

        #region Methods in base class
        /// <summary>
        /// The copy shares this element's operator list, state, content and page, but starts with
        /// no cached path of its own.
        /// </summary>
        internal override GraphicElement CloneForPlacement(XFormPlacement a)
        {
            var gel = new SubPath(this.Operators, this._graphicState, this._currentContent, _page) { Parent = a };
            return gel;
        }
        #endregion

        #region Overrided methods
        /// <summary>
        /// Returns the coordinates of the first MoveTo or Re in operator order, so for [Re(2,3,…),
        /// MoveTo(5,5)] it yields (2,3), and (0,0) if neither kind is present.
        /// </summary>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = 0;
            y = 0;

            for (int i= 0; i < Operators.Count; i++) {
                if (Operators[i] is MoveTo) { 
                    MoveTo t = Operators[i] as MoveTo;
                    x = t.X;
                    y = t.Y;

                    return;
                }

                if (Operators[i] is Re)
                {
                    Re r = Operators[i] as Re;
                    x = r.X;
                    y = r.Y;

                    return;
                }
            }
        }
        #endregion
        /// <summary>
        /// The constructor builds the SubPath at once, and WithParent changes that same instance
        /// and returns the handle, so calls can be chained.
        /// </summary>
        internal sealed class SubPathHandle
        {
            private readonly SubPath _subPath;

            internal SubPathHandle(List<Operator> a, GraphicState b, OperatorCollection c, Page d)
            {
                _subPath = new SubPath(a, b, c, d);
            }

            internal SubPath.SubPathHandle WithParent(XFormPlacement a)
            {
                _subPath.Parent = a;
                return this;
            }

            internal SubPath GetPath()
            {
                return _subPath;
            }
        }
    }
}
