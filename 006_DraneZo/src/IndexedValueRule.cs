/*
 * Operator rule for a PayloadNode2 operand. Process copies the current value stack view into the
 * payload at the top of the stack. It then pushes a slice of the payload covering the first
 * GetCount() entries. For example, with three stacked values the slice holds entries 0 to 2.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class IndexedValueRule : ProviderRegistry
{
    private bool initialized = false;

    public IndexedValueRule()
    {
        if (!initialized)
        {
            this.Prepare();
            initialized = true;
        }
    }

    public IndexedValueRule(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580221273);
    }

    private void Prepare()
    {
        allowedTypes = new Type[] { typeof(PayloadNode2) };
    }

    public override bool Process(ExecutionContext context)
    {
        PayloadNode2 payload = context.PeekOpn();
        context.GetValueStackView().CopyTo(payload);
        // The cast throws InvalidCastException if Slice2 returns something other than a
        // ProtocolMessage.
        context.Push((ProtocolMessage)payload.Slice2(0, context.GetValueStackView().GetCount()));
        return true;
    }
}
