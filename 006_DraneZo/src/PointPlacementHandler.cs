/*
 * Moves the current path of the execution context to a point offset vertically from the scope's
 * current point, by a number peeked from the context. If there is no current point, it sends an
 * error instead.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class PointPlacementHandler : SerializedState2, ISerializable
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580569594);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[]
        {
            typeof(NumericValue3),
        };
    }

    public override bool Process(ExecutionContext context)
    {
        PointF? position = context.GetCurrentScope().GetCurrentPoint();
        if (!position.HasValue)
        {
            ProtocolMessage.SendError(context, new BlankStringRule());
        }
        else
        {
            // The number is peeked and not popped. Its float value is added to Y only, so from
            // (10, 20) an offset of 5 moves to (10, 25).
            NumericValue3 offset = context.PeekDnh();
            context.GetCurrentScope().GetPath().MoveTo(new PointF(position.Value.X, position.Value.Y + offset.ToSingle()));
        }

        // Runs on both branches, so the marker is popped even when the error was sent.
        context.TryPopMarker();

        return true;
    }
}
