/*
 * Operator that accepts two ProtocolMessage operands and, when processed, swaps the top two
 * entries of the execution context and reports success.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.XPath;

[System.Serializable]
internal sealed class ChainFilter : LazyTypeBase
{
    private bool initialized = false;
    public ChainFilter()
    {
        // A new instance always starts with initialized false, so the parameterless constructor
        // always fills allowedTypes; the serialization constructor does not call InitAllowedTypes.
        bool needsInit = !initialized;
        if (needsInit)
        {
            InitAllowedTypes();
            initialized = true;
        }
    }
    public ChainFilter(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580571956);
    }
    private void InitAllowedTypes()
    {
        allowedTypes = new System.Type[]{typeof(ProtocolMessage), typeof(ProtocolMessage)};
    }
    public override bool Process(ExecutionContext context)
    {
        context.SwapTopTwo();
        return true;
    }
}
