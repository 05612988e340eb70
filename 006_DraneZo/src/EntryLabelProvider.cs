/*
 * Supplies a label read from the shared string decoder under one fixed key.
 */
using System;

[Serializable]
internal sealed class EntryLabelProvider : DescriptorBase3
{
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580226041);
    }
}
