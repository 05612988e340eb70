/*
 * Turns a list of labelled points into drawing paths. Runs of points become filled paths, and a
 * second list that gathers every visited point becomes one stroked path at the end. Each point is
 * handled according to the kind of the point before it. Every path gets paint from GetState and is
 * passed to GetState().__n58e73a33f98dd035696287e7.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PathShapeRenderer : GuardedOperation
{
    protected override void Execute()
    {
        ItemList items = GetContext() as ItemList;

        // points holds the current fill run and is reset after each flush. openBezierPoints grows
        // for the whole walk and becomes the stroked path.
        List<PointF> points = new();
        List<PointF> openBezierPoints = new();

        // find a starting point
        LabelPosition segment = items.GetItems()[0];
        // At least one item is needed, since index 0 is read without a check. The first position
        // seeds both lists and endFigure.
        LabelPosition.PointKind lastSegment = segment.GetKind();
        points.Add(segment.GetPosition());
        openBezierPoints.Add(segment.GetPosition());

        PointF endFigure = segment.GetPosition();

        // now find all the other commands
        for (int i = 1; i < items.GetItems().Length; i++)
        {
            bool isOpen = false;
            segment = items.GetItems()[i];

            // The switch uses the previous item's kind. LineTo adds the current point to both
            // lists. MoveTo, QuadraticTo and BezierTo mark the run open. QuadraticTo and BezierTo
            // also push endFigure before the current point, then move endFigure to it.
            switch (lastSegment)
            {
                case LabelPosition.PointKind.LineTo:
                    points.Add(segment.GetPosition());
                    openBezierPoints.Add(segment.GetPosition());
                    break;
                case LabelPosition.PointKind.MoveTo:
                    openBezierPoints.Add(segment.GetPosition());
                    isOpen = true;
                    break;
                case LabelPosition.PointKind.QuadraticTo:
                    points.Add(endFigure);
                    openBezierPoints.Add(endFigure);
                    openBezierPoints.Add(segment.GetPosition());
                    endFigure = segment.GetPosition();
                    isOpen = true;
                    break;
                case LabelPosition.PointKind.BezierTo:
                    openBezierPoints.Add(endFigure);
                    openBezierPoints.Add(segment.GetPosition());
                    endFigure = segment.GetPosition();
                    isOpen = true;
                    break;
            }

            lastSegment = segment.GetKind();

            // Example: B and C follow LineTo items A and B, and C is a MoveTo. When D comes in,
            // points is [A,B,C], so it is flushed with the flag false and restarts as [D]. A
            // one-point run is never flushed here.
            if (isOpen && points.Count > 1)
            {
                PointF[] cPoints = new PointF[points.Count];
                points.CopyTo(cPoints);
                GraphicsPath2 cp = GraphicsPath2.FromPoints(cPoints, false);
                cp.SetFillPaint(GetState().bcre());
                GetState().__n58e73a33f98dd035696287e7(cp);

                points.Clear();
                points.Add(segment.GetPosition());
            }
        }

        // The points left after the loop are flushed only when the last item is MoveTo or
        // QuadraticTo, this time with the flag set to true.
        if (lastSegment == LabelPosition.PointKind.MoveTo || lastSegment == LabelPosition.PointKind.QuadraticTo)
        {
            PointF[] cPoints = new PointF[points.Count];
            points.CopyTo(cPoints);
            GraphicsPath2 cp = GraphicsPath2.FromPoints(cPoints, true);
            cp.SetFillPaint(GetState().bcre());
            GetState().__n58e73a33f98dd035696287e7(cp);
        }

        // endFigure is appended once more before the whole walk is stroked.
        openBezierPoints.Add(endFigure);
        PointF[] openPoints = new PointF[openBezierPoints.Count];
        openBezierPoints.CopyTo(openPoints);
        GraphicsPath2 finalPath = GraphicsPath2.FromPoints(openPoints, false);
        finalPath.SetStrokePaint(GetState().bcrd());
        GetState().__n58e73a33f98dd035696287e7(finalPath);
    }
}
