/*
 * Registers four read-write command names for LayerModel targets. ExecuteCommand handles two pairs
 * of names with plain string comparisons, each pair mapping to the same getter or setter on the
 * layer, and sends any other name to the base implementation.
 */
using System;

internal sealed class LayerCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(LayerModel);

    public override void RegisterCommands()
    {
        this.ewbu(NameHasher.wib(1354171818), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354557478), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963741), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354321471), CommandFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType() => targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType() => RuntimeTypes.esvp;

    protected override CommandArgument ExecuteCommand(string name, CommandArgument target, CommandArgument[] args)
    {
        LayerModel layer = (LayerModel)target.__n7138edb260a4a4816f75f98b();
        // Either name returns cwhe() through anhv.
        if (name == NameHasher.wib(1354171834) || name == NameHasher.wib(1353795359))
        {
            return anhv(layer.cwhe());
        }

        // Either name passes the first argument's text to cwhf, so at least one argument is
        // required.
        if (name == NameHasher.wib(1354171726) || name == NameHasher.wib(1353795375))
        {
            layer.cwhf(args[0].ToString());
            return anhq();
        }

        return base.ExecuteCommand(name, target, args);
    }
}
