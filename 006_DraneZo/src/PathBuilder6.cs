/*
 * Accumulates path text in a StringBuilder as command letters M, L, C and Z, each followed by
 * coordinate pairs. Each pair is written as "x,y " using ValueConverter6.FormatFloatTwo, with a
 * trailing space. GetPath returns the text built so far, and Clear empties it for reuse.
 */
using System.Drawing;
using System.Text;

internal sealed class PathBuilder6
{
    private readonly StringBuilder sPathBuilder = new StringBuilder();

    public void ClosePath()
    {
        sPathBuilder.Append('Z');
    }

    public void MoveTo(PointF p)
    {
        sPathBuilder.Append('M');
        WriteCoordinatePair(p);
    }

    public void LineTo(PointF p)
    {
        sPathBuilder.Append('L');
        WriteCoordinatePair(p);
    }

    /// <summary>
    /// Moves to the top-left corner, draws lines to the top-right, bottom-right and bottom-left
    /// corners, then closes the path.
    /// </summary>
    public void AddRectangle(RectangleF rect)
    {
        MoveTo(new PointF(rect.Left, rect.Top));
        LineTo(new PointF(rect.Right, rect.Top));
        LineTo(new PointF(rect.Right, rect.Bottom));
        LineTo(new PointF(rect.Left, rect.Bottom));
        ClosePath();
    }

    public void CurveTo(PointF pc1, PointF pc2, PointF pe)
    {
        sPathBuilder.Append('C');
        WriteCoordinatePair(pc1);
        WriteCoordinatePair(pc2);
        WriteCoordinatePair(pe);
    }

    public void Clear()
    {
        // Length must be zeroed first, because setting Capacity below the current Length throws
        // ArgumentOutOfRangeException.
        sPathBuilder.Length = 0;
        sPathBuilder.Capacity = 0;
    }

    public string GetPath()
    {
        return sPathBuilder.ToString();
    }

    private void WriteCoordinatePair(PointF p)
    {
        sPathBuilder.Append(ValueConverter6.FormatFloatTwo(p.X));
        sPathBuilder.Append(',');
        sPathBuilder.Append(ValueConverter6.FormatFloatTwo(p.Y));
        sPathBuilder.Append(' ');
    }
}
