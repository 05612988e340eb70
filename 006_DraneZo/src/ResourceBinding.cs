/*
 * Pushes the binding table's current entry onto the stack; the cast throws if that entry is not a
 * ProtocolMessage.
 */
using System;

[Serializable]
internal sealed class ResourceBinding : ProviderRegistry4
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580221811);
    }

    public override bool Process(ExecutionContext context)
    {
        context.Push((ProtocolMessage)context.GetBindingTable().GetCurrent());
        return true;
    }
}
