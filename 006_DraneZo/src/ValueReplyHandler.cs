/*
 * A handler that turns a TextSegment2 operand into a StringLiteral, copying its text and enabled
 * flag, and pushes the literal onto the context.
 */
using System;
using System.Runtime.Serialization;

#nullable disable

[Serializable]
internal sealed class ValueReplyHandler : RecordFactory
{
    private bool isInitialized = false;

    public ValueReplyHandler()
        : base()
    {
        if (!isInitialized)
        {
            InitializeAllowedTypes();
            isInitialized = true;
        }
    }

    /// <summary>
    /// Like the other handlers, the serialization constructor does not set the allowed types.
    /// </summary>
    public ValueReplyHandler(SerializationInfo info, StreamingContext context)
        : base()
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580235540);
    }

    private void InitializeAllowedTypes()
    {
        // The single allowed operand type is the same TextSegment2 type that Process reads through
        // PeekAbei.
        allowedTypes = new Type[1] { typeof(TextSegment2) };
    }

    public override bool Process(ExecutionContext context)
    {
        TextSegment2 segment = context.PeekAbei();
        context.Push(new StringLiteral(segment.ToText(), segment.IsEnabled()));
        return true;
    }
}
