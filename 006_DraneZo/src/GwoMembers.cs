/*
 * Binds TextHolder with one read-write member and intercepts two member names in Create. One name
 * resolves the holder's text through ResolveByName and returns at once. The other assigns args[0]
 * to the text and then falls through to the base handling, as every other name does.
 */
using System;

internal sealed class GwoMembers : RegistryComponent
{
    private static readonly Type componentType;

    static GwoMembers()
    {
        componentType = typeof(TextHolder);
    }

    public override void DefineMembers()
    {
        Set(StringDecoder2.GetString(1579561168), AccessFlags.ReadWrite);
    }

    public override Type ComponentType
    {
        get { return componentType; }
    }

    protected override Operand Create(string name, Operand instance, Operand[] args)
    {
        // The cast requires the operand to hold a TextHolder; any other non-null value makes the
        // cast throw InvalidCastException.
        var holder = (TextHolder)instance.GetValue();
        if (name == StringDecoder2.GetString(1579561184))
        {
            return ResolveByName(holder.text);
        }
        if (name == StringDecoder2.GetString(1579561100))
        {
            // This branch has no return, so after the text is stored the call still goes to
            // base.Create.
            holder.text = args[0].ToString();
        }
        return base.Create(name, instance, args);
    }
}
