/*
 * Implements the absolute-value operator on the execution context's operand stack. Process checks
 * whether the top operand is an IntegerValue6 and keeps an int result for it; any other operand is
 * read as a number and handled as a double. Either way the result is pushed and Process returns
 * true.
 */
using System;
using System.Runtime.Serialization;
using System.Text;

[Serializable]
internal sealed class AbsoluteValueRule : BuiltinObjectList
{
    private bool initialized = false;

    public AbsoluteValueRule()
    {
        if (!initialized)
        {
            this.Prepare();
            initialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor does not run Prepare, so allowedTypes is not assigned here.
    /// </summary>
    public AbsoluteValueRule(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580572017);
    }

    private void Prepare()
    {
        allowedTypes = new Type[] { typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext context)
    {
        if (context.PeekIs(typeof(IntegerValue6)))
        {
            IntegerValue6 value = context.PeekSsp();
            // Math.Abs(int) throws OverflowException for int.MinValue, because its magnitude does
            // not fit in an int.
            int result = Math.Abs(value.GetIntValue());
            context.Push(result);
        }
        else
        {
            NumericValue5 value = context.PeekNumber();
            // The double path returns positive infinity for either infinity and NaN for NaN,
            // without throwing.
            double x = Math.Abs(value.GetDouble());
            context.Push(x);
        }
        return true;
    }
}
