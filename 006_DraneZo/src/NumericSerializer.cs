using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class NumericSerializer : BuiltinObjectList
{
    private bool initialized = false;
    /// <summary>
    /// The flag is always false in a new instance, so allowed types are set on every default
    /// construction. The serialization constructor skips this.
    /// </summary>
    public NumericSerializer() : base()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }
    public NumericSerializer(SerializationInfo info, StreamingContext context) : base()
    {}

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581233182);
    }

    void InitializeAllowedTypes()
    {
        this.allowedTypes = new System.Type[] { typeof(NumericValue3) };
    }

    /// <summary>
    /// Truncates toward zero, so 2.7 gives 2 and -2.7 gives -2. Only when an integer result is
    /// expected is it cast to int, which can overflow for values beyond the int range. The operand
    /// is peeked, not popped, so it stays on the stack beneath the result.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        NumericValue3 left = context.PeekDnh();
        double truncated = System.Math.Truncate(left.ToDouble());

        if (context.ExpectsResultType(typeof(IntegerValue6)))
            context.Push((int)truncated);
        else
            context.Push(truncated);

        return true;
    }
}
