/*
 * Writes path geometry as drawing operators through the supplied EntryWriter while visiting a
 * ClosedPath's children. The isFirstPoint flag, shared by every visit method, turns the first
 * point of a path into a move and later points into lines or curve starts. For that reason
 * EnterDwp must run before a path's children are visited and LeaveDwp after them.
 */
using System;
using System.Drawing;
using System.Text;

internal sealed class GeometryPathWriter : NodeVisitor8
{
    readonly EntryWriter writer;
    private bool isFirstPoint;

    public GeometryPathWriter(EntryWriter entryWriter)
    {
        writer = entryWriter;
    }

    public override void EnterDwp(ClosedPath path)
    {
        isFirstPoint = true;
    }

    public override void LeaveDwp(ClosedPath path)
    {
        // Nothing is appended for an empty path, even a closed one.
        if (!isFirstPoint && path.IsClosed())
        {
            writer.WriteStringLine(StringDecoder2.GetString(1580719636));
        }
    }

    public override void VisitUby(PointPath cornersList)
    {
        if (cornersList.GetPoints().Count <= 0)
        {
            return;
        }

        // Before the path starts, index 0 becomes the move and the rest become lines; after it has
        // started, every point, index 0 included, becomes a line.
        for (int i = 0; i < cornersList.GetPoints().Count; i++)
        {
            if (isFirstPoint)
            {
                this.MoveTo(cornersList.GetPoints()[0]);
                isFirstPoint = false;
            }
            else
            {
                this.LineTo(cornersList.GetPoints()[i]);
            }
        }
    }

    public override void VisitWzo(PathShape3 pointsBuffer)
    {
        // Writing the start point first lets the curve operator carry only the two control points
        // and the end point.
        if (isFirstPoint)
        {
            MoveTo(pointsBuffer.GetGeometry().GetStartPoint());
            this.isFirstPoint = false;
        }
        else
        {
            this.LineTo(pointsBuffer.GetGeometry().GetStartPoint());
        }

        PointF[] pointFs = new PointF[3];
        pointFs[0] = pointsBuffer.GetGeometry().GetControlPoint1();
        pointFs[1] = pointsBuffer.GetGeometry().GetControlPoint2();
        pointFs[2] = pointsBuffer.GetGeometry().GetEndPoint();
        this.CurveTo(pointFs);
    }

    private void MoveTo(PointF point)
    {
        writer.WritePoint(point);
        writer.WriteString(StringDecoder2.GetString(1580292422));
    }

    private void LineTo(PointF point)
    {
        // Both coordinates are divided by the factor before writing, and the line operator is then
        // repeated with the same values until it appears scale times.
        int scale = PdfWriter2.GetScaleFactor(point.X, point.Y);
        string stringX = PdfWriter2.FloatToString(point.X / scale);
        string stringY = PdfWriter2.FloatToString(point.Y / scale);
        writer.WriteStringLine(stringX);
        writer.WriteStringLine(stringY);
        writer.WriteString(StringDecoder2.GetString(1580885089));
        // Brings scale down to at most 32767 by repeated reduction; for example, 70000 becomes
        // 70000 / 32767 = 2, plus 1, giving 3.
        for (; scale > 32767f; scale = (int)(scale / 32767f) + 1)
        {
        }

        for (int i = 1; i < scale; i++)
        {
            writer.WriteStringLine(stringX);
            writer.WriteStringLine(stringY);
            writer.WriteString(StringDecoder2.GetString(1580885089));
        }
    }

    private void CurveTo(PointF[] points)
    {
        for (int i = 0; i < points.Length; i++)
        {
            writer.WritePoint(points[i]);
            if (i < points.Length - 1)
            {
                writer.WriteString(StringDecoder2.GetString(1580706615));
            }
        }

        writer.WriteString(StringDecoder2.GetString(1580246088));
    }
}
