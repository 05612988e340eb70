/*
 * Defines a serializable operator whose Process pushes the current scope's value, cast to
 * ProtocolMessage, and returns true.
 */
using System;

[Serializable]
internal sealed class ValueCodec2 : ConfigurableComponent
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235585);
    }

    public override bool Process(ExecutionContext context)
    {
        context.Push((ProtocolMessage)context.GetCurrentScope().GetValue());
        return true;
    }
}
