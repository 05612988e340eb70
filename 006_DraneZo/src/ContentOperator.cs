/*
 * Operator that takes the top four items off the current scope, casts each one to ProtocolMessage,
 * adds them to the context and always reports success.
 */
using System;

[Serializable]
internal sealed class ContentOperator : ConfigurableComponent
{
    public override string GetKindName()
    {
        return StringDecoder2.DecodeString(1580236445);
    }

    public override bool Process(ExecutionContext context)
    {
        // Items are appended in the order they are popped, so the topmost item lands first; an
        // item that is not a ProtocolMessage throws InvalidCastException.
        context.Append((ProtocolMessage)context.GetCurrentScope().Pop());
        context.Append((ProtocolMessage)context.GetCurrentScope().Pop());
        context.Append((ProtocolMessage)context.GetCurrentScope().Pop());
        context.Append((ProtocolMessage)context.GetCurrentScope().Pop());
        bool result = true;
        return result;
    }
}
