/*
 * Registers seven read-write command names for ValueHolder targets. ExecuteCommand picks a branch
 * by the hash of the name and then confirms the exact name. One name returns adff(), another
 * stores the first argument's text through adfg, and everything else goes to the base
 * implementation.
 */
using System;

internal sealed class ValueCommandSet : CommandSetBase
{
    private static readonly Type targetType = typeof(ValueHolder);

    public override void RegisterCommands()
    {
        this.ewbu(NameHasher.wib(1354171818), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354412847), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354351837), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354589738), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353952518), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1354557478), CommandFlags.ReadWrite);
        this.ewbu(NameHasher.wib(1353963741), CommandFlags.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type GetTargetType() => targetType;

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type GetBaseType() => RuntimeTypes.esvp;

    protected override CommandArgument ExecuteCommand(string name, CommandArgument target, CommandArgument[] args)
    {
        ValueHolder holder = (ValueHolder)target.__n7138edb260a4a4816f75f98b();
        switch (HashLookup.eqgd(name))
        {
            case 1465882933u:
                if (!(name == NameHasher.wib(1354171834)))
                {
                    // A hash match with different text breaks out of the switch and reaches the
                    // base call.
                    break;
                }

                return anhv(holder.adff());
            case 1004589009u:
                if (!(name == NameHasher.wib(1354171726)))
                {
                    break;
                }

                // Requires at least one argument, and adfg receives its ToString() text.
                holder.adfg(args[0].ToString());
                return anhq();
        }

        return base.ExecuteCommand(name, target, args);
    }
}
