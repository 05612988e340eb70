/// <summary>
/// Reads characters from a record source into a text-buffer operand, then pushes the filled part
/// and a success flag. Process stores the low byte of each GetLength result until the buffer is
/// full or a negative value arrives. In the second case it pushes only the part read so far,
/// followed by false. After a full read, LoadSignatureIfPresent may pass the text's UTF-8 bytes to
/// the source as a signature block.
/// </summary>
[global::System.Serializable]
internal sealed class StreamReaderCommand : global::ComponentRegistry6
{
    private bool typesInitialized = false;

    public StreamReaderCommand()
    {
        if (!typesInitialized)
        {
            InitAllowedTypes();
            typesInitialized = true;
        }
    }

    public StreamReaderCommand(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) { }

    public override global::System.String GetKindName()
    {
        return global::StringDecoder2.GetString(1581228228);
    }

    private void InitAllowedTypes()
    {
        allowedTypes = new global::System.Type[] { typeof(global::RecordBase2), typeof(global::TextSegment2) };
    }

    public override bool Process(global::ExecutionContext context)
    {
        global::TextSegment2 buffer = context.PeekAbei();
        global::RecordBase2 source = context.PeekJgd();
        // A buffer of zero length is reported as an error before anything is read.
        if (buffer.Size() <= 0)
        {
            global::ProtocolMessage.SendError(context, new global::LabelProvider12());
            return true;
        }

        try
        {
            for (int index = 0; index < buffer.Size(); index++)
            {
                int value = source.GetLength();
                // A negative value ends input early, and the slice holds only the index characters
                // read so far; for example, 3 characters of a 10-character buffer.
                if (value < 0)
                {
                    ((global::SignableDocumentStream)source).Open();
                    context.Push(buffer.Slice(0, index));
                    context.Push(false);
                    return true;
                }
                // Only the low eight bits are stored, so 0x141 is stored as 0x41.
                buffer.SetChar(index, value & 255);
            }

            ((global::SignableDocumentStream)source).Open();
            global::TextSegment2 filled = buffer.Slice(0);
            context.Push(filled);
            context.Push(true);
            LoadSignatureIfPresent(context, source, filled.ToText());
        }
        catch (global::System.IO.IOException)
        {
            global::ProtocolMessage.SendError(context, new global::DescribedItem3());
        }
        return true;
    }

    private void LoadSignatureIfPresent(global::ExecutionContext context, global::RecordBase2 source, string text)
    {
        // The prefix check and the signature load happen only in host mode. Otherwise the text is
        // not examined.
        if (context.IsHostModeSet())
        {
            if (text.StartsWith(global::StringDecoder2.GetString(1580233208)))
            {
                byte[] bytes = global::System.Text.Encoding.UTF8.GetBytes(text);
                ((global::SignableDocumentStream)source).LoadSignatureBlock(bytes);
            }
        }
    }
}
