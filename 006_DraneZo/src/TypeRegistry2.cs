/*
 * Serializable record factory whose allowed type list holds only ProtocolMessage. Process pops a
 * ProtocolMessage from the context, prepares it, appends it back and always returns true.
 */
using System;
using System.Runtime.Serialization;

#nullable enable

[Serializable]
internal sealed class TypeRegistry2 : RecordFactory
{
    bool initialized;

    public TypeRegistry2()
    {
        // initialized is a new instance field and false here, so every construction fills
        // allowedTypes.
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// The deserialization constructor does not call InitializeAllowedTypes.
    /// </summary>
    public TypeRegistry2(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName() =>
        StringDecoder2.GetString(1580235520);

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[1] { typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext context)
    {
        ProtocolMessage message = context.PopTyped();
        message.Prepare();
        context.Append(message);
        return true;
    }
}
