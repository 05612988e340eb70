/*
 * Describes OrderRecord elements by passing three NameResolver.csfm-resolved names to cykn as
 * MappingKind.Text, with MappingOwner.dnrv as owner, like ItemMapping.
 */
using System;

internal sealed class ListItemMapping : MappingBase
{
    private static readonly Type elementType;

    static ListItemMapping() 
    {
        elementType = typeof(OrderRecord);
    }

    public override void RegisterMappings() 
    {
        // This entry is the only one ItemMapping lacks; the next two repeat its arguments in the
        // same order.
        cykn(NameResolver.csfm(-263735999), MappingKind.Text);
        cykn(NameResolver.csfm(-263755659), MappingKind.Text);
        cykn(NameResolver.csfm(-263645491), MappingKind.Text);
    }

    public override Type ElementType() 
    {
        return elementType;
    }

    protected override Type OwnerType() 
    {
        return MappingOwner.dnrv;
    }
}
