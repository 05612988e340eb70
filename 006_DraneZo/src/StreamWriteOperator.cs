using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class StreamWriteOperator : ComponentRegistry6
{
    private bool initialized = false;

    public StreamWriteOperator()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public StreamWriteOperator(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581232534);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(RecordBase2), typeof(TextSegment2) };
    }

    public override bool Process(ExecutionContext context)
    {
        // Operands are peeked, not popped, so they stay on the stack even on the error paths.
        TextSegment2 text = context.PeekAbei();
        RecordBase2 file = context.PeekJgd();
        try
        {
            if (!context.IsWritable())
            {
                throw new IOException();
            }
            // The cast throws InvalidCastException when the file is not file-backed, which is
            // reported as a separate error.
            Stream output = new DeflateStreamWrapper(((FileBackedStream)(object)file).GetBaseStream());
            for (int i = 0; i < text.Size(); i++)
            {
                // Each char is truncated to its low byte.
                output.WriteByte((byte)text.CharAt(i));
            }
        }
        catch (IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        catch (InvalidCastException)
        {
            ProtocolMessage.SendError(context, new DefaultStringProvider());
        }
        return true;
    }
}
