/*
 * Registers two read-write command names for NodeModel targets, with RuntimeTypes.esvp as the base
 * type, and leaves execution to CommandSetBase.
 */
using System;

internal sealed class NodeCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(NodeModel);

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
