/*
 * Describes members of hln: two names registered as MappingKind.agh, both also registered by
 * PrimaryRegistry, with ComponentItem's type as the parent type.
 */
using System;

internal sealed partial class SecondaryRegistry : CodecDescriptorBase

{

    static SecondaryRegistry()

    {

        ascj = typeof(hln);

    }



    public override void RegisterMembers()

    {

        acje(StringTable.ypf(1422079549), MappingKind.agh);

        acje(StringTable.ypf(1422763933), MappingKind.agh);

    }



    public override Type ObjectType()

    {

        return ascj;

    }



    protected override Type ParentType()

    {

        return MemberRegistry.aqxv;

    }

}
