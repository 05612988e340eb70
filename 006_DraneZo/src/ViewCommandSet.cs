/*
 * Registers four read-write command names for ViewModel targets, with RuntimeTypes.esvp as the
 * base type; there is no ExecuteCommand override here, so CommandSetBase runs them.
 */
using System;

internal sealed class ViewCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(ViewModel);

    public override void RegisterCommands()
    {
        this.ewbu(NameHasher.wib(1353952634), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353931289), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354557478), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963741), CommandFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType() => targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType() => RuntimeTypes.esvp;
}
