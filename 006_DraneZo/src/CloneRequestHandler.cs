/*
 * Record factory that accepts only ProtocolMessage input: processing takes the top item off the
 * execution context, clones it, calls Disable on the clone and appends it, always reporting
 * success.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class CloneRequestHandler : RecordFactory
{
    private bool initialized = false;

    public CloneRequestHandler()
    {
        if (!this.initialized)
        {
            this.InitializeAllowedTypes();
            this.initialized = true;
        }
    }

    public CloneRequestHandler(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235745);
    }

    private void InitializeAllowedTypes()
    {
        this.allowedTypes = new Type[]
        {
            typeof(ProtocolMessage)
        };
    }

    /// <summary>
    /// The clone, not the popped original, is what gets appended back.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        ProtocolMessage message = (ProtocolMessage)(context.PopTyped().Clone());
        message.Disable();
        context.Append(message);
        return true;
    }
}
