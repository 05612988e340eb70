/*
 * Computes and caches the bounding rectangle of a path built from a list of path operators.
 * GetRectangle replays the operators into PathBuilder figures, closing or committing a figure on
 * 'h', 're' or a painting operator, and then measures the combined path through the matrix taken
 * from the graphic state. Instances are created through SubPathHolder, which lets the caller set
 * Parent before taking the finished SubPath.
 */
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using DraneZo.Operators;
using Matrix = DraneZo.Matrix;
using Rectangle = DraneZo.Rectangle;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents the subpath that can be drawn with one stroke operator
    /// </summary>
    public sealed class SubPath : GraphicElement
    {
        /// <summary>
        /// Cached path built on the first GetRectangle call; later calls only re-measure it with
        /// _matrix.
        /// </summary>
        private GraphicsPath gdipPath;

        private SubPath(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
            : base(operators, graphicState, currentContent, page)
        {
            // The matrix is captured once at construction and is applied to the path bounds in
            // GetRectangle.
            _matrix = graphicState.Matrix;
        }

        internal static SubPathHolder CreateHolder(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
        {
            return new SubPathHolder(operators, graphicState, currentContent, page);
        }

        /// <summary>
        /// Get the actual bounding rectangle
        /// </summary>
        public override Rectangle Rectangle => GetRectangle();

        /// <summary>
        /// The result is in the space given by _matrix. For example, a path spanning (0,0)-(10,5)
        /// with A=2, D=2 and B=C=E=F=0 yields a 20 by 10 rectangle.
        /// </summary>
        private Rectangle GetRectangle()
        {
            if (gdipPath != null)
                using (System.Drawing.Drawing2D.Matrix gdiMatrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                    return Rectangle.FromRect(gdipPath.GetBounds(gdiMatrix));

            PathBuilder graphicsPath = new PathBuilder();
            // Stays null until 'm' or 're' opens a figure, so any segment operator seen while it
            // is null adds nothing.
            PathBuilder subPath = null; // The path to hold the current figure
            foreach (Operator operation1 in Operators)
            {
                string operation = operation1.GetOperatorName();
                if (operation == null)
                    continue;

                int operationCount = operation.Length;

                if (operationCount == 1)
                {
                    switch (operation[0])
                    {
                        // Single-letter painting operators break out of the switch and reach the
                        // code below, which commits the open figure.
                        case 'B':
                        case 'F':
                        case 'S':
                        case 'b':
                        case 'f':
                        case 's':
                            break;
                        case 'c':
                            CurveTo curveTo = operation1 as CurveTo;
                            if (subPath != null)
                                subPath.AddCurveTo((float)curveTo.X1, (float)curveTo.Y1, (float)curveTo.X2, (float)curveTo.Y2, (float)curveTo.X3, (float)curveTo.Y3);
                            continue;
                        // Closing commits the figure; segments after it are dropped until a new
                        // 'm' starts another figure.
                        case 'h':
                            if (subPath != null)
                            {
                                subPath.CloseFigure();
                                graphicsPath.AddPath(subPath);
                            }
                            subPath = null;
                            continue;
                        case 'l':
                            LineTo lineTo = operation1 as LineTo;
                            if (subPath != null)
                                subPath.AddLine((float)lineTo.X, (float)lineTo.Y);
                            continue;
                        // A new figure replaces any open one that was not closed or painted, so
                        // that earlier figure adds nothing to the bounds.
                        case 'm':
                            MoveTo move = operation1 as MoveTo;
                            subPath = new PathBuilder();
                            subPath.StartPath((float)move.X, (float)move.Y);
                            continue;
                        case 'v':
                            CurveTo1 curveTo1Op = operation1 as CurveTo1;
                            if (subPath != null)
                                subPath.AddCurveToV((float)curveTo1Op.Points[0].X, (float)curveTo1Op.Points[0].Y, (float)curveTo1Op.Points[1].X, (float)curveTo1Op.Points[1].Y);
                            continue;
                        case 'y':
                            CurveTo2 curveTo2 = operation1 as CurveTo2;
                            if (subPath != null)
                                subPath.AddCurveToY((float)curveTo2.Points[0].X, (float)curveTo2.Points[0].Y, (float)curveTo2.Points[1].X, (float)curveTo2.Points[1].Y);
                            continue;
                        default:
                            continue;
                    }
                }
                else if (operationCount == 2)
                {
                    if (operation == "re")
                    {
                        // A rectangle is committed at once as its own figure, and subPath is
                        // reset, so later segments need a fresh 'm'.
                        Re re = operation1 as Re;
                        subPath = new PathBuilder();
                        subPath.StartPath((float)re.X, (float)re.Y);
                        subPath.AddRectangle((float)re.X, (float)re.Y, (float)re.Width, (float)re.Height);
                        graphicsPath.AddPath(subPath);
                        subPath = null;
                        continue;
                    }

                    // Only the listed two-letter names fall through to commit the figure; any
                    // other two-letter name is skipped.
                    if (operation != "BI" && operation != "bi" && operation != StringTable3.GetString(-1479679328)
                        && operation != "f*" && operation != "B*" && operation != "b*")
                        continue;
                }
                else
                    continue;

                // Painting operators end the current figure
                if (subPath != null)
                    graphicsPath.AddPath(subPath);
                subPath = null;
            }
            // The built path is cached here, so the operator replay runs only on the first call.
            gdipPath = graphicsPath.GetPath();
            using (System.Drawing.Drawing2D.Matrix gdiMatrix = new System.Drawing.Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F))
                return Rectangle.FromRect(gdipPath.GetBounds(gdiMatrix));
        }

        /// <summary>
        /// Lets the caller set Parent on the new SubPath before GetSubPath hands it out.
        /// </summary>
        internal sealed class SubPathHolder
        {
            private readonly SubPath _instance;

            internal SubPathHolder(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
            {
                _instance = new SubPath(operators, graphicState, currentContent, page);
            }

            /// <summary>
            /// Returns the holder itself, so SetParent and GetSubPath can be chained.
            /// </summary>
            internal SubPathHolder SetParent(XFormPlacement placement)
            {
                _instance.Parent = placement;
                return this;
            }

            internal SubPath GetSubPath()
            {
                return _instance;
            }
        }

        /// <summary>
        /// The copy starts with a null cached path, so its bounds are rebuilt on first access.
        /// </summary>
        internal override GraphicElement CloneForPlacement(XFormPlacement parent)
        {
            return new SubPath(Operators, _graphicState, _currentContent, _page)
            {
                Parent = parent
            };
        }

        /// <summary>
        /// Gets the initial point to recombine bounding area
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        protected override void GetInitialPoint(out double x, out double y)
        {
            // Yields the coordinates of the first MoveTo or Re in operator order, or (0,0) if
            // neither is present.
            x = 0;
            y = 0;
            for (int i = 0; i < Operators.Count; i++)
            {
                if (Operators[i] is DraneZo.Operators.MoveTo)
                {
                    DraneZo.Operators.MoveTo op = Operators[i] as DraneZo.Operators.MoveTo;
                    x = op.X;
                    y = op.Y;
                    return;
                }
                if (Operators[i] is DraneZo.Operators.Re)
                {
                    DraneZo.Operators.Re op = Operators[i] as DraneZo.Operators.Re;
                    x = op.X;
                    y = op.Y;
                    return;
                }
            }
        }
    }
}
