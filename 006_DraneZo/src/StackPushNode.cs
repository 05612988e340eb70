/*
 * Operator that copies the session-state items into an ArrayNode taken from the evaluation stack
 * and pushes a slice of the filled part; if the array is too small it reports an error instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
internal sealed class StackPushNode : RuleSetProvider
{
    private bool initialized;

    public StackPushNode() : base()
    {
        if (!initialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string GetName() => StringTable5.Lookup(-845029847);

    private void InitializeOperandTypes() => operandTypes = new Type[] { typeof(ArrayNode) };

    public override bool ThrowNotSupported(EvalStack a)
    {
        ArrayNode b = a.PeekAsDelegateValue();
        // Example: 3 session-state items and an array of size 5 copy fine and push the slice of
        // the first 3 elements; 6 items report an error.
        if (a.GetSessionState().Count() > b.Size())
        {
            DocumentItem.ReportError(a, new DisplayNameProvider());
        }
        else
        {
            a.GetSessionState().CopyTo(b);
            a.Push(b.Slice2(0, a.GetSessionState().Count()));
        }

        return true;
    }
}
