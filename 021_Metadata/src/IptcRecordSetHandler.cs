/*
 * Connects the generic metadata accessor base to an image. Existence checks, removal and saving
 * are passed on to the image, and a record set is saved as its data set list. Get returns a new
 * record set, and Normalize returns its argument unchanged.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Standards.Iptc;

/// <summary>
/// Manages <see cref="IptcRecordSet"/> metadata package of the image.
/// </summary>
internal sealed class IptcRecordSetHandler : MetadataAccessorBase<IptcRecordSet>
{
    private readonly IImageMetadata image;

    internal IptcRecordSetHandler(IImageMetadata image)
        : base(MetadataType.Iptc, image)
    {
        this.image = image;
    }

    #region IIptcPackage

    protected override bool Exists()
    {
        return this.image.Exists();
    }

    protected override void Refresh()
    {
        // Refresh calls Remove on the image rather than reloading anything.
        this.image.Remove();
    }

    protected override void SaveRecordSet(IptcRecordSet iptcPackage)
    {
        this.image.Save(iptcPackage.ToDataSetList());
    }

    protected override IptcRecordSet Get()
    {
        return new IptcRecordSet();
    }

    protected override IptcRecordSet Normalize(IptcRecordSet iptcPackage)
    {
        return iptcPackage;
    }

    protected override bool IsEmpty(IptcRecordSet iptcPackage)
    {
        // Emptiness is judged by the length of the converted data set list.
        return iptcPackage.ToDataSetList().Count == 0;
    }
    #endregion
}
