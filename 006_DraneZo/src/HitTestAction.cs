/*
 * Operator that tests visibility against the current clip path and pushes a boolean result.
 * Without a saved path it accepts either two numeric operands, testing that point directly, or a
 * ValueList3 operation. In the second case it pushes a new HitTestAction that holds a snapshot of
 * the clip path, followed by a disabled deep copy of the operation. When that stored action later
 * executes, it checks the saved path's extended bounds against the clip path at that moment, pops
 * the session state pushed earlier and pushes the result.
 */
using System;
using System.Drawing;

[Serializable]
internal sealed class HitTestAction : ThrowingNode
{
    private bool hit;
    private PathBuilder savedPath;

    public override string GetKindName()
    {
        return StringTable5.Lookup(-845025901);
    }

    public override bool Execute(EvalStack stack)
    {
        bool result = false;
        if (savedPath == null)
        {
            if (stack.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase)))
            {
                // The first value read is the top operand, y, and the second is x.
                float y = stack.PeekAsStringValue().GetFloat();
                float x = stack.PeekAsStringValue().GetFloat();
                PointF point = new PointF(x, y);
                // A point counts as a hit when it lies inside the clip path or on its outline
                // drawn with the current pen.
                result = stack.GetGraphicsState().GetClipPath().GetPath().IsVisible(point) ||
                         stack.GetGraphicsState().GetClipPath().GetPath()
                             .IsOutlineVisible(point, stack.GetGraphicsState().GetPen());
                stack.GetOperandStack().Pop();
                ((ObjectList) stack.GetOperandStack()).Push(new BoolValue(result));
                return false;
            }

            if (stack.MatchesTypes(typeof(ValueList3)))
            {
                HitTestAction action = new HitTestAction();
                // Cloning keeps later changes to the graphics state from altering the stored path.
                action.savedPath = (PathBuilder) stack.GetGraphicsState().GetClipPath().Clone();
                ValueList3 operation = stack.PeekAsOperation();
                // Duplicating the top session state here is balanced by the Pop when the stored
                // action runs.
                stack.GetSessionState().Push(stack.GetSessionState().Peek());
                ValueList3 copy = (ValueList3) operation.DeepClone();
                copy.Disable();
                stack.GetOperandStack().Pop();
                ((ObjectList) stack.GetOperandStack()).Push(action);
                ((ObjectList) stack.GetOperandStack()).Push(copy);
                return false;
            }

            DocumentItem.ReportError(stack, new UnsupportedError());
        }

        // The Region is disposed after the test, and every branch returns false after pushing its
        // result.
        using (Region region = new Region(stack.GetGraphicsState().GetClipPath().GetPath()))
        {
            result = region.IsVisible(savedPath.GetExtendedBounds());
        }
        stack.GetSessionState().Pop();
        ((ObjectList) stack.GetOperandStack()).Push(new BoolValue(result));
        return false;
    }
}
