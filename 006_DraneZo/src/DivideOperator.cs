/*
 * Stack operator that divides one numeric operand by another and appends the quotient as a double.
 * The two NumericValue3 entries in allowedTypes describe those operands.
 */
using System;

[System.Serializable]
internal sealed class DivideOperator : BuiltinObjectList
{
    private bool initialized = false;

    public DivideOperator()
    {
        bool notInitialized = !initialized;
        if (notInitialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public DivideOperator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580719891);
    }

    private void InitializeOperandTypes()
    {
        allowedTypes = new System.Type[] {typeof(NumericValue3), typeof(NumericValue3)};
    }

    public override bool Process(ExecutionContext context)
    {
        // The value taken first is the divisor and the next one is the dividend.
        NumericValue3 divisor = context.PeekDnh();
        NumericValue3 dividend = context.PeekDnh();
        bool divisorIsZero = divisor.ToDouble() == 0d;
        // 0 divided by 0 yields 0; any other number divided by 0 reports an error instead of
        // appending infinity.
        if (divisorIsZero)
        {
            bool dividendIsZero = dividend.ToDouble() == 0d;
            if (dividendIsZero)
            {
                context.Append(0d);
            }
            else
            {
                ProtocolMessage.SendError(context, new NamedTypeInfo2());
            }
        }
        else
        {
            double quotient = dividend.ToDouble() / divisor.ToDouble();
            context.Append(quotient);
        }
        // Returns true even after an error has been reported.
        return true;
    }
}
