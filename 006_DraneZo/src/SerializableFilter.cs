/*
 * Filter whose only allowed type is StringLiteral; processing resolves the literal at the top of
 * the context through the binding table.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class SerializableFilter : FontSubsetter4
{
    private bool initialized = false;

    public SerializableFilter()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Deserialization constructor; it does not call InitializeAllowedTypes.
    /// </summary>
    public SerializableFilter(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580223693);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(StringLiteral) };
    }

    public override bool Process(ExecutionContext context)
    {
        StringLiteral literal = context.PeekIxt();
        ProtocolMessage message = context.GetBindingTable().Lookup(literal);
        // A missing or non-compound entry is reported through ProtocolMessage.SendError with a
        // DisplayNameSupplement, and the method still returns true.
        if (message == null || !message.IsCompound())
        {
            ProtocolMessage.SendError(context, new DisplayNameSupplement());
        }
        context.Append(message);
        return true;
    }
}
