/*
 * A serializable operation that registers ConfigTable and ProtocolMessage as its allowed types.
 * When processed, it takes a ProtocolMessage through PopTyped and removes it from the ConfigTable
 * the execution context supplies.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypeBinder3 : ProviderRegistry4
{
    private bool initialized;

    public TypeBinder3()
    {
        // initialized is false on any new instance, so the parameterless constructor always
        // registers, while the serialization constructor never does.
        if (!initialized)
        {
            RegisterAllowedTypes();
            initialized = true;
        }
    }

    public TypeBinder3(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return "A940AC379A2E41D592C690CA96A34FA8";
    }

    private void RegisterAllowedTypes()
    {
        allowedTypes = new Type[2]
        {
            typeof(ConfigTable),
            typeof(ProtocolMessage)
        };
    }

    public override bool Process(ExecutionContext args)
    {
        ProtocolMessage protocolMessage = args.PopTyped();
        ConfigTable configTable = args.__n47b0497eb5bbeb3d80c36688();
        configTable.Remove(protocolMessage);
        // true is returned once Remove comes back, and nothing about the removal is checked.
        return true;
    }
}
