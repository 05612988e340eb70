/*
 * Registers two property names with arity 3 for the qrp type stored in RecordType, naming
 * RootObjectBinder.ObjectType as its base type. Both names also appear in ObjectMemberBinder's
 * registrations.
 */
using System;
internal sealed partial class SignatureTypeRegistry : BaseMemberBinder
{
    static SignatureTypeRegistry()
    {
        RecordType = typeof(qrp);
    }
    public override void RegisterProperties()
    {
        eqhv(StringTable.Lookup(-1427503291), (Arity)3);
        eqhv(StringTable.Lookup(-1427998415), (Arity)3);
    }
    public override Type GetTargetType()
    {
        return RecordType;
    }
    protected override Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }
}
