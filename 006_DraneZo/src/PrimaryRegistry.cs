/*
 * Describes members of wt to the mapping layer: five names registered as MappingKind.agh, with
 * ComponentItem's type from MemberRegistry as the parent type.
 */
using System;

internal sealed partial class PrimaryRegistry : CodecDescriptorBase

{

    static PrimaryRegistry()

    {

        aplu = typeof(wt);

    }



    public override void RegisterMembers()

    {

        acje(StringTable.ypf(1422028074), MappingKind.agh);

        acje(StringTable.ypf(1422056473), MappingKind.agh);

        acje(StringTable.ypf(1422352967), MappingKind.agh);

        acje(StringTable.ypf(1422079549), MappingKind.agh);

        acje(StringTable.ypf(1422763933), MappingKind.agh);

    }



    public override Type ObjectType()

    {

        return aplu;

    }



    protected override Type ParentType()

    {

        // Reading this static field runs MemberRegistry's static constructor first, so the field
        // is already set.
        return MemberRegistry.aqxv;

    }

}
