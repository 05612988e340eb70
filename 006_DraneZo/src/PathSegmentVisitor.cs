/*
 * Walks a list of path segments and dispatches each one to a typed hook chosen by its integer
 * PathSegType. Every hook does nothing by default, so a subclass overrides only the ones it needs.
 * For one list the calls run in this order: BeginSegments, then BeginSegment, the type hook and
 * EndSegment for each segment, then EndSegments. A segment whose code has no case still gets
 * BeginSegment and EndSegment.
 */
using System.Collections.Generic;

internal abstract class PathSegmentVisitor
{
    /// <summary>
    /// Visits the segments in list order. With a null list, BeginSegments runs first and then the
    /// foreach throws. A hook that adds to or removes from this list makes the enumerator throw
    /// InvalidOperationException.
    /// </summary>
    protected void VisitSegments(List<PathSegment> segments)
    {
        BeginSegments(segments);

        foreach (var item in segments)
        {
            VisitSegment(item);
        }

        // There is no try/finally, so EndSegments is skipped if any hook throws.
        EndSegments(segments);
    }

    /// <summary>
    /// Can be called on its own for a single segment; BeginSegments and EndSegments are not called
    /// then.
    /// </summary>
    protected void VisitSegment(PathSegment segment)
    {
        BeginSegment(segment);
        // The cases are not in numeric order, so look up a code by value. For example, 2 converts
        // with AsMoveToAbs and calls VisitMoveToAbs. Codes with no case, such as 0, call no type
        // hook.
        switch (segment.PathSegType)
        {
            case 2:
                VisitMoveToAbs(segment.AsMoveToAbs());
                break;
            case 3:
                VisitMoveToRel(segment.AsMoveToRel());
                break;
            case 14:
                VisitVerticalAbs(segment.AsVerticalAbs());
                break;
            case 15:
                VisitVerticalRel(segment.AsVerticalRel());
                break;
            case 4:
                VisitLineToAbs(segment.AsLineToAbs());
                break;
            case 5:
                VisitLineToRel(segment.AsLineToRel());
                break;
            case 12:
                VisitHorizontalAbs(segment.AsHorizontalAbs());
                break;
            case 13:
                VisitHorizontalRel(segment.AsHorizontalRel());
                break;
            case 19:
                VisitSmoothQuadRel(segment.AsSmoothQuadRel());
                break;
            case 18:
                VisitSmoothQuadAbs(segment.AsSmoothQuadAbs());
                break;
            case 9:
                VisitQuadRel(segment.Self());
                break;
            case 8:
                VisitQuadAbs(segment.AsQuadAbs());
                break;
            case 17:
                VisitSmoothCubicRel(segment.AsSmoothCubicRel());
                break;
            case 16:
                VisitSmoothCubicAbs(segment.AsSmoothCubicAbs());
                break;
            case 7:
                VisitCubicRel(segment.AsCubicRel());
                break;
            case 6:
                VisitCubicAbs(segment.AsCubicAbs());
                break;
            case 1:
                VisitClosePath(segment.AsClosePath());
                break;
            case 11:
                VisitArcRel(segment.AsArcRel());
                break;
            case 10:
                VisitArcAbs(segment.AsArcAbs());
                break;
        }

        // Runs after the type hook, and also for unmatched codes.
        EndSegment(segment);
    }

    /// <summary>
    /// Called once before the first segment, with the same list, even when the list is empty.
    /// </summary>
    protected virtual void BeginSegments(List<PathSegment> segments)
    {
    }

    protected virtual void EndSegments(List<PathSegment> segments)
    {
    }

    /// <summary>
    /// Called before the type hook for every segment, whatever its code.
    /// </summary>
    protected virtual void BeginSegment(PathSegment segment)
    {
    }

    protected virtual void EndSegment(PathSegment segment)
    {
    }

    /// <summary>
    /// Each type hook is reached only from the matching case in VisitSegment, with the already
    /// converted segment.
    /// </summary>
    protected virtual void VisitMoveToAbs(MoveToAbsSegment segment)
    {
    }

    protected virtual void VisitMoveToRel(MoveToRelSegment segment)
    {
    }

    protected virtual void VisitVerticalAbs(VerticalAbsSegment segment)
    {
    }

    protected virtual void VisitVerticalRel(VerticalRelSegment segment)
    {
    }

    protected virtual void VisitLineToAbs(LineToAbsSegment segment)
    {
    }

    protected virtual void VisitLineToRel(LineToRelSegment segment)
    {
    }

    protected virtual void VisitHorizontalAbs(HorizontalAbsSegment segment)
    {
    }

    protected virtual void VisitHorizontalRel(HorizontalRelSegment segment)
    {
    }

    protected virtual void VisitSmoothQuadRel(SmoothQuadRelSegment segment)
    {
    }

    protected virtual void VisitSmoothQuadAbs(SmoothQuadAbsSegment segment)
    {
    }

    protected virtual void VisitQuadRel(QuadraticRelativeCurvetoSegment segment)
    {
    }

    protected virtual void VisitQuadAbs(QuadAbsSegment segment)
    {
    }

    protected virtual void VisitSmoothCubicRel(SmoothCubicRelSegment segment)
    {
    }

    protected virtual void VisitSmoothCubicAbs(SmoothCubicAbsSegment segment)
    {
    }

    protected virtual void VisitCubicRel(CubicRelSegment segment)
    {
    }

    protected virtual void VisitCubicAbs(CubicAbsSegment segment)
    {
    }

    /// <summary>
    /// Reached for code 1.
    /// </summary>
    protected virtual void VisitClosePath(ClosePathSegment segment)
    {
    }

    protected virtual void VisitArcRel(ArcRelSegment segment)
    {
    }

    protected virtual void VisitArcAbs(ArcAbsSegment segment)
    {
    }
}
