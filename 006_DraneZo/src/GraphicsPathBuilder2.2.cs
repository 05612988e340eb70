/// <summary>
/// Turns a visitor's stream of groups, figures, polylines and cubic segments into a System.Drawing
/// GraphicsPath. Calls must come as BeginGroup, then OpenFigure, the drawing calls and EndFigure,
/// then EndGroup. The point fields carry a figure's first point and the pen's last point across
/// drawing calls, so separate pieces are joined. Without combineGroups each group replaces the
/// working path; with it, each group is transformed and appended to one result path, with enclosing
/// groups kept on a stack.
/// </summary>
internal sealed class GraphicsPathBuilder2 : ElementVisitor {
    private bool figureStarted;
    private System.Drawing.Drawing2D.GraphicsPath currentPath;
    /// <summary>
    /// Start of the open figure, which a closing figure draws back to. lastPoint is where the
    /// previous drawing call ended. All three point fields are cleared at the end of each figure.
    /// </summary>
    private System.Nullable<System.Drawing.PointF> figureStart;
    private System.Nullable<System.Drawing.PointF> currentPoint;
    private System.Nullable<System.Drawing.PointF> lastPoint;
    private bool combineGroups;
    private System.Drawing.Drawing2D.GraphicsPath resultPath;
    private System.Collections.Generic.Stack<System.Drawing.Drawing2D.GraphicsPath> pathStack = new System.Collections.Generic.Stack<System.Drawing.Drawing2D.GraphicsPath>();
    public GraphicsPathBuilder2() {
    }
    public GraphicsPathBuilder2(bool combineGroups) {
        this.combineGroups = combineGroups;
    }
    /// <summary>
    /// bulj() is passed to GraphicsPath's one-argument constructor, which takes the fill mode. In
    /// combine mode the first group also creates resultPath, and a nested group saves the enclosing
    /// path on pathStack. Otherwise the previous working path is disposed, because only the newest
    /// is kept.
    /// </summary>
    public override void BeginGroup(PathElement group) {
        if (combineGroups) {
            if (currentPath == null) {
                resultPath = new System.Drawing.Drawing2D.GraphicsPath(group.bulj());
            } else {
                pathStack.Push(currentPath);
            }
        } else if (currentPath != null) {
            currentPath.Dispose();
        }
        currentPath = new System.Drawing.Drawing2D.GraphicsPath(group.bulj());
    }
    /// <summary>
    /// Only combine mode acts here. The group's transform is applied to its own path before that
    /// path is copied, unconnected, into resultPath; empty paths are skipped. Nested points go
    /// straight to resultPath, so a parent's transform never reaches them. The outermost path is
    /// neither popped nor disposed.
    /// </summary>
    public override void EndGroup(PathElement group) {
        if (combineGroups) {
            if (group.__n62113db0f464700548065f01() != null) {
                System.Drawing.Drawing2D.Matrix matrix = ToMatrix(group.__n62113db0f464700548065f01());
                currentPath.Transform(matrix);
                matrix.Dispose();
            }
            if (currentPath.PointCount > 0) {
                resultPath.AddPath(currentPath, false);
            }
            if (pathStack.Count != 0) {
                currentPath.Dispose();
                currentPath = pathStack.Pop();
            }
        }
    }
    public override void OpenFigure(PathBuilder7 figure) {
        currentPath.StartFigure();
    }
    public override void EndFigure(PathBuilder7 figure) {
        figureStarted = false;
        // When ggpz() is true, a line back to figureStart is added unless the pen is already
        // there, and then the figure is closed.
        if (figure.ggpz()) {
            if (currentPoint.HasValue && currentPoint.Value != figureStart.Value) {
                currentPath.AddLine(currentPoint.Value, figureStart.Value);
            }
            currentPath.CloseFigure();
        }
        figureStart = default(System.Nullable<System.Drawing.PointF>);
        lastPoint = default(System.Nullable<System.Drawing.PointF>);
        currentPoint = default(System.Nullable<System.Drawing.PointF>);
    }
    public override void AddPolyline(BitmapElement polyline) {
        if (polyline.crsv() != null && polyline.crsv().Count > 0) {
            currentPoint = new System.Nullable<System.Drawing.PointF>(polyline.crsv()[0]);
            // The first point of a figure only records figureStart. A later piece that starts away
            // from where the last one ended is joined to it by a straight line.
            if (!figureStarted) {
                figureStart = currentPoint;
                figureStarted = true;
            } else if (lastPoint.HasValue && lastPoint.Value != currentPoint.Value) {
                currentPath.AddLine(lastPoint.Value, currentPoint.Value);
            }
            lastPoint = currentPoint;
            for (int i = 1; i < polyline.crsv().Count; i++) {
                currentPoint = new System.Nullable<System.Drawing.PointF>(polyline.crsv()[i]);
                // Lifted Nullable comparison; repeated consecutive points are skipped, so no
                // zero-length lines are added.
                if (currentPoint != lastPoint) {
                    currentPath.AddLine(lastPoint.Value, currentPoint.Value);
                }
                lastPoint = currentPoint;
            }
        }
    }
    public override void AddPathSegment(QuadShape shape) {
        currentPoint = new System.Nullable<System.Drawing.PointF>(shape.GetShape().GetStart());
        if (!figureStarted) {
            figureStarted = true;
            figureStart = new System.Nullable<System.Drawing.PointF>(shape.GetShape().GetStart());
        } else if (lastPoint.HasValue && lastPoint.Value != currentPoint.Value) {
            currentPath.AddLine(lastPoint.Value, currentPoint.Value);
        }
        lastPoint = currentPoint;
        // Coordinates are rounded to two decimals, using Math.Round's default half-to-even rule.
        // If all four points coincide, for example (1.001, 2) and (1.004, 2) both becoming (1.00,
        // 2.00), the segment is added as a line rather than a Bézier.
        if (System.Math.Round((double)shape.GetShape().GetStart().X, 2) == System.Math.Round((double)shape.GetShape().GetControl1().X, 2)
            && System.Math.Round((double)shape.GetShape().GetStart().Y, 2) == System.Math.Round((double)shape.GetShape().GetControl1().Y, 2)
            && System.Math.Round((double)shape.GetShape().GetControl1().X, 2) == System.Math.Round((double)shape.GetShape().GetControl2().X, 2)
            && System.Math.Round((double)shape.GetShape().GetControl1().Y, 2) == System.Math.Round((double)shape.GetShape().GetControl2().Y, 2)
            && System.Math.Round((double)shape.GetShape().GetControl2().X, 2) == System.Math.Round((double)shape.GetShape().GetEnd().X, 2)
            && System.Math.Round((double)shape.GetShape().GetControl2().Y, 2) == System.Math.Round((double)shape.GetShape().GetEnd().Y, 2)) {
            currentPath.AddLine(lastPoint.Value, shape.GetShape().GetEnd());
            lastPoint = currentPoint = new System.Nullable<System.Drawing.PointF>(shape.GetShape().GetEnd());
            return;
        }
        currentPath.AddBezier(lastPoint.Value, shape.GetShape().GetControl1(), shape.GetShape().GetControl2(), shape.GetShape().GetEnd());
        lastPoint = currentPoint = new System.Nullable<System.Drawing.PointF>(shape.GetShape().GetEnd());
    }
    /// <summary>
    /// In non-combine mode this returns the working path itself, which a later BeginGroup would
    /// dispose.
    /// </summary>
    public System.Drawing.Drawing2D.GraphicsPath GetResultPath() {
        if (combineGroups) {
            return resultPath;
        }
        return currentPath;
    }
    /// <summary>
    /// The six values go to the Matrix constructor as m11, m12, m21, m22, dx, dy.
    /// </summary>
    private static System.Drawing.Drawing2D.Matrix ToMatrix(TransformMatrix2 transform) {
        return new System.Drawing.Drawing2D.Matrix(transform.ceyr(), transform.ceys(), transform.ceyt(), transform.ceyu(), transform.ceyv(), transform.ceyw());
    }
}
