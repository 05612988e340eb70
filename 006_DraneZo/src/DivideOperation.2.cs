/*
 * Performs numeric division on an evaluation stack. The constructor records two ActionTypeBase
 * parameter types, and ThrowUnsupported reads two operands, pushes their quotient, and treats a
 * zero divisor as a special case.
 */
using System;

[Serializable]
internal sealed class DivideOperation : ComponentHost
{
    private bool parameterTypesInitialized;

    public DivideOperation()
    {
        // parameterTypesInitialized starts false on every new instance, so every construction
        // fills coxn.
        if (!this.parameterTypesInitialized)
        {
            this.InitializeParameterTypes();
            this.parameterTypesInitialized = true;
        }
    }

    public override string GetOperationName()
    {
        return StringTable5.Lookup(-844726782);
    }

    private void InitializeParameterTypes()
    {
        this.coxn = new Type[]
        {
            typeof(ActionTypeBase),
            typeof(ActionTypeBase)
        };
    }

    public override bool ThrowUnsupported(EvalStack sender)
    {
        // The first call's result is the divisor and the second's is the dividend. For example, a
        // dividend of 7 and a divisor of 2 push 3.5.
        ActionTypeBase divisor = sender.PeekAsStringValue();
        ActionTypeBase dividend = sender.PeekAsStringValue();
        if (divisor.__n0dc4cb5e5173402f811c0611() == 0.0)
        {
            // Zero divided by zero pushes 0.0 instead of NaN. A non-zero value divided by zero
            // reports a FormatError and pushes nothing.
            if (dividend.__n0dc4cb5e5173402f811c0611() == 0.0)
            {
                sender.Push(0.0);
            }
            else
            {
                DocumentItem.ReportError(sender, new FormatError());
            }
        }
        else
        {
            double e = dividend.__n0dc4cb5e5173402f811c0611() / divisor.__n0dc4cb5e5173402f811c0611();
            sender.Push(e);
        }
        // True is returned on every path, including after an error is reported.
        return true;
    }
}
