/*
 * A handler whose Process reads an IntegerValue6 from the context through PeekSsp and releases the
 * CacheRegistry entry with that number.
 */
using System;
using System.Runtime.Serialization;

#nullable disable

[Serializable]
internal sealed class ReleaseHandler : BuiltinObjectList
{
    private bool isInitialized = false;

    public ReleaseHandler()
        : base()
    {
        // isInitialized is always false here, because its initializer runs before the constructor
        // body, so the allowed types are set on every construction.
        if (!isInitialized)
        {
            InitializeAllowedTypes();
            isInitialized = true;
        }
    }

    /// <summary>
    /// The serialization constructor skips InitializeAllowedTypes, leaving allowedTypes as the base
    /// constructor set it.
    /// </summary>
    public ReleaseHandler(SerializationInfo info, StreamingContext context)
        : base()
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581228749);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[1] { typeof(NumericValue3) };
    }

    public override bool Process(ExecutionContext context)
    {
        IntegerValue6 value = context.PeekSsp();
        CacheRegistry.Release(value.GetIntValue());
        return true;
    }
}
