/*
 * Mutable pairing of a float-coordinate point with a text label.
 */
using System.Drawing;
internal sealed class LabeledPoint {
    public PointF Position;
    public string Label;
}
