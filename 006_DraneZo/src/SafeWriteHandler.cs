/*
 * A handler that writes the low byte of an integer operand to a RecordBase2 target. An IOException
 * is reported through ProtocolMessage.SendError instead of escaping.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

#nullable disable

[Serializable]
internal sealed class SafeWriteHandler : ComponentRegistry6
{
    private bool isInitialized = false;

    public SafeWriteHandler()
        : base()
    {
        if (!isInitialized)
        {
            InitializeAllowedTypes();
            isInitialized = true;
        }
    }

    public SafeWriteHandler(SerializationInfo info, StreamingContext context)
        : base()
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580434468);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[2] { typeof(RecordBase2), typeof(IntegerValue6) };
    }

    public override bool Process(ExecutionContext context)
    {
        IntegerValue6 value = context.PeekSsp();
        RecordBase2 target = context.PeekJgd();
        try
        {
            // Only the low 8 bits are written: 300 becomes 44, and -1 becomes 255.
            target.WriteByte(value.GetIntValue() & 0xFF, context.GetWriteContext());
        }
        catch (IOException)
        {
            // SendError either records the error and returns, in which case Process still returns
            // true, or it throws AbortException. Exceptions other than IOException propagate
            // unchanged.
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        return true;
    }
}
