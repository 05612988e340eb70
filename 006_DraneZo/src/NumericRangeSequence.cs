/// <summary>
/// Runs a counted loop over a numeric range. When body is null, Execute takes start, step, end and
/// a body from the operand stack and pushes a new instance holding them onto the list returned by
/// __nabea2c66d3e909f4f17241a1. Each later Execute on that instance pushes the current value and
/// the body, advances by step and returns false. Once the range has been passed, it returns true.
/// </summary>
[System.Serializable]
internal sealed class NumericRangeSequence : MarkerFormatterBase, IFileOperation {
    private ValueList3 body;

    private int intEnd;
    private int intStep;
    private int intCurrent;

    private double doubleEnd;
    private double doubleStep;
    private double doubleCurrent;

    private bool isDouble;

    private NumericRangeSequence(int start, int step, int end, ValueList3 body) {
        intCurrent = start;
        intStep = step;
        intEnd = end;
        this.body = body;
        isDouble = false;
    }

    public NumericRangeSequence(double start, double step, double end, ValueList3 body) {
        doubleCurrent = start;
        doubleStep = step;
        doubleEnd = end;
        this.body = body;
        isDouble = true;
    }

    public override string GetDisplayName() {
        return StringTable5.Lookup(-844778208);
    }

    public override bool Execute(EvalStack ctx) {
        if (body == null) {
            if (!ctx.MatchesTypes(typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ActionTypeBase), typeof(ValueList3))) {
                DocumentItem.ReportError(ctx, new UnsupportedError());
                return true;
            }
            // Operands come off in reverse of their push order: the body was pushed last and start
            // first.
            ValueList3 loopBody = ctx.PeekAsOperation();
            ActionTypeBase end = ctx.PeekAsStringValue();
            ActionTypeBase step = ctx.PeekAsStringValue();
            ActionTypeBase start = ctx.PeekAsStringValue();
            ctx.__nabea2c66d3e909f4f17241a1().__n6759cbaf1b2fc70a34d41d40();
            // A single double among the three values switches the whole loop to doubles;
            // all-integer bounds keep int arithmetic.
            if (start is DoubleValue || step is DoubleValue || end is DoubleValue) {
                ((ObjectList)ctx.__nabea2c66d3e909f4f17241a1()).Push(
                    new NumericRangeSequence(
                        start.AsDouble(),
                        step.AsDouble(),
                        end.AsDouble(),
                        loopBody));
            } else {
                ((ObjectList)ctx.__nabea2c66d3e909f4f17241a1()).Push(
                    new NumericRangeSequence(
                        start.AsInt32(),
                        step.AsInt32(),
                        end.AsInt32(),
                        loopBody));
            }
            return false;
        }
        if (isDouble) {
            // With a non-negative step the loop runs while current <= end, so start 1, step 2, end
            // 6 yields 1, 3, 5 and stops at 7.
            if (doubleStep >= 0d && doubleCurrent <= doubleEnd) {
                ctx.Push(doubleCurrent);
                ((ObjectList)ctx.__nabea2c66d3e909f4f17241a1()).Push(body);
                doubleCurrent += doubleStep;
                return false;
            }
            // With a negative step the loop counts down while current >= end, so start 5, step -2,
            // end 0 yields 5, 3, 1.
            if (doubleStep < 0d && doubleCurrent >= doubleEnd) {
                ctx.Push(doubleCurrent);
                ((ObjectList)ctx.__nabea2c66d3e909f4f17241a1()).Push(body);
                doubleCurrent += doubleStep;
                return false;
            }
        } else {
            if (intStep >= 0 && intCurrent <= intEnd) {
                ctx.Push(intCurrent);
                ((ObjectList)ctx.__nabea2c66d3e909f4f17241a1()).Push(body);
                intCurrent += intStep;
                return false;
            }
            if (intStep < 0 && intCurrent >= intEnd) {
                ctx.Push(intCurrent);
                ((ObjectList)ctx.__nabea2c66d3e909f4f17241a1()).Push(body);
                intCurrent += intStep;
                return false;
            }
        }

        // Reached once the current value has passed end in the direction of the step.
        return true;
    }
}
