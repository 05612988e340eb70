/*
 * Computes the bounding rectangle of one sub-path. It replays the operator list into a
 * GraphicsPathBuilder and turns the result into a GDI+ GraphicsPath, which is cached on the
 * instance. That path is then measured under the matrix taken from the graphic state at
 * construction. Instances are only made through the nested SubPathHandle, which lets a parent
 * XFormPlacement be set before the SubPath is handed out. GetInitialPoint reads the same operator
 * list to find where the path begins.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using DraneZo.Operators;

namespace DraneZo.Vector
{
    public sealed class SubPath : GraphicElement
    {
        /// <summary>
        /// Set on the first Rectangle read and reused by every later read, which only re-applies
        /// _matrix to it.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath cachedPath;
        private SubPath(List<Operator> m_operators, GraphicState m_graphicState, OperatorCollection currentOperatorCollection, Page page)
            : base(m_operators, m_graphicState, currentOperatorCollection, page)
        {
            // Captured when the SubPath is made; every bounds result of ComputeRectangle is
            // transformed with it.
            _matrix = m_graphicState.Matrix;
        }

        /// <summary>
        /// The constructor is private, so this is the way in; the handle wraps the new SubPath and
        /// lets a parent be attached before GetSubPath returns it.
        /// </summary>
        internal static SubPathHandle Create(List<Operator> m_operators, GraphicState m_graphicState, OperatorCollection currentOperatorCollection, Page page)
        {
            return new SubPathHandle(m_operators, m_graphicState, currentOperatorCollection, page);
        }

        public override Rectangle Rectangle
        {
            get { return ComputeRectangle(); }
        }

        private Rectangle ComputeRectangle()
        {
            if (cachedPath != null)
            {
                // A to F go in order to the GDI+ Matrix constructor (m11, m12, m21, m22, dx, dy);
                // Matrix is disposable, hence the using block, and GetBounds gives the path's
                // bounds after that transform.
                using (var cachedMatrix = new System.Drawing.Drawing2D.Matrix(
                        (float)_matrix.A,
                        (float)_matrix.B,
                        (float)_matrix.C,
                        (float)_matrix.D,
                        (float)_matrix.E,
                        (float)_matrix.F))
                    return Rectangle.FromRect(cachedPath.GetBounds(cachedMatrix));
            }

            char j;
            string temp = null;
            Operator op = null;
            int length = -1;
            // p collects each finished figure, while pathx holds the figure being built and is
            // null when none is open; operators that need an open figure are ignored while it is
            // null.
            GraphicsPathBuilder p = new GraphicsPathBuilder();
            GraphicsPathBuilder pathx = null;

            foreach (Operator item in this.Operators)
            {
                op = item;
                string txt = op.__n0aab593f3655eff2766b9570();
                // Operators whose name call yields null are skipped, and names of any length other
                // than one or two fall through both branches below and are ignored.
                if (txt != null)
                {
                    temp = txt;
                    length = temp.Length;
                }
                else
                    continue;
                if (length == 1)
                {
                    j = temp[0];
                    switch (j)
                    {
                        // With 'h' the open figure gets one extra builder call before it is added
                        // to p, and pathx is cleared, so a following letter such as S finds
                        // nothing and adds no duplicate: for m, l, l, h, S the figure is added
                        // once, at h.
                        case 'h':
                            if (pathx != null)
                            {
                                pathx.__n05ca187a3f76ec0ec588f772();
                                p.__ncc9d1613cb37495421aee25d(pathx);
                            }

                            pathx = null;
                            break;
                        // These letters add the open figure to p unchanged, without the extra call
                        // that 'h' makes, and then clear pathx.
                        case 'b':
                        case 'B':
                        case 'f':
                        case 'F':
                        case 'S':
                        case 's':
                            if (pathx != null)
                                p.__ncc9d1613cb37495421aee25d(pathx);
                            pathx = null;
                            break;
                        // Curve and line points only extend an open figure; without a preceding
                        // 'm' they are dropped.
                        case 'c':
                            DraneZo.Operators.CurveTo cc = op as DraneZo.Operators.CurveTo;
                            if (pathx != null)
                                pathx.__ndbb84e9eba16d34380086454((float)cc.X1, (float)cc.Y1, (float)cc.X2, (float)cc.Y2, (float)cc.X3, (float)cc.Y3);
                            break;
                        case 'l':
                            DraneZo.Operators.LineTo lt = op as DraneZo.Operators.LineTo;
                            if (pathx != null)
                                pathx.__n4233f65232011e94637d1d29((float)lt.X, (float)lt.Y);
                            break;
                        // Starts a new figure at the MoveTo point; a figure still open in pathx is
                        // replaced without being added to p, as is one still open when the loop
                        // ends.
                        case 'm':
                            DraneZo.Operators.MoveTo m = op as DraneZo.Operators.MoveTo;
                            pathx = new GraphicsPathBuilder();
                            pathx.__nd417cc2f07052e504761fca9((float)m.X, (float)m.Y);
                            break;
                        // CurveTo1 and CurveTo2 each give two points, Points[0] and Points[1], to
                        // two different builder calls.
                        case 'v':
                            DraneZo.Operators.CurveTo1 c1 = op as DraneZo.Operators.CurveTo1;
                            if (pathx != null)
                                pathx.__n828c2b072562954fe9ab84fb((float)c1.Points[0].X, (float)c1.Points[0].Y, (float)c1.Points[1].X, (float)c1.Points[1].Y);
                            break;
                        case 'y':
                            DraneZo.Operators.CurveTo2 c2 = op as DraneZo.Operators.CurveTo2;
                            if (pathx != null)
                                pathx.__n0bfee1c1882e6f55c7f79adb((float)c2.Points[0].X, (float)c2.Points[0].Y, (float)c2.Points[1].X, (float)c2.Points[1].Y);
                            break;
                    }
                }
                else if (length == 2)
                {
                    // Two-character names are matched by first character and then in full against
                    // a stored string, so a right first letter with another second letter does
                    // nothing.
                    j = temp[0];
                    switch (j)
                    {
                        case 'r':
                            if (temp == ResourceStrings.ezih(937258882))
                            {
                                // Builds a whole figure from the X, Y, Width and Height of Re and
                                // adds it to p at once; any figure open before it is dropped from
                                // pathx without being added.
                                Re re = op as Re;
                                pathx = new GraphicsPathBuilder();
                                pathx.__nd417cc2f07052e504761fca9((float)re.X, (float)re.Y);
                                pathx.__ncee64dd8a13ec8bca675d562((float)re.X, (float)re.Y, (float)re.Width, (float)re.Height);
                                p.__ncc9d1613cb37495421aee25d(pathx);
                                pathx = null;
                            }

                            break;
                        // Like the single letters, these names add the open figure to p unchanged
                        // and clear pathx.
                        case 'B':
                            if (temp == ResourceStrings.ezih(936621372))
                            {
                                if (pathx != null)
                                    p.__ncc9d1613cb37495421aee25d(pathx);
                                pathx = null;
                            }

                            break;
                        case 'b':
                            if (temp == ResourceStrings.ezih(936621771))
                            {
                                if (pathx != null)
                                    p.__ncc9d1613cb37495421aee25d(pathx);
                                pathx = null;
                            }

                            break;
                        case 'f':
                            if (temp == ResourceStrings.ezih(936629386))
                            {
                                if (pathx != null)
                                    p.__ncc9d1613cb37495421aee25d(pathx);
                                pathx = null;
                            }

                            break;
                    }
                }
            }

            // Whatever the builder returns is cached, even when no operator added a figure, so
            // later reads take the branch at the top.
            cachedPath = p.__n34d7899a928658727438d616();
            using (var boundsMatrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                return Rectangle.FromRect(cachedPath.GetBounds(boundsMatrix));
        }

        /// <summary>
        /// Shares the operator list, state, content and page but gets the given parent; its cache
        /// starts empty, so its first Rectangle read replays the operators again.
        /// </summary>
        internal override GraphicElement CloneWithParent(XFormPlacement xFormPlacement)
        {
            var xFormSubpath = new SubPath(this.Operators, this._graphicState, this._currentContent, this._page);
            xFormSubpath.Parent = xFormPlacement;
            return xFormSubpath;
        }

        /// <summary>
        /// Returns the coordinates of whichever comes first, a MoveTo or an Re; if neither appears,
        /// both outputs stay 0.
        /// </summary>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = 0;
            y = 0;
            for (var i = 0; i < this.Operators.Count; i++)
            {
                if (this.Operators[i] is MoveTo)
                {
                    var moveTo = this.Operators[i] as MoveTo;
                    x = moveTo.X;
                    y = moveTo.Y;
                    return;
                }

                if (this.Operators[i] is Re)
                {
                    var re = this.Operators[i] as Re;
                    x = re.X;
                    y = re.Y;
                    return;
                }
            }
        }

        /// <summary>
        /// Owns one SubPath from construction; SetParent returns the handle itself so calls chain,
        /// as in Create(...).SetParent(x).GetSubPath().
        /// </summary>
        internal sealed class SubPathHandle
        {
            private readonly SubPath subPath;
            internal SubPathHandle(List<Operator> m_operators, GraphicState m_graphicState, OperatorCollection currentOperatorCollection, Page page)
            {
                subPath = new SubPath(m_operators, m_graphicState, currentOperatorCollection, page);
            }

            internal SubPathHandle SetParent(XFormPlacement xFormPlacement)
            {
                subPath.Parent = xFormPlacement;
                return this;
            }

            internal SubPath GetSubPath()
            {
                return subPath;
            }
        }
    }
}
