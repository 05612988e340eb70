/*
 * Script binding for SampledFunction that registers four read-write properties and handles two
 * members itself: one returns the sampling rate as a number, and the other assigns from the first
 * argument's string form. Every other name goes to the base implementation.
 */
using System;
using WrappedType = BindingBase;

internal sealed partial class FileProxy : WrappedType
{
    static FileProxy()
    {
        wrappedType = typeof(SampledFunction);
    }

    public override void RegisterMembers()
    {
        RegisterProperty(StringTable.GetString(244010555), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(243331403), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(243639394), ComponentKind.ReadWrite);
        RegisterProperty(StringTable.GetString(244007587), ComponentKind.ReadWrite);
    }

    public override Type ProxiedType()
    {
        return wrappedType;
    }

    protected override Type BaseProxyType()
    {
        return ScriptObjectBinder.BoundType;
    }

    protected override ActionResult InvokeMember(string member, ActionResult target, ActionResult[] arguments)
    {
        SampledFunction function = (SampledFunction)target.GetTarget();
        if (member == StringTable.GetString(243756964))
        {
            return WrapNumber(function.GetSamplingRate());
        }
        else if (member == StringTable.GetString(243756980))
        {
            // Expects at least one argument; arguments[0] is read without a length check.
            function.Assign(arguments[0].ToString());
            return WrapEmpty();
        }

        return base.InvokeMember(member, target, arguments);
    }
}
