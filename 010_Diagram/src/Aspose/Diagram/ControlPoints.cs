/*
 * Mutable value type holding three PointF values, each read through one overload of a method and
 * written through the other overload of the same name. Because it is a struct, setting a point on
 * a copy, such as one returned from a method, leaves the original unchanged. A default instance
 * has all three points at (0,0), and the fields are hidden from debugger variable views.
 */
using Aspose.Diagram;
using System.Drawing;
using System.Diagnostics;

namespace Aspose.Diagram {
internal struct ControlPoints {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    PointF first;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    PointF second;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    PointF third;

    public PointF FirstPoint() {
        return this.first;
    }

    public void FirstPoint(PointF point) {
        this.first = point;
    }

    public PointF SecondPoint() {
        return this.second;
    }

    public void SecondPoint(PointF point) {
        this.second = point;
    }

    public PointF ThirdPoint() {
        return this.third;
    }

    public void ThirdPoint(PointF point) {
        this.third = point;
    }
}
}
