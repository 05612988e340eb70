/*
 * Registers two read-write command names for FilterModel targets and reports RuntimeTypes.esvp as
 * the base type; with no ExecuteCommand override here, running them is left to CommandSetBase.
 */
using System;

internal sealed class FilterCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(FilterModel);

    public override void RegisterCommands()
    {
        this.ewbu(NameHasher.wib(1354557478), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963741), CommandFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType() => targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType() => RuntimeTypes.esvp;
}
