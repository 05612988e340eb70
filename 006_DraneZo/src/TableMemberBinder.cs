/*
 * Registers two read-write members for the TableRow type, reports TableRow as its target and uses
 * the root object binder as its parent.
 */
using System;

internal sealed partial class TableMemberBinder : BaseMemberBinder
{
    static TableMemberBinder() => RowType = typeof(TableRow);

    public override void RegisterTableMembers()
    {
        this.Register(StringTable.Lookup(-1427503291), Arity.ReadWrite);
        this.Register(StringTable.Lookup(-1427998415), Arity.ReadWrite);
    }

    public override Type RowTargetType() => RowType;

    protected override Type GetParentBinderType() => RootObjectBinder.ObjectType;
}
