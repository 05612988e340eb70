using System;

[Serializable]
internal sealed class ClearStateHandler : ByteReaderBase
{
    public override string GetKindName()
    {
        // A fixed kind name.
        return StringDecoder2.GetString(1580668479);
    }

    public override bool Process(ExecutionContext context)
    {
        ConfigTable table = context.GetBindingTable().GetRoot().GetChildTable(StringDecoder2.GetString(1580233263));
        // Stores the pending message under its own key, then clears the shared pending state.
        // pending must be non-null here.
        table.SetEntry(ByteReaderBase.pending.GetKey(), (ProtocolMessage)ByteReaderBase.pending);
        ByteReaderBase.pending = null;
        ByteReaderBase.pendingCount = 0;
        return true;
    }
}
