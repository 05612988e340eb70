/*
 * Registers three read-write command names for mcb targets, with RuntimeTypes.esvp as the base
 * type; there is no ExecuteCommand override here, so execution is left to CommandSetBase.
 */
using System;

internal sealed class ModelCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(mcb);

    public override void RegisterCommands()
    {
        this.ewbu(NameHasher.wib(1354405193), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354557478), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963741), CommandFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType() => targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType() => RuntimeTypes.esvp;
}
