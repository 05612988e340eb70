/*
 * A mutable holder for four corner points and a rotation, read and written through getter/setter
 * pairs that have no checks.
 */
using System.Drawing;

internal sealed class Quadrilateral {
    private PointF cornerA;
    private PointF cornerB;
    private PointF cornerC;
    private PointF cornerD;
    /// <summary>
    /// Stored as given: no unit or range is enforced, and nothing here applies it to the corners.
    /// </summary>
    private float rotation;
    internal PointF GetCornerA() {
        return cornerA;
    }
    internal void SetCornerA(PointF value) {
        cornerA = value;
    }
    internal PointF GetCornerB() {
        return cornerB;
    }
    internal void SetCornerB(PointF value) {
        cornerB = value;
    }
    internal PointF GetCornerC() {
        return cornerC;
    }
    internal void SetCornerC(PointF value) {
        cornerC = value;
    }
    internal PointF GetCornerD() {
        return cornerD;
    }
    internal void SetCornerD(PointF value) {
        cornerD = value;
    }
    internal float GetRotation() {
        return rotation;
    }
    internal void SetRotation(float value) {
        rotation = value;
    }
}
