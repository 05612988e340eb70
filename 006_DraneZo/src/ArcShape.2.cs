/*
 * Appends a circular arc to the current graphics path using five stack operands. Execute reads
 * them end angle first, then start angle, radius, center y and center x. It normalises the end
 * angle, draws the arc inside the square that bounds the circle, and joins the arc onto the path
 * held in the stack's graphics state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class ArcShape : ActionRegistry
{
    private bool initialized;

    public ArcShape()
    {
        if (!initialized)
        {
            InitializeParameterTypes();
            initialized = true;
        }
    }

    public override string GetShapeName()
    {
        return StringTable5.Lookup(-845034741);
    }

    private void InitializeParameterTypes()
    {
        // There is one entry per operand that Execute reads, and all five use the same parameter
        // type.
        ParameterTypes = new[]
        {
            typeof(ActionTypeBase),
            typeof(ActionTypeBase),
            typeof(ActionTypeBase),
            typeof(ActionTypeBase),
            typeof(ActionTypeBase),
        };
    }

    public override bool Execute(EvalStack stack)
    {
        float endAngle = stack.PeekAsStringValue().ToSingle();
        float radius;
        GraphicsPath path;
        float startAngle = stack.PeekAsStringValue().ToSingle();
        radius = stack.PeekAsStringValue().ToSingle();
        float centerY = stack.PeekAsStringValue().ToSingle();
        float centerX = stack.PeekAsStringValue().ToSingle();
        // Lowers the end angle until it is at or below the start angle, so the sweep is never
        // negative; with start 0 and end 90, the end becomes -270.
        while (endAngle > startAngle)
        {
            endAngle -= 360f;
        }

        float diameter = 2f * radius;
        RectangleF rect = new RectangleF(centerX - radius, centerY - radius, diameter, diameter);
        path = new GraphicsPath();
        // The arc starts at the lowered end angle and sweeps back up to the start angle, here from
        // -270 through 270 degrees to 0; Reverse then makes the path begin at the start angle.
        path.AddArc(rect, endAngle, 0f - (endAngle - startAngle));
        path.Reverse();
        // Passing true connects the arc to the last figure of the current path instead of opening
        // a new figure.
        stack.GetGraphicsState().GetCurrentPath().AppendPath(path, true);
        path.Dispose();
        return true;
    }
}
