/*
 * Operator that moves the current path's pen to a point offset from the current point by two
 * numeric operands. It reports an error instead when no current point exists.
 */
using System;

[Serializable]
internal sealed class OffsetAction : ElementSet
{
    private bool container;

    public OffsetAction()
    {
        // The flag is always false here, so the parameterless constructor always sets the allowed
        // types; the serialization constructor skips this.
        if (!container)
        {

            SetCommands();
            container = true;
        }
    }

    public OffsetAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580569516);
    }

    private void SetCommands()
    {
        this.allowedTypes = new Type[] { typeof(NumericValue3), typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext operatorObject)
    {
        
        var f = operatorObject.GetCurrentScope().GetCurrentPoint();
        
        if (f == null)
        {
            ProtocolMessage.SendError(operatorObject, new BlankStringRule());
            // Returns true even after reporting the error.
            return true;
        }
        
        // The first value taken is added to Y and the second to X. For example, point (10,20) with
        // X 3 and Y 5 moves to (13,25).
        var op7 = operatorObject.PeekDnh();
        var op6 = operatorObject.PeekDnh();

        var path = operatorObject.GetCurrentScope().GetPathBuilder();

        path.MoveTo(f.Value.X + op6.ToSingle(), f.Value.Y + op7.ToSingle());
        return true;
    }
}
