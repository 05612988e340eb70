using System;

/// <summary>
/// Computes a sine for the expression engine: Process treats the value returned by PeekDnh as
/// degrees, appends its sine to the context and reports success. NumericValue3 is declared as the
/// accepted argument type.
/// </summary>
[System.Serializable]
internal sealed class SinFunction : BuiltinObjectList
{
    private bool initialized = false;

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580652546);
    }

    private void InitializeArgumentTypes()
    {
        allowedTypes = new System.Type[]
        {
            typeof(NumericValue3)
        };
    }

    public override bool Process(ExecutionContext context)
    {
        // 0.017453292519943295 is pi/180, so 30 becomes about 0.5236 radians and 0.5 is appended.
        var num = System.Math.Sin(context.PeekDnh().ToDouble() * 0.017453292519943295);
        context.Append(num);
        return true;
    }

    public SinFunction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
    {
    }

    public SinFunction()
    {
        // initialized is always false here because its field initializer runs first, so every
        // parameterless construction sets allowedTypes; the serialization constructor sets
        // nothing.
        var flag = !initialized;
        if (flag)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }
}
