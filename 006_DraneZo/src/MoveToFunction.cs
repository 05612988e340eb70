/*
 * Function object that takes the current point from the state of the stack. With no point it
 * reports an error through DocumentItem.ReportError; otherwise it passes bjxd the X of the point
 * plus the numeric value of the argument, with Y unchanged. Both paths then release the stack
 * marker and return true.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class MoveToFunction : EmptyPayload, ISerializable
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844876239);
    }

    private void InitializeArgumentTypes()
    {
        coxn = new Type[] {
            typeof(ActionTypeBase),
        };
    }

    public override bool Invoke(EvalStack stack)
    {
        Nullable<System.Drawing.PointF> point = stack.__n9ceaa4ac80af10b144b7e2f3().__n22d0a57dfc1c81944ef089fd();

        if (!point.HasValue)
        {
            DocumentItem.ReportError(stack, new PlaceholderOperator());
        }
        else
        {
            ActionTypeBase offset = stack.PeekAsStringValue();
            stack.__n9ceaa4ac80af10b144b7e2f3().__n35f86d5dd72b665fdfbbca49().bjxd(point.Value.X + offset.__n45e1e132ab7d4f0057d922af(), point.Value.Y);
        }

        stack.ReleaseMarker();
        return true;
    }
}
