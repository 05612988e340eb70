/*
 * Draws an arc into the current path of the current scope, using five numeric operands read in
 * turn from the execution context: start angle, end angle, radius, then the centre's y and x. The
 * arc is built in a temporary GraphicsPath and then appended to the scope's path.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ArcShape : ElementSet
{
    private bool initialized;

    /// <summary>
    /// The five allowed argument types are set once, when the object is constructed.
    /// </summary>
    public ArcShape()
    {
        initialized = false;
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public ArcShape(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580233094);
    }

    private void InitializeArgumentTypes()
    {
        allowedTypes = new Type[5]
        {
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3),
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext op)
    {
        float num = op.PeekDnh().ToSingle();
        float num2 = op.PeekDnh().ToSingle();
        float num3 = op.PeekDnh().ToSingle();
        float num4 = op.PeekDnh().ToSingle();
        float num5 = op.PeekDnh().ToSingle();
        // Lowers the start angle by 360 until it is no greater than the end angle, so the sweep
        // passed to AddArc is never negative; for example, start 350 and end 10 gives start -10
        // and a sweep of 20.
        while (num > num2)
        {
            num -= 360f;
        }

        // Bounding square of side 2 × radius with its top-left corner at (x - radius, y - radius),
        // so the arc is centred on (x, y).
        RectangleF rect = new RectangleF(num5 - num3, num4 - num3, 2f * num3, 2f * num3);
        GraphicsPath graphicsPath = new GraphicsPath();
        graphicsPath.AddArc(rect, num, -(num - num2));
        // After Reverse the points run from the end angle back to the start, and AppendPath with
        // connect true joins them to the figure already open in the scope's path.
        graphicsPath.Reverse();
        op.GetCurrentScope().GetCurrentPath().AppendPath(graphicsPath, true);
        graphicsPath.Dispose();
        return true;
    }
}
