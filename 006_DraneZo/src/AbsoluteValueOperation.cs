/*
 * Computes an absolute value within an evaluation context, using the int overload of Math.Abs when
 * a type check on the context against IntegerType succeeds and the double overload otherwise, then
 * handing the result back to the context.
 */
using System;

[Serializable]
internal sealed class AbsoluteValueOperation : OperationBase
{
    private bool initialized;

    public AbsoluteValueOperation()
    {
        if (!initialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string GetDisplayText()
    {
        return StringTable.amnu(-293083272);
    }

    private void InitializeOperandTypes()
    {
        // Declares a single expected operand, of type OperandType.
        arjt = new Type[]{typeof(OperandType)};
    }

    public override bool Execute(EvaluationContext a)
    {
        if (a.__n4441f685573ed908300c6ef7(typeof(IntegerType)))
        {
            // Math.Abs throws OverflowException for int.MinValue, because its positive counterpart
            // does not fit in an int.
            int x = Math.Abs(a.__nd145f615f532421dba6f2acd().__n5fdad451373aa703f211ac75());
            a.__n8500429b59ad20d47c3cb442(x);
        }
        else
        {
            double y = Math.Abs(a.__na582d6e01071417083855617().__n5fdad451373aa703f211ac75());
            a.__n8500429b59ad20d47c3cb442(y);
        }

        // Both branches report success.
        return true;
    }
}
