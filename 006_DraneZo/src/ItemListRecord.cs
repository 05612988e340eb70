/*
 * Reads and writes a list of MediaRecord entries after an erb header whose version field holds the
 * entry count; ReadContent reads the header and then that many entries, and WriteContent refreshes
 * the header from the list size before writing both.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class ItemListRecord : BinaryRecord10
{
    private readonly erb header = new erb();
    private System.Collections.Generic.List<MediaRecord> items = new System.Collections.Generic.List<MediaRecord>();

    public ItemListRecord()
    {
    }

    internal List<MediaRecord> GetItems()
    {
        return items;
    }

    internal void SetItems(List<MediaRecord> value)
    {
        items = value;
    }

    protected override void ReadContent(BinaryReader aReader)
    {
        header.ReadFrom(aReader);
        if (header.GetVersion() == 0)
        {
            return;
        }

        // Entries are appended to the current list, which is not cleared first.
        for (var index = 0; index < header.GetVersion(); index++)
        {
            var attributeInfoItem = new MediaRecord();
            attributeInfoItem.ReadFrom(aReader);
            items.Add(attributeInfoItem);

        }
    }

    internal void WriteItems(BinaryWriter bw)
    {
        // Writes only the entries through WriteContent2, without the header.
        foreach (var attributeInfoItem in GetItems())
        {
            attributeInfoItem.WriteContent2(bw);
        }
    }

    protected override void WriteContent(BinaryWriter aWriter)
    {
        header.SetVersion(GetItems().Count);
        header.__nc8fb41e595cffe61f801d7f9(aWriter);
        foreach (var attributeInfoItem in GetItems())
        {
            attributeInfoItem.__nc8fb41e595cffe61f801d7f9(aWriter);
        }
    }
}
