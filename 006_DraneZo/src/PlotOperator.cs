/*
 * Operator that accepts two operand patterns. Two numbers are passed as x and y to a method of the
 * current scope. Two numbers together with a PayloadNode2 cause the node's first six elements to
 * be overwritten with a translation by x and y, and the node is then appended back. Any other
 * pattern, or a node with fewer than six elements, reports an error.
 */
using System;

[System.Serializable]
internal sealed class PlotOperator : ComponentRegistry
{
    private bool initialized = false;

    public PlotOperator()
    {
        bool notInitialized = !initialized;
        if (notInitialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public PlotOperator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580455770);
    }

    private void InitializeOperandTypes()
    {
        allowedTypes = new System.Type[] {typeof(ProtocolMessage)};
    }

    public override bool Process(ExecutionContext context)
    {
        PayloadNode2 matrix;
        bool hasTwoNumbers = context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3));
        if (hasTwoNumbers)
        {
            // The value taken first is y and the next one is x, so they reach the scope method in
            // the reverse of the order taken.
            double y = context.PeekDnh().ToDouble();
            double x = context.PeekDnh().ToDouble();
            context.GetCurrentScope().__n0f5ac6b175a32638f83f0bd5(x, y);
        }
        else
        {
            bool hasNumbersAndMatrix = context.__neda80eac4ea34327848de079(typeof(NumericValue3), typeof(NumericValue3), typeof(PayloadNode2));
            if (hasNumbersAndMatrix)
            {
                // The node is taken before the numbers; when it has fewer than six elements the
                // error is reported and the two numbers are left untaken.
                matrix = context.PeekOpn();
                bool largeEnough = matrix.Count() >= 6;
                if (largeEnough)
                {
                    NumericValue3 y = context.PeekDnh();
                    NumericValue3 x = context.PeekDnh();
                    // The six elements [1 0 0 1 x y] form the standard affine matrix for a pure
                    // translation: identity scale and rotation, offset (x, y). For x = 10 and y =
                    // 20 the node becomes [1 0 0 1 10 20].
                    matrix.SetInt(0, 1);
                    matrix.SetInt(1, 0);
                    matrix.SetInt(2, 0);
                    matrix.SetInt(3, 1);
                    matrix.SetElement(4, (ProtocolMessage)x);
                    matrix.SetElement(5, (ProtocolMessage)y);
                    // The same node object is appended, with its elements changed in place.
                    context.Append((ProtocolMessage)matrix);
                }
                else
                {
                    ProtocolMessage.SendError(context, new LabelProvider12());
                }
            }
            else
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
            }
        }
        return true;
    }
}
