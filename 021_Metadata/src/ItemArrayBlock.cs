/*
 * ASF object that reads a 16-bit item count followed by that many TagHeader records, exposing both
 * through accessors. A count of zero yields an empty array.
 */
using System;

internal sealed class ItemArrayBlock : AsfObjectBase
{
    private ushort lmask;

    private TagHeader[] layers;

    public static readonly Guid BlockIdentifier = new Guid(StringTable.GetTagName(-510351738));

    public override Guid Identifier
    {
        get { return BlockIdentifier; }
    }

    public ushort ItemCount()
    {
        return this.lmask;
    }

    private void SetItemCount(ushort value)
    {
        this.lmask = value;
    }

    public TagHeader[] Items()
    {
        return this.layers;
    }

    private void SetItems(TagHeader[] value)
    {
        this.layers = value;
    }

    protected override void ReadFields(BinaryStreamReader buffer)
    {
        this.SetItemCount(buffer.ReadUInt16());

        TagHeader[] layers = new TagHeader[this.ItemCount()];
        for (int i = 0; i < layers.Length; i++)
        {
            layers[i] = TagHeader.Read(buffer);
        }

        this.SetItems(layers);
    }
}
