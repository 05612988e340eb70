/*
 * Registers ProtocolMessage as the one allowed type and reports its kind through a decoded name.
 * When processed, it pops a ProtocolMessage off the execution context and always reports success.
 * The serialization constructor skips the type setup.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypeFilterRule : ComponentRegistry6
{
    private bool initialized;

    public TypeFilterRule()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public TypeFilterRule(SerializationInfo info, StreamingContext context)
    {
    }

    private void InitializeAllowedTypes()
    {
        // The allowed-types list holds exactly one entry.
        allowedTypes = new Type[1] { typeof(ProtocolMessage) };
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580636868);
    }

    public override bool Process(ExecutionContext context)
    {
        // Pops rather than peeks, so the message is removed from the context even though it is not
        // used further.
        ProtocolMessage message = context.PopTyped();
        return true;
    }
}
