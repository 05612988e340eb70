/*
 * Builds one path in two forms at once: a GDI+ GraphicsPath for drawing and a text listing of path
 * operators (m, l, c, h) for output. Callers move, draw lines and curves, and close subpaths, each
 * of which advances the shared current point. SetPathData then sets the painting operator, which
 * picks the paint mode, decides whether the last figure is closed, and sets the fill rule. WriteTo
 * emits the text followed by that operator.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class SvgPathBuilder : ITransformable
{
    private PaintMode mode;

    private string operatorName;

    private GraphicsPath path = new GraphicsPath();

    private StringBuilder builder = new StringBuilder();

    private Point startPoint = Point.Empty;

    private Point currentPoint = Point.Empty;

    internal SvgPathBuilder()
    {
    }

    internal PaintMode GetMode()
    {
        return mode;
    }

    internal void SetMode(PaintMode a)
    {
        mode = a;
    }

    internal GraphicsPath GetPath()
    {
        return path;
    }

    /// <summary>
    /// The operator is stored first because WriteTo appends it after the segments. Mode, closing
    /// and fill rule are each set only for the operators they list.
    /// </summary>
    internal void SetPathData(string a)
    {
        operatorName = a;
        ApplyPaintOperator(operatorName);
        ApplyCloseOperator(operatorName);
        ApplyFillRule(operatorName);
    }

    private void ApplyCloseOperator(string a)
    {
        switch (a)
        {
            case "c":
            case "re":
            case "s":
            case "b":
            case "b*":
                path.CloseFigure();
                break;
        }
    }

    private void ApplyPaintOperator(string a)
    {
        // Operators not listed in any branch leave the current mode unchanged.
        if (a == StringDecoder2.GetString(1580566002) || a == "c" || a == "s")
        {
            mode = PaintMode.Stroke;
        }
        else if (a == "v" || a == "y" || a == StringDecoder2.GetString(1580207276))
        {
            mode = PaintMode.Fill;
        }
        else if (a == "B*" || a == StringDecoder2.GetString(1580232410) || a == "re")
        {
            mode = PaintMode.FillStroke;
        }
    }

    private void ApplyFillRule(string a)
    {
        switch (a)
        {
            // "B*" selects even-odd filling (Alternate). The listed others select nonzero winding,
            // and unlisted operators keep the current FillMode.
            case "B*":
                path.FillMode = FillMode.Alternate;
                break;
            case "v":
            case "y":
            case "re":
            case "b":
                path.FillMode = FillMode.Winding;
                break;
        }
    }

    internal void MoveTo(Point a)
    {
        path.StartFigure();
        startPoint = a;
        currentPoint = a;
        // Points are 16.16 fixed-point values; for example, X = 98304 is written as 98304 / 65536
        // = 1.5.
        builder.Append((float)a.X / 65536f).Append(' ').Append((float)a.Y / 65536f).Append(" m\n");
    }

    internal void LineTo(Point a)
    {
        // The line starts at the current point, so a LineTo before any MoveTo starts from (0,0).
        path.AddLine(currentPoint, a);
        currentPoint = a;
        builder.Append((float)a.X / 65536f).Append(' ').Append((float)a.Y / 65536f).Append(" l\n");
    }

    internal void CurveTo(Point a, Point b, Point c)
    {
        path.AddBezier(currentPoint, a, b, c);
        currentPoint = c;
        builder.Append((float)a.X / 65536f).Append(' ').Append((float)a.Y / 65536f).Append(' ').Append((float)b.X / 65536f)
            .Append(' ')
            .Append((float)b.Y / 65536f)
            .Append(' ')
            .Append((float)c.X / 65536f)
            .Append(' ')
            .Append((float)c.Y / 65536f)
            .Append(" c\n");
    }

    internal void CloseSubpath()
    {
        path.CloseFigure();
        builder.Append("h\n");
    }

    internal override void WriteTo(OutputWriter a, bool b)
    {
        // Float text follows the current culture, which may use a comma as the decimal mark, so
        // commas are turned into dots. TrimEnd drops the final newline before the operator is
        // appended.
        a.Write(builder.ToString().TrimEnd().Replace(',', '.') + " " + operatorName);
    }
}
