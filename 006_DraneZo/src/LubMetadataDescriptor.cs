/*
 * Describes the lub element type: it registers only the two read-write property keys common to
 * this descriptor set, and reports typeof(lub) and XpsTypeCatalog.bfgd as its element and
 * container types.
 */
using System;

internal sealed class LubMetadataDescriptor : ElementDescriptorBase
{
    private static readonly Type elementType = typeof(lub);

    #region Init()
    public override void RegisterProperties()
    {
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
