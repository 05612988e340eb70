using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class StartPointRule : SerializedState2, ISerializable
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580569506);
    }

    private void InitAllowedTypes()
    {
        this.allowedTypes = new System.Type[]
        {
            typeof(NumericValue3)
        };
    }

    /// <summary>
    /// Draws a horizontal line by the number on top of the stack from the current point. With no
    /// current point it reports an error and adds no segment. The marker pop runs in both cases.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        PointF? point = context.GetCurrentScope().GetCurrentPoint();
        if (point == null)
        {
            ProtocolMessage.SendError(context, new BlankStringRule());
        }
        else
        {
            NumericValue3 delta = context.PeekDnh();
            context.GetCurrentScope().GetPath().LineTo(new PointF(point.Value.X + delta.ToSingle(), point.Value.Y));
        }
        context.TryPopMarker();
        return true;
    }
}
