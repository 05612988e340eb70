/*
 * Computes the bounding rectangle of a vector path element from its path-construction operators,
 * then transforms it by the element's matrix. On first use, GetRectangle replays the operators
 * into path builders and keeps the resulting GraphicsPath in _path, so later reads of Rectangle
 * only re-apply the matrix. GetInitialPoint reports where the operators start. CopyToPlacement
 * clones the element under a form placement. The nested holder is how other code creates
 * instances, because the constructor is private.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DraneZo.Vector
{
    /// <summary>
    /// Represents sub nodes on tree tree of <see cref="GraphicsPath" />
    /// </summary>
    public sealed class SubPath : GraphicElement
    {
        /// <summary>
        /// Built by the first call to GetRectangle and reused after that; it is null until then,
        /// and copies made by CopyToPlacement start with it null.
        /// </summary>
        private GraphicsPath _path;

        private SubPath(List<Operator> operators, GraphicState state, OperatorCollection currentContent, Page page)
            : base(operators, state, currentContent, page)
        {
            // Takes the graphic state's matrix at construction; both bounds computations build a
            // GDI+ Matrix from its six components before measuring.
            _matrix = state.Matrix;
        }

        internal static SubPathHolder CreateHolder(List<Operator> operators, GraphicState state, OperatorCollection currentContent, Page page)
        {
            return new SubPathHolder(operators, state, currentContent, page);
        }

        /// <summary>
        /// Gets the bounding rectangle of <see cref="SubPath" /> element.
        /// </summary>
        public override Rectangle Rectangle
        {
            get { return GetRectangle(); }
        }

        private Rectangle GetRectangle()
        {
            // Once the operators have been replayed, only the transformed bounds are recomputed;
            // the GDI+ matrix is disposed after each call.
            if (_path != null)
                using (var cachedMatrix = new System.Drawing.Drawing2D.Matrix(
                    (float)_matrix.A, (float)_matrix.B,
                    (float)_matrix.C, (float)_matrix.D,
                    (float)_matrix.E, (float)_matrix.F))
                    return Rectangle.FromRect(_path.GetBounds(cachedMatrix));

            char c = new char();
            string opCode = null;
            Operator op = null;
            DraneZo.Operators.Re re = null;
            int count = 0;
            var path = new GraphicsPathBuilder2();
            GraphicsPathBuilder2 subPath = null;
            // Replays the operators in order. A figure reaches the combined path only when 'h'
            // closes it or a painting operator ends it. For example, m, l, l, h yields one closed
            // figure, but m, l with no later h or paint is left out of the bounds. Segment
            // operators before any 'm' are ignored because subPath is still null.
            foreach (var operator_ in Operators)
            {
                op = operator_;
                opCode = op.GetCommandName();
                if (opCode == null)
                    continue;

                count = opCode.Length;

                if (count == 1)
                {
                    c = opCode[0];

                    // Each 'm' starts a new builder, so a previous figure that was neither closed
                    // nor painted is not added.
                    if (c == 'm')
                    {
                        var mop = op as DraneZo.Operators.MoveTo;
                        subPath = new GraphicsPathBuilder2();
                        subPath.MoveTo((float)mop.X, (float)mop.Y);
                        continue;
                    }
                    if (c == 'l')
                    {
                        var l = op as DraneZo.Operators.LineTo;
                        subPath?.LineTo((float)l.X, (float)l.Y);
                        continue;
                    }
                    if (c == 'c')
                    {
                        var c3 = op as DraneZo.Operators.CurveTo;

                        if (subPath != null)
                            subPath.CurveTo((float)c3.X1, (float)c3.Y1,
                                (float)c3.X2, (float)c3.Y2,
                                (float)c3.X3, (float)c3.Y3);
                        continue;
                    }
                    if (c == 'v')
                    {
                        var c1 = op as DraneZo.Operators.CurveTo1;

                        if (subPath != null)
                            subPath.QuadTo((float)c1.Points[0].X, (float)c1.Points[0].Y,
                                (float)c1.Points[1].X, (float)c1.Points[1].Y);
                        continue;
                    }
                    if (c == 'y')
                    {
                        var c2 = op as DraneZo.Operators.CurveTo2;
                        if (subPath != null)
                            subPath.CurveToEnd((float)c2.Points[0].X, (float)c2.Points[0].Y,
                                (float)c2.Points[1].X, (float)c2.Points[1].Y);
                        continue;
                    }
                    if (c == 'h')
                    {
                        if (subPath != null)
                        {
                            subPath.CloseFigure();
                            path.AddPath(subPath);
                        }
                        subPath = null;
                        continue;
                    }
                    // Painting operators add the open figure without closing it, then reset, so
                    // the next segment needs a new 'm'.
                    if (c == 'B' || c == 'F' || c == 'S' || c == 'b' || c == 'f' || c == 's')
                    {
                        if (subPath != null)
                            path.AddPath(subPath);
                        subPath = null;
                    }
                    continue;
                }
                // Two-character codes handled are 're' and the even-odd painting variants B*, b*
                // and f*; any other code of two or more characters changes nothing.
                if (count == 2)
                {
                    char last = opCode[0];
                    switch (last)
                    {
                        case 'r':
                            if (opCode == "re")
                            {
                                re = op as DraneZo.Operators.Re;
                                // A rectangle becomes its own figure, added straight to the path;
                                // clearing subPath means an unfinished figure before it is not
                                // added.
                                var f = new GraphicsPathBuilder2();
                                f.MoveTo((float)re.X, (float)re.Y);
                                f.AddRect((float)re.X, (float)re.Y, (float)re.Width,
                                    (float)re.Height);
                                path.AddPath(f);
                                subPath = null;
                                continue;
                            }
                            break;

                        case 'B':
                        case 'b':
                        case 'f':
                            if (opCode == "B*" || opCode == "b*" || opCode == "f*")
                            {
                                if (subPath != null)
                                    path.AddPath(subPath);
                                subPath = null;
                                continue;
                            }
                            break;
                    }
                }
            }

            // Produce runs once per instance, and its result is cached in _path for the early
            // return above.
            _path = path.Produce();
            using (var firstMatrix = new System.Drawing.Drawing2D.Matrix(
                (float)_matrix.A, (float)_matrix.B,
                (float)_matrix.C, (float)_matrix.D,
                (float)_matrix.E, (float)_matrix.F))
                return Rectangle.FromRect(_path.GetBounds(firstMatrix));
        }

        /// <summary>
        /// The copy is built from the same operators, graphic state, content and page, with its
        /// parent set to the placement; the cached path is not carried over, so bounds are rebuilt
        /// on first request.
        /// </summary>
        internal override GraphicElement CopyToPlacement(XFormPlacement xForm)
        {
            var subPath = new SubPath(Operators, _graphicState, _currentContent, _page);
            subPath.Parent = xForm;

            return subPath;
        }

        /// <summary>
        /// Returns the start of the first MoveTo or rectangle operator, whichever comes first, or
        /// (0, 0) if the list holds neither.
        /// </summary>
        protected override void GetInitialPoint(out double x, out double y)
        {
            x = 0.0;
            y = 0.0;

            for (int i = 0; i < Operators.Count; i++)
            {
                if (Operators[i] is DraneZo.Operators.MoveTo)
                {
                    DraneZo.Operators.MoveTo moveTo = Operators[i] as DraneZo.Operators.MoveTo;
                    x = moveTo.X;
                    y = moveTo.Y;
                    break;
                }

                if (Operators[i] is DraneZo.Operators.Re)
                {
                    DraneZo.Operators.Re re = Operators[i] as DraneZo.Operators.Re;
                    x = re.X;
                    y = re.Y;
                    break;
                }
            }
        }

        /// <summary>
        /// Creates a SubPath on behalf of other code, since the constructor is private; AttachTo
        /// returns the holder itself, so setting the parent can be chained before GetSubPath.
        /// </summary>
        internal sealed class SubPathHolder
        {
            private readonly SubPath _subPath;

            internal SubPathHolder(List<Operator> operators, GraphicState state, OperatorCollection currentContent, Page page)
            {
                _subPath = new SubPath(operators, state, currentContent, page);
            }

            internal SubPathHolder AttachTo(XFormPlacement xForm)
            {
                _subPath.Parent = xForm;
                return this;
            }

            internal SubPath GetSubPath()
            {
                return _subPath;
            }
        }
    }
}
