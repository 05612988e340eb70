/*
 * Computes and caches the bounding rectangle of one vector subpath from its drawing operators. The
 * operators are replayed into a PathBuilder, turned into a GraphicsPath once, and then measured
 * under the element's matrix on every call. CreatePlaced and the nested SubPathWrapper are the
 * ways other code builds instances through the private constructor and attaches an XFormPlacement
 * parent.
 */
namespace DraneZo.Vector;

using System.Collections.Generic;
using Drawing2D = System.Drawing.Drawing2D;

public sealed class SubPath : GraphicElement
{
    /// <summary>
    /// Holds the untransformed geometry after the first ComputeRectangle call; later calls reuse it
    /// and only apply _matrix again.
    /// </summary>
    private Drawing2D.GraphicsPath _cachedBounds;

    private SubPath(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
        : base(operators, graphicState, currentContent, page)
    {
        // Stores the graphic state's matrix so the bounds come out in the coordinates of that
        // state rather than raw operator space.
        _matrix = graphicState.Matrix;
    }

    internal static SubPathWrapper CreateWrapper(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
    {
        return new SubPathWrapper(operators, graphicState, currentContent, page);
    }

    /// <summary>
    /// Recomputed on each access, but only the first access replays the operators.
    /// </summary>
    public override Rectangle Rectangle => ComputeRectangle();

    private Rectangle ComputeRectangle()
    {
        if (_cachedBounds != null)
        {
            // A new Drawing2D.Matrix is built from the six affine components for each call and
            // disposed at the end of the scope.
            using var cachedMatrix = new Drawing2D.Matrix(
                    (float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D,
                    (float)_matrix.E, (float)_matrix.F);
            return DraneZo.Rectangle.FromRect(_cachedBounds.GetBounds(cachedMatrix));
        }

        var fullPath = new PathBuilder();
        // Null means no subpath is open, so line and curve operators that arrive before a move are
        // ignored.
        PathBuilder currentSubPath = null;

        Operator op = null;
        foreach (var @operator in Operators)
        {
            op = @operator;
            
            var opCode = op.GetOperatorName();
            if (opCode == null)
                continue;

            var opCodeLength = opCode.Length;
            // Only one- and two-character operator names can affect the geometry, so longer or
            // empty names are skipped.
            if (opCodeLength < 1 || opCodeLength > 2)
                continue;

            var closesSubPath = false;
            var c = opCode[0];
            if (opCodeLength == 1)
            {
                switch (c)
                {
                    case 'B':
                    case 'F':
                    case 'S':
                    case 'b':
                    case 'f':
                    case 's':
                        // Painting operators end the open subpath and append it without closing
                        // it; closing is done only by 'h'.
                        closesSubPath = true;
                        break;
                    case 'c':
                        var curveTo = op as DraneZo.Operators.CurveTo;
                        if (currentSubPath != null)
                            currentSubPath.CurveTo((float)curveTo.X1, (float)curveTo.Y1,
                                (float)curveTo.X2, (float)curveTo.Y2,
                                (float)curveTo.X3, (float)curveTo.Y3);
                        break;
                    case 'l':
                        var lineTo = op as DraneZo.Operators.LineTo;
                        if (currentSubPath != null)
                            currentSubPath.LineTo((float)lineTo.X, (float)lineTo.Y);
                        break;
                    case 'm':
                        var moveTo = op as DraneZo.Operators.MoveTo;
                        // Each move starts a fresh builder, so a subpath that was open and never
                        // ended by 'h', a painting operator or a rectangle is dropped.
                        currentSubPath = new PathBuilder();
                        currentSubPath.MoveTo((float)moveTo.X, (float)moveTo.Y);
                        break;

                    case 'h':
                        if (currentSubPath != null)
                        {
                            currentSubPath.ClosePath();
                            fullPath.Append(currentSubPath);
                        }
                        // Reset after appending so later segments need a new move before they
                        // count.
                        currentSubPath = null;
                        break;

                    case 'v':
                        var curveTo1 = op as DraneZo.Operators.CurveTo1;
                        if (currentSubPath != null)
                            currentSubPath.CurveToV((float)curveTo1.Points[0].X, (float)curveTo1.Points[0].Y, (float)curveTo1.Points[1].X, (float)curveTo1.Points[1].Y);
                        break;
                    case 'y':
                        var curveTo2 = op as DraneZo.Operators.CurveTo2;
                        if (currentSubPath != null)
                            currentSubPath.CurveToY((float)curveTo2.Points[0].X, (float)curveTo2.Points[0].Y, (float)curveTo2.Points[1].X, (float)curveTo2.Points[1].Y);
                        break;
                }
            }
            else
            {
                switch (c)
                {
                    case 'B':
                        // A two-letter painting variant ends the subpath only when it equals the
                        // name looked up from LiteralStrings.
                        closesSubPath = opCode == LiteralStrings.Get(1814579001);
                        break;
                    case 'b':
                        closesSubPath = opCode == LiteralStrings.Get(1814578958);
                        break;
                    case 'f':
                        closesSubPath = opCode == LiteralStrings.Get(1814587835);
                        break;
                    case 'r':
                        // Any other two-letter name starting with 'r' is skipped; only the
                        // looked-up name is read as a rectangle operator.
                        if (opCode != LiteralStrings.Get(1814490895))
                            break;
                        var rectangle = op as DraneZo.Operators.Re;
                        currentSubPath = new PathBuilder();
                        currentSubPath.MoveTo((float)rectangle.X, (float)rectangle.Y);
                        currentSubPath.AddRectangle((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
                        // A rectangle forms a complete subpath of its own and is appended at once.
                        // currentSubPath is then cleared, so following segments wait for a new
                        // move.
                        fullPath.Append(currentSubPath);
                        currentSubPath = null;
                        break;
                }
            }

            if (closesSubPath)
            {
                if (currentSubPath != null)
                    fullPath.Append(currentSubPath);

                currentSubPath = null;
            }
        }
        
        // Example: m(0,0) l(10,0) l(10,5) h with a matrix whose only non-identity part is E=2
        // gives bounds from x=2 to x=12 and from y=0 to y=5.
        _cachedBounds = fullPath.ToGraphicsPath();

        using var boundsMatrix = new Drawing2D.Matrix((float)_matrix.A, (float)_matrix.B, (float)_matrix.C, (float)_matrix.D, (float)_matrix.E, (float)_matrix.F);
        return DraneZo.Rectangle.FromRect(_cachedBounds.GetBounds(boundsMatrix));
    }

    internal override GraphicElement CreatePlaced(XFormPlacement xformPlacement)
    {
        // Shares the same operators and state but starts with an empty cache, with its Parent set
        // to the placement.
        return new SubPath(Operators, _graphicState, _currentContent, _page) { Parent = xformPlacement };
    }

    protected override void GetInitialPoint(out double x, out double y)
    {
        x = 0;
        y = 0;

        // The first move or rectangle in operator order wins.
        for (var i = 0; i < Operators.Count; i++)
        {
            if (Operators[i] is DraneZo.Operators.MoveTo)
            {
                var coordinate = Operators[i] as DraneZo.Operators.MoveTo;
                x = coordinate.X;
                y = coordinate.Y;
                return;
            }

            if (Operators[i] is DraneZo.Operators.Re)
            {
                var rectangle = Operators[i] as DraneZo.Operators.Re;
                x = rectangle.X;
                y = rectangle.Y;
                return;
            }
        }
    }
    
    /// <summary>
    /// Lets code outside the class create a SubPath through the private constructor and set its
    /// parent in one chained call before reading it back.
    /// </summary>
    internal sealed class SubPathWrapper
    {
        private readonly SubPath _subPath;

        internal SubPathWrapper(List<Operator> operators, GraphicState graphicState, OperatorCollection currentContent, Page page)
        {
            _subPath = new SubPath(operators, graphicState, currentContent, page);
        }

        internal SubPathWrapper SetParent(XFormPlacement xformPlacement)
        {
            _subPath.Parent = xformPlacement;
            return this;
        }

        internal SubPath GetSubPath()
        {
            return _subPath;
        }
    }
}
