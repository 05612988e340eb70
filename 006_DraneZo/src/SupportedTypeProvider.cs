/*
 * Registry entry whose allowed types are limited to ProtocolMessage and whose Process pops one
 * typed value from the context, discards it and reports success.
 */
#nullable disable
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SupportedTypeProvider : ComponentRegistry6
{
    private bool initialized = false;

    public SupportedTypeProvider()
    {
        if (!this.initialized)
        {
            this.Initialize();
            this.initialized = true;
        }
    }

    /// <summary>
    /// Unlike the default constructor, this one does not call Initialize, so allowedTypes is not
    /// assigned here.
    /// </summary>
    public SupportedTypeProvider(SerializationInfo info, StreamingContext streamingContext)
    {
    }

    private void Initialize()
    {
        allowedTypes = new Type[1] { typeof(ProtocolMessage) };
    }

    public override string GetKindName()
    {
        return "xhm.gddh(1580580676)";
    }

    public override bool Process(ExecutionContext context)
    {
        _ = context.PopTyped();
        return true;
    }
}
