using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

[Serializable]
internal sealed class SegmentTransformer : CommandSequence
{
    private MemoryStream buffer;

    private bool initialized = false;

    private bool capturing = false;

    public SegmentTransformer()
    {
        // The flag is always false in a fresh instance, so the argument types are set on every
        // parameterless construction.
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    /// <summary>
    /// Deserialization leaves allowedTypes unset, since InitializeArgumentTypes is not called here.
    /// </summary>
    public SegmentTransformer(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580233199);
    }

    private void InitializeArgumentTypes()
    {
        allowedTypes = new Type[2] { typeof(TextSegment2), typeof(TextSegment2) };
    }

    public override bool Process(ExecutionContext context)
    {
        // The first peeked segment is the prefix and the second the text it is tested against.
        TextSegment2 seek = context.PeekAbei();
        TextSegment2 text = context.PeekAbei();
        if (context.IsHostModeSet() && seek.ToText().Contains(context.GetHostText()))
        {
            context.SetHostText(seek.ToText());
            return ProcessHostMode(context, seek, text);
        }
        // On a match the pushes are the remainder, then the prefix part, then true; on no match
        // the text goes back followed by false.
        if (text.IndexOf(seek) != 0)
        {
            context.Push(text);
            context.Push(false);
        }
        else
        {
            context.Push(text.Slice(seek.Size()));
            context.Push(text.Slice(0, seek.Size()));
            context.Push(true);
        }
        return true;
    }

    private bool ProcessHostMode(ExecutionContext context, TextSegment2 seek, TextSegment2 text)
    {
        string value = text.ToText();
        // Seeing the marker starts a new capture, replacing any buffer already open.
        if (value.Contains(StringDecoder2.GetString(1580233208)))
        {
            capturing = true;
            buffer = new MemoryStream();
            long[] sizes = context.GetHostSizes(value);
            context.GetHostRecord().SetStart(sizes[0]);
        }
        if (text.IndexOf(seek) != 0)
        {
            if (capturing)
            {
                // While capturing, each non-matching line is appended as UTF-8 with a separator.
                byte[] bytes = Encoding.UTF8.GetBytes(value + StringDecoder2.GetString(1580694430));
                buffer.Write(bytes, 0, bytes.Length);
            }
            context.Push(text);
            context.Push(false);
        }
        else
        {
            // A match ends the capture, records the end position and hands the collected bytes to
            // the context before releasing the buffer.
            if (capturing)
            {
                context.GetHostRecord().SetEnd(context.GetHostPosition());
                context.SetHostBytes(buffer.ToArray());
                capturing = false;
                buffer.Dispose();
                buffer = null;
            }
            context.Push(text.Slice(seek.Size()));
            context.Push(text.Slice(0, seek.Size()));
            context.Push(true);
        }
        return true;
    }
}
