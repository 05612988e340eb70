/*
 * A handler limited to NumericValue3. When processed, it stores the value at the top of the
 * context in Ordinal as an Int32 and reports success.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypeListDescriptor : FontSubsetter4
{
    private bool initialized = false;

    public TypeListDescriptor()
    {
        // This runs on each parameterless construction, since initialized always starts false.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// This constructor does not set allowedTypes.
    /// </summary>
    public TypeListDescriptor(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231230);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[] { typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext context)
    {
        Ordinal = context.PeekDnh().ToInt32();
        return true;
    }
}
