/*
 * Registers three read-write command names for TableModel targets and reports RuntimeTypes.esvp as
 * the base type; execution is left to CommandSetBase.
 */
using System;

internal sealed class TableCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(TableModel);

    public override void RegisterCommands()
    {
        this.ewbu(NameHasher.wib(1353788499), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354557478), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963741), CommandFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType() => targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType() => RuntimeTypes.esvp;
}
