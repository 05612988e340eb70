/*
 * Operator that moves the path to the current point shifted vertically by the number on top of the
 * stack.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TextPositionOperator : EmptyPayload, ISerializable
{
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-844876205);
    }

    private void InitializeArgumentTypes()
    {
        ArgumentTypes = new Type[] { typeof(ActionTypeBase) };
    }

    public override bool Execute(EvalStack stack)
    {
        PointF? currentPoint = stack.GetGraphicsState().GetCurrentPoint();
        if (!currentPoint.HasValue)
        {
            // Without a current point, the error is reported and no move happens, but the marker
            // is still released below.
            DocumentItem.ReportError(stack, new PlaceholderOperator());
        }
        else
        {
            ActionTypeBase value = stack.PeekAsStringValue();
            stack.GetGraphicsState().GetPath().MoveTo(currentPoint.Value.X, currentPoint.Value.Y + value.GetNumber());
        }

        stack.ReleaseMarker();
        return true;
    }
}
