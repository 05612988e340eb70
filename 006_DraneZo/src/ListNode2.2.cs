/*
 * A stack rotation operator with two integer operands. It takes a shift and then a count from the
 * stack and rotates the top count entries by shift. A count of zero does nothing, bad arguments
 * are reported on the stack rather than thrown, and Matches always returns true.
 */
using System;

[Serializable]
internal sealed class ListNode2 : NodeRegistry {
    private bool initialized;
    public ListNode2() {
        if (!initialized) {
            InitializeOperandTypes();
            initialized = true;
        }
    }
    public override string DisplayName() {
        return StringTable5.Lookup(-844875864);
    }
    private void InitializeOperandTypes() {
        coxn = new Type[2] {
            typeof(IntegerValue),
            typeof(IntegerValue)
        };
    }
    public override bool Matches(EvalStack stack) {
        IntegerValue shift = stack.PeekAsIntValue();
        IntegerValue count = stack.PeekAsIntValue();
        if (count.GetInt() == 0) {
            return true;
        }
        // Example: a count of 3 accepts shifts from -3 to 3, while a shift of 4 or a count of -1
        // reports an error.
        if (count.GetInt() < 0 || Math.Abs(shift.GetInt()) > count.GetInt()) {
            DocumentItem.ReportError(stack, new DisplayNameProvider());
        } else if (count.GetInt() > stack.__n4b9d7ac4fde589550bc03fb9()) {
            DocumentItem.ReportError(stack, new RetryStep());
        } else {
            stack.RotateTop(count.GetInt(), shift.GetInt());
        }
        return true;
    }
}
