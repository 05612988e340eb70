/*
 * Describes the iae element type: it registers four read-write properties by resource key, the
 * last two of which are shared across this descriptor set, and reports typeof(iae) as its element
 * type and XpsTypeCatalog.bfgd as its container type.
 */
using System;

internal sealed class IaeMetadataDescriptor : ElementDescriptorBase
{
    private static readonly Type elementType = typeof(iae);

    #region Init()
    public override void RegisterProperties()
    {
        // Only these first two keys are unique to iae.
        this.drxr(StringResources.wuy(923279235), XpsPropertyFlags.ReadWrite);
        this.drxr(StringResources.wuy(923529448), XpsPropertyFlags.ReadWrite);
        this.drxr(StringResources.wuy(923229946), XpsPropertyFlags.ReadWrite);
        this.drxr(StringResources.wuy(923298177), XpsPropertyFlags.ReadWrite);
    }

    public override Type __n96300acc1f2f8cefc2611a88()
    {
        return elementType;
    }
    protected override System.Type GetContainerType()
    {
        return XpsTypeCatalog.bfgd;
    }
    #endregion
}
