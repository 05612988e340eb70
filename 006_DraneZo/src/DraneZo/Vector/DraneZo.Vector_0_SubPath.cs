/*
 * Computes the bounding rectangle of a sequence of path-building operators and supplies its
 * starting point. CalculateRectangle replays the move, line, curve, close and rectangle operators
 * into GraphicsPathBuilder figures. It flattens them once into a cached GraphicsPath and measures
 * its bounds under the matrix taken from the graphic state at construction. Instances are made
 * through Create, which returns a SubPathHandle so a parent placement can be attached before the
 * SubPath itself is fetched.
 */
using DraneZo.Operators;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace DraneZo.Vector
{
    public sealed class SubPath : GraphicElement
    {
        /// <summary>
        /// Cached flattened path, built on the first Rectangle read; null until then.
        /// </summary>
        private GraphicsPath _path;

        private SubPath(List<Operator> operators, GraphicState graphicState, OperatorCollection resources, Page page)
            : base(operators, graphicState, resources, page)
        {
            // Captured here so later bounds use the transform in force when the path was read; a
            // clone re-reads it from the same graphic state.
            _matrix = graphicState.Matrix;
        }

        internal static SubPathHandle Create(List<Operator> operators, GraphicState graphicState, OperatorCollection resources, Page page)
        {
            return new SubPathHandle(operators, graphicState, resources, page);
        }

        /// <inheritdoc />
        public override Rectangle Rectangle => CalculateRectangle();

        /// <summary>
        /// Returns the path's bounds after applying _matrix. Each read after the first reuses
        /// _path, so the operator list is replayed only once per instance.
        /// </summary>
        private Rectangle CalculateRectangle()
        {
            if (_path != null)
            {
                // A GDI+ Matrix holds unmanaged resources, hence the using block; the six
                // coefficients are narrowed to float.
                using (System.Drawing.Drawing2D.Matrix boundsMatrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                {
                    return Rectangle.FromRect(_path.GetBounds(boundsMatrix));
                }
            }

            // subPath is the figure currently open, or null when none is; subPath2 collects the
            // finished figures.
            GraphicsPathBuilder subPath;
            CurveTo curveTo;
            GraphicsPathBuilder subPath2 = new GraphicsPathBuilder();
            subPath = null;
            CurveTo1 curveTo2;
            CurveTo2 curveTo3;
            MoveTo moveTo;
            LineTo lineTo;
            foreach (Operator @operator in Operators)
            {
                // Operators with no command name are skipped.
                string commandName = @operator.CommandName;
                if (commandName == null)
                {
                    continue;
                }

                bool endsSubPath = false;
                int length = commandName.Length;
                if (length == 1)
                {
                    switch (commandName[0])
                    {
                        // A move starts a fresh figure; a figure that is still open is dropped
                        // without being added to subPath2.
                        case 'm':
                            moveTo = @operator as MoveTo;
                            subPath = new GraphicsPathBuilder();
                            subPath.MoveTo((float)moveTo.X, (float)moveTo.Y);
                            break;
                        case 'l':
                            lineTo = @operator as LineTo;
                            // Segments are appended only while a figure is open; segments that
                            // come before any move are ignored.
                            if (subPath != null)
                            {
                                subPath.LineTo((float)lineTo.X, (float)lineTo.Y);
                            }

                            break;
                        case 'c':
                            curveTo = @operator as CurveTo;
                            if (subPath != null)
                            {
                                subPath.CurveTo((float)curveTo.X1, (float)curveTo.Y1, (float)curveTo.X2, (float)curveTo.Y2, (float)curveTo.X3, (float)curveTo.Y3);
                            }

                            break;
                        case 'v':
                            curveTo2 = @operator as CurveTo1;
                            if (subPath != null)
                            {
                                subPath.CurveToV((float)curveTo2.Points[0].X, (float)curveTo2.Points[0].Y, (float)curveTo2.Points[1].X, (float)curveTo2.Points[1].Y);
                            }

                            break;
                        case 'y':
                            curveTo3 = @operator as CurveTo2;
                            if (subPath != null)
                            {
                                subPath.CurveToY((float)curveTo3.Points[0].X, (float)curveTo3.Points[0].Y, (float)curveTo3.Points[1].X, (float)curveTo3.Points[1].Y);
                            }

                            break;
                        // Closing adds the figure as a closed one and leaves no figure open, so
                        // following segments are ignored until the next move or rectangle.
                        case 'h':
                            if (subPath != null)
                            {
                                subPath.CloseFigure();
                                subPath2.AddSubPath(subPath);
                            }

                            subPath = null;
                            break;
                        // Painting operators end the current figure, which is added unclosed
                        // below. For example, m, l, S yields one open two-point figure.
                        case 'F':
                        case 'B':
                        case 'S':
                        case 'f':
                        case 's':
                        case 'b':
                            endsSubPath = true;
                            break;
                    }
                }
                else if (length == 2)
                {
                    switch (commandName[0])
                    {
                        // A matching rectangle operator becomes a self-contained figure that is
                        // added at once; any figure open before it is discarded, not added.
                        case 'r':
                            if (commandName == StringTable.Get(-292765329))
                            {
                                Re re = @operator as Re;
                                subPath = new GraphicsPathBuilder();
                                subPath.MoveTo((float)re.X, (float)re.Y);
                                subPath.Rectangle((float)re.X, (float)re.Y, (float)re.Width, (float)re.Height);
                                subPath2.AddSubPath(subPath);
                                subPath = null;
                            }

                            break;
                        // Two-letter names starting with B, b or f end the figure only when they
                        // equal the looked-up string.
                        case 'B':
                            endsSubPath = commandName == StringTable.Get(-293441568);
                            break;
                        case 'b':
                            endsSubPath = commandName == StringTable.Get(-293441543);
                            break;
                        case 'f':
                            endsSubPath = commandName == StringTable.Get(-293450168);
                            break;
                    }
                }

                if (endsSubPath)
                {
                    if (subPath != null)
                    {
                        subPath2.AddSubPath(subPath);
                    }

                    subPath = null;
                }
            }

            // A figure still open when the operators run out is not part of the result: m, l with
            // no close or painting operator adds nothing.
            _path = subPath2.flatten();
            using (System.Drawing.Drawing2D.Matrix boundsMatrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
            {
                return Rectangle.FromRect(_path.GetBounds(boundsMatrix));
            }
        }

        /// <summary>
        /// The clone shares the operator list, graphic state and page but not _path, so it builds
        /// its own cached path on first use; it takes the given placement as its parent.
        /// </summary>
        internal override GraphicElement CloneWithPlacement(XFormPlacement parent)
        {
            SubPath subPath = new SubPath(Operators, _graphicState, _currentContent, _page);
            subPath.Parent = parent;
            return subPath;
        }

        /// <summary>
        /// Scans in order and stops at the first MoveTo or Re; other operators are passed over.
        /// With neither present, the point stays at (0, 0).
        /// </summary>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = 0.0;
            y = 0.0;
            for (int i = 0; i < Operators.Count; i++)
            {
                if (Operators[i] is MoveTo)
                {
                    MoveTo moveTo = Operators[i] as MoveTo;
                    x = moveTo.X;
                    y = moveTo.Y;
                }
                else
                {
                    if (!(Operators[i] is Re))
                    {
                        continue;
                    }

                    Re re = Operators[i] as Re;
                    x = re.X;
                    y = re.Y;
                }

                break;
            }
        }

        /// <summary>
        /// Wraps a newly built SubPath so a parent placement can be set in a chained call before
        /// GetSubPath returns that same instance.
        /// </summary>
        internal sealed class SubPathHandle
        {
            private readonly SubPath _subPath;

            internal SubPathHandle(List<Operator> operators, GraphicState graphicState, OperatorCollection resources, Page page)
            {
                _subPath = new SubPath(operators, graphicState, resources, page);
            }

            internal SubPathHandle SetPlacement(XFormPlacement parent)
            {
                _subPath.Parent = parent;
                return this;
            }

            internal SubPath GetSubPath()
            {
                return _subPath;
            }
        }
    }
}
