/*
 * Keeps a list of points with per-point margins and an angle, plus a closed flag, and writes them
 * as an LWPolyline entity through CellStream. Each prh call writes one group-code/value pair. The
 * constructors copy the passed list, and the getters expose that copy.
 */
using System.Collections.Generic;

internal sealed class DxfSplineEntity : ShapeBase
{
    private bool m_Closed;

    private readonly List<PointWithOffsets> m_Points;

    public DxfSplineEntity()
        : this(new List<PointWithOffsets>())
    {
    }

    public DxfSplineEntity(List<PointWithOffsets> points)
        : this(points, false)
    {
    }

    public DxfSplineEntity(List<PointWithOffsets> points, bool closed)
        : base(box.LWPolyline, pt.GetString2(-231450151))
    {
        // List's copy constructor detaches this entity from the caller's list, but
        // GetControlPoints hands out the internal copy itself.
        m_Points = new List<PointWithOffsets>(points);
        m_Closed = closed;
    }
    public List<PointWithOffsets> GetControlPoints()
    {
        return m_Points;
    }

    public bool IsPeriodic()
    {
        return m_Closed;
    }

    public int GetPointCount()
    {
        return m_Points == null
            ? 0
            : m_Points.Count;
    }
    public override void WriteEntity(CellStream stream)
    {
        stream.prh(0, wcq());
        stream.prh(5, wcr());
        // The owner field is the wcr() value of wcs() when that is set, otherwise a fixed string.
        stream.prh(330, wcs() != null ? wcs().wcr() : pt.GetString2(-231417702));
        stream.prh(100, pt.GetString2(-231450028));
        stream.prh(67, (short)0);
        stream.prh(8, Name());

        stream.prh(100, pt.GetString2(-231450198));


        // The count goes out before the per-point groups written in the loop below, so it must
        // equal the number of points that follow. It is followed by 1 or 0 for m_Closed.
        stream.prh(90, m_Points.Count);
        stream.prh(70, (short)(m_Closed ? 1 : 0));
        stream.prh(43, 0.0);

        // Each point writes five values in fixed order: x, y, left margin, right margin, angle.
        foreach (var p in m_Points)
        {
            stream.prh(10, p.GetPoint().ikx());
            stream.prh(20, p.GetPoint().iky());
            stream.prh(40, p.GetLeftMargin());
            stream.prh(41, p.GetRightMargin());
            stream.prh(42, p.GetAngle());
        }
        // The colour group is written only when Formula().vwn() is false.
        if (!Formula().vwn())
        {
            stream.prh(62, Formula().vwt());
        }
    }
}
