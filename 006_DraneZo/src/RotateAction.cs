/*
 * Rotation operator with two forms. A single numeric operand rotates the current scope by that
 * value. A number plus a matrix operand fills the matrix with a rotation and pushes it back. Any
 * other operands, or a matrix shorter than six entries, report an error.
 */
using System;

[Serializable]
internal sealed class RotateAction : ComponentRegistry
{
    private bool container;

    public RotateAction()
    {
        if (!container)
        {
            SetCommands();
            container = true;
        }
    }

    public RotateAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) { }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580455751);
    }

    private void SetCommands()
    {
        this.allowedTypes = new Type[] { typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext operatorObject)
    {
        // The single-number form is tested before the number-and-matrix form.
        if (operatorObject.IsOperands(typeof(NumericValue3)))
        {
            var a = operatorObject.PeekDnh().ToSingle();

            operatorObject.GetCurrentScope().Rotate(a);
        }
        else if (operatorObject.IsOperands(typeof(NumericValue3), typeof(PayloadNode2)))
        {
            var m = operatorObject.PeekOpn();
            if (m.Count() >= 6)
            {
                // The angle is in degrees and is converted to radians. For example, 90 gives cos 0
                // and sin 1, so the matrix becomes [0, 1, -1, 0, 0, 0].
                var a = operatorObject.PeekDnh().ToSingle() * (Math.PI / 180);
                var sin = Math.Sin(a);
                var cos = Math.Cos(a);
                m.SetDouble(0, cos);
                m.SetDouble(1, sin);
                m.SetDouble(2, -sin);
                m.SetDouble(3, cos);
                // The translation entries are zeroed, so the result rotates about the origin.
                m.SetInt(4, 0);
                m.SetInt(5, 0);
                operatorObject.Push((ProtocolMessage)m);
            }
            else
            {
                ProtocolMessage.SendError(operatorObject, new LabelProvider12());
            }
        }
        else
        {
            ProtocolMessage.SendError(operatorObject, new NameOnlyHandler());
        }
        // Returns true on every path, including errors.
        return true;
    }
}
