/*
 * Describes ComponentItem members to the mapping layer: RegisterMembers adds their names with acjd
 * or acje, and InvokeMember answers calls on them by name. RegisterMembers also stores the
 * instance in the static aqxw, which FindMember uses, so FindMember needs a registered instance
 * first. Names not handled here go to the base class.
 */
using System;

internal sealed partial class MemberRegistry : FunctionMapping

{

    static MemberRegistry()

    {

        // ObjectType reports this type, and PrimaryRegistry and SecondaryRegistry read it as their
        // parent type.
        aqxv = typeof(ComponentItem);

    }



    public override void RegisterMembers()

    {

        acjd(StringTable.ypf(1422490152));

        acjd(StringTable.ypf(1422490169));

        acjd(StringTable.ypf(1422490120));

        acjd(StringTable.ypf(1422233187));

        acjd(StringTable.ypf(1422490132));

        acjd(StringTable.ypf(1422490219));

        acjd(StringTable.ypf(1422490177));

        acjd(StringTable.ypf(1422490195));

        acjd(StringTable.ypf(1422490533));

        acjd(StringTable.ypf(1422233163));

        acjd(StringTable.ypf(1422490551));

        acje(StringTable.ypf(1422283573), MappingKind.agf);

        acje(StringTable.ypf(1422490502), MappingKind.agf);

        acje(StringTable.ypf(1422489880), MappingKind.agf);

        acje(StringTable.ypf(1422490516), MappingKind.agf);

        acje(StringTable.ypf(1422292276), MappingKind.agh);

        acje(StringTable.ypf(1422490592), MappingKind.agf);



        aqxw = this;

    }



    public override Type ObjectType()

    {

        return aqxv;

    }



    protected override ResultValue InvokeMember(string name, ResultValue target, ResultValue[] args)

    {

        var item = (ComponentItem)target.adds();

        // This check runs before item is used, so it answers even when the target holds no item.
        if (name.Equals(StringTable.ypf(1422489923))) return cqvr(item == null);



        // These three names are the first three registered with acjd, and they always yield
        // cqvj().
        if (name == StringTable.ypf(1422490152) || name == StringTable.ypf(1422490169) || name == StringTable.ypf(1422490120))

            return cqvj();

        else if (name == StringTable.ypf(1422490615))

            return cqvo(item.cbsc());

        else if (name.Equals(StringTable.ypf(1422490562)))

            return cqvr(item.cbsf());

        else if (name == StringTable.ypf(1422490580))

        {

            var parent = item.cbsg();

            // No parent yields cqvj(); otherwise the parent is wrapped with its runtime type.
            if (parent == null) return cqvj();

            return cqvn(parent, parent.GetType());

        }



        return base.InvokeMember(name, target, args);

    }



    public static ResultValue FindMember(string name)

    {

        return aqxw.cqvo(name);

    }



    protected override Type ParentType()

    {

        return OrtMemberResolver.dgss;

    }

}
