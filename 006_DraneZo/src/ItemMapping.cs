/*
 * Describes ItemRecord elements by passing two names resolved by NameResolver.csfm to cykn as
 * MappingKind.Text, and reports MappingOwner.dnrv as owner type.
 */
using System;

internal sealed class ItemMapping : MappingBase
{
    private static readonly Type elementType;

    static ItemMapping()
    {
        elementType = typeof(ItemRecord);
    }

    /// <summary>
    /// Both entries use the same resolver arguments as ListItemMapping's last two.
    /// </summary>
    public override void RegisterMappings()
    {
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
