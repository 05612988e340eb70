/*
 * An operator that inspects the top operand. A record yields its ready flag, and a text segment is
 * treated as a file path whose size and last write time are pushed. Any other operand sends an
 * error.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

[Serializable]
internal sealed class FontNameBinding : ComponentRegistry6
{
    private bool initialized = false;

    public FontNameBinding()
    {
        if (!initialized)
        {
            InitializeAllowedTypes();
            initialized = true;
        }
    }

    public FontNameBinding(SerializationInfo info, StreamingContext context)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580452400);
    }

    private void InitializeAllowedTypes()
    {
        allowedTypes = new Type[] { typeof(ProtocolMessage) };
    }

    public override bool Process(ExecutionContext context)
    {
        if (context.IsTopOfType(typeof(RecordBase2)))
        {
            RecordBase2 record = context.PeekJgd();
            context.Push(record.IsReady());
        }
        else if (context.IsTopOfType(typeof(TextSegment2)))
        {
            // For an existing file it pushes the size in whole kilobytes, the size in bytes, the
            // last write time twice and then true; 5000 bytes pushes 4 and then 5000. A missing
            // file pushes only false.
            TextSegment2 path = context.PeekAbei();
            if (File.Exists(path.ToText()))
            {
                FileInfo info = new FileInfo(path.ToText());
                context.Push(info.Length / 1024L);
                context.Push(info.Length);
                ((ObjectArrayList)context).Append(info.LastWriteTime);
                ((ObjectArrayList)context).Append(info.LastWriteTime);
                context.Push(true);
            }
            else
            {
                context.Push(false);
            }
        }
        else
        {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
        }
        // true is returned on all three paths, including the error one.
        return true;
    }
}
