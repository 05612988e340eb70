using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class CurveCommand : SerializedState2, ISerializable
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580569130);
    }

    /// <summary>
    /// Four numeric operands are expected. This method is not called within the code shown.
    /// </summary>
    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3) };
    }

    /// <summary>
    /// Draws a curve relative to the current point. The first control point shares the current
    /// point's y, for example from (0,0) with dx1=1, dx2=2, dy2=3, dy3=4: (1,0), (3,3), (3,7).
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        PointF? current = context.GetCurrentScope().GetCurrentPoint();
        if (!current.HasValue)
        {
            // When there is no current point, an error is sent and nothing is drawn, but the
            // marker is still popped.
            ProtocolMessage.SendError(context, new BlankStringRule());
        }
        else
        {
            float y = current.Value.Y;
            float x = current.Value.X;
            // Operands are peeked in reverse order, so the last one pushed is dy3.
            float dy3 = context.PeekDnh().ToSingle();
            float dy2 = context.PeekDnh().ToSingle();
            float dx2 = context.PeekDnh().ToSingle();
            float dx1 = context.PeekDnh().ToSingle();
            context.GetCurrentScope().GetPath().CurveTo(
                x + dx1, y,
                x + dx1 + dx2, y + dy2,
                x + dx1 + dx2, y + dy2 + dy3);
        }
        context.TryPopMarker();
        return true;
    }
}
