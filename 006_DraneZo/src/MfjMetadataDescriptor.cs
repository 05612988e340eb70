/*
 * Describes the mfj element type: it registers three read-write properties by resource key and
 * reports typeof(mfj) as its element type and XpsTypeCatalog.bfgd as its container type.
 */
using System;

internal sealed class MfjMetadataDescriptor : ElementDescriptorBase
{
    private static readonly Type elementType = typeof(mfj);

    public override void RegisterProperties()
    {
        // This key is the only one not shared with the other descriptors here.
        this.drxr(StringResources.wuy(923298262), XpsPropertyFlags.ReadWrite);
        this.drxr(StringResources.wuy(923229946), XpsPropertyFlags.ReadWrite);
        this.drxr(StringResources.wuy(923298177), XpsPropertyFlags.ReadWrite);
    }

    public override Type __n96300acc1f2f8cefc2611a88()
    {
        return elementType;
    }

    protected override Type GetContainerType()
    {
        return XpsTypeCatalog.bfgd;
    }
}
