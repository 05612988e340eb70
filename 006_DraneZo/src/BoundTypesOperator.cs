using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class BoundTypesOperator : FontSubsetter4
{
    private bool initialized = false;

    public BoundTypesOperator()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public BoundTypesOperator(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580233473);
    }

    /// <summary>
    /// Operand types accepted for this operator: an array and a text segment.
    /// </summary>
    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(ArrayNode), typeof(TextSegment2) };
    }

    /// <summary>
    /// Always reports an error, so no input completes this operator.
    /// </summary>
    public override bool Process(ExecutionContext context)
    {
        ProtocolMessage.SendError(context, new SerializableFault());
        return true;
    }
}
