/*
 * Defines a serializable operator that copies one line from a source record into a text buffer. It
 * takes the buffer and the source from the context and copies the line character by character. It
 * then pushes a slice of the copied length followed by true. When ReadName returns null, it pushes
 * an empty slice and false. A line longer than the buffer, or an IOException, goes to SendError
 * instead, and Process returns true on every path.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TextCodec : ComponentRegistry6
{
    private bool initialized = false;

    public TextCodec()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public TextCodec(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581228087);
    }

    private void InitializeTypes()
    {
        allowedTypes = new Type[] { typeof(RecordBase2), typeof(TextSegment2) };
    }

    public override bool Process(ExecutionContext context)
    {
        TextSegment2 buffer = context.PeekAbei();
        RecordBase2 source = context.PeekJgd();
        try
        {
            string line = source.ReadName();
            if (line == null)
            {
                // The slice is pushed before the flag, so the flag ends up on top.
                context.Push((ProtocolMessage)buffer.Slice(0, 0));
                context.Push(false);
                return true;
            }

            // A line longer than the buffer pushes nothing and leaves the buffer unchanged.
            if (buffer.Size() < line.Length)
            {
                ProtocolMessage.SendError(context, new LabelProvider12());
            }
            else
            {
                for (int i = 0; i < line.Length; i++)
                {
                    // Only the first line.Length characters are overwritten, and any later buffer
                    // characters keep their old contents.
                    buffer.SetChar(i, line[i]);
                }
                context.Push((ProtocolMessage)buffer.Slice(0, line.Length));
                context.Push(true);
            }
        }
        catch (IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        return true;
    }
}
