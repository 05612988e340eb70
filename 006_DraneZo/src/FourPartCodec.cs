/*
 * Defines a serializable operator that takes four numeric operands. Process first sets one
 * variable in the current scope to null, then calls SetCmyk, and always returns true.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class FourPartCodec : OperatorSet
{
    private bool initialized = false;

    public FourPartCodec()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Leaves allowedTypes as inherited, because only the parameterless constructor calls
    /// InitializeTypes.
    /// </summary>
    public FourPartCodec(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231544);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[] { typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3), typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext context)
    {
        context.GetCurrentScope().SetVariable(StringDecoder2.GetString(1580633103), null);
        SetCmyk(context);
        return true;
    }
}
