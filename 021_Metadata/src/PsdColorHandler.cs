/*
 * Reads, replaces and removes the IPTC resource block among Photoshop image resources, converting
 * between raw block bytes and IPTC data sets with a codec built over the base's utf8 setting.
 */
using System.Collections.Generic;
using System.IO;
using GalnoRas.Metadata.Formats.Image;
using GalnoRas.Metadata.Standards.Iptc;

internal sealed class PsdColorHandler : PhotoshopImageResources, IImageMetadata, IBlockSource
{
    private readonly IIptcCodec codec;
    public PsdColorHandler(System.IO.Stream a) : base(a) => codec = new IptcDataSetSerializer(PhotoshopImageResources.utf8);

    public bool HasIptc() => this.FindBlockById(GalnoRas.Metadata.Formats.Image.ImageResourceID.Iptc) != null;

    public GalnoRas.Metadata.Standards.Iptc.IptcDataSet[] GetIptc()
    {
        var a = this.FindBlockById(GalnoRas.Metadata.Formats.Image.ImageResourceID.Iptc);
        // Returns null, not an empty array, when no IPTC block exists.
        if (a is null)
            return null;
        // The block's bytes are parsed from offset zero of an in-memory stream that is disposed
        // after reading.
        using (var b = new System.IO.MemoryStream(a.Data))
        {
            return codec.ReadDataSets(b, 0L);
        }
    }
    public void SetIptc(System.Collections.Generic.IEnumerable<GalnoRas.Metadata.Standards.Iptc.IptcDataSet> a)
    {
        // Existing IPTC data is dropped before appending, so the call replaces rather than adds.
        RemoveIptc();
        var b = codec.WriteDataSets(a);
        var l = new GalnoRas.Metadata.Formats.Image.ImageResourceBlock("plus_IPTC", GalnoRas.Metadata.Formats.Image.ImageResourceID.Iptc, null, b, 0L, 12);
        this.AppendBlock(l);
    }
    public void RemoveIptc() => RemoveBlock(GalnoRas.Metadata.Formats.Image.ImageResourceID.Iptc);
}
