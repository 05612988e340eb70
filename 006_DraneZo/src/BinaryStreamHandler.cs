/// <summary>
/// Handles items read from a binary stream.
/// </summary>
internal sealed class BinaryStreamHandler : DocumentPageBase
{
    protected override void ProcessResult(SequenceCursor cursor)
    {
        // The cast holds for cursors produced by CreateResult, which always builds a CborReader
        // from the chain.
        CborReader reader = (CborReader)cursor;
        // The pending task doubles as a buffer when it implements IMemoryBuffer. Its completed
        // flag is cleared before the item is read, and the start position marks where the item's
        // bytes begin.
        IMemoryBuffer buffer = PendingTask() as IMemoryBuffer;
        int start = reader.GetPosition();
        if (buffer != null)
        {
            buffer.SetCompleted(false);
        }

        // Text labels go to the pending task, while integer component counts and real scales are
        // pushed onto cssParser. Other kinds are not handled here.
        switch (reader.GetColorSpace())
        {
            case CborKind.Text:
                string label = reader.GetLabel();
                if (label == null)
                {
                    // A null label goes to LogOnce instead of the pending task.
                    LogOnce(label);
                }
                else
                {
                    PendingTask().Receive(label, cursor);
                }
                break;
            case CborKind.Integer:
                cssParser.Push(reader.GetComponentCount());
                break;
            case CborKind.Real:
                cssParser.Push(reader.GetScale());
                break;
        }

        int end = reader.GetPosition();
        // The bytes the reader consumed for this item, from start up to end, are copied one at a
        // time into the buffer's stream unless the buffer has overflowed.
        if (buffer != null && !buffer.IsOverflowed())
        {
            for (int i = start; i < end; i++)
            {
                buffer.GetStream().WriteByte(reader.GetSource()[i]);
            }
        }
    }

    protected override SequenceCursor CreateResult(BufferChain chain)
    {
        return new CborReader(chain);
    }
}
