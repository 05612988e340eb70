/*
 * Operator that draws a line from the current point by a relative offset. The first number taken
 * from the stack is used as dy and the second as dx, so (10,20) with dx 5 and dy -3 gives a line
 * to (15,17). Without a current point it reports an error instead; in both cases TryPopMarker is
 * called and true is returned.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class MovePointAction : SerializedState2, ISerializable
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580226239);
    }
    private void Initialize2()
    {
        allowedTypes = new Type[2] { typeof(NumericValue3), typeof(NumericValue3) };
    }
    public override bool Process(ExecutionContext state)
    {
        PointF? point = state.GetCurrentScope().GetCurrentPoint();
        if (point == null)
            ProtocolMessage.SendError(state, new BlankStringRule());
        else
        {
            NumericValue3 dy = state.PeekDnh();
            NumericValue3 dx = state.PeekDnh();
            PathBuilder15 path = state.GetCurrentScope().GetPath();
            path.LineTo(new PointF(point.Value.X + dx.ToSingle(), point.Value.Y + dy.ToSingle()));
        }

        state.TryPopMarker();
        return true;
    }
}
