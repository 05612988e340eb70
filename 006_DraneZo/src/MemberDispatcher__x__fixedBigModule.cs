/*
 * Binds HostObject members by name. RegisterAccessors declares two names with arities 3 and 1.
 * InvokeMember matches three strings, returning dehx through cich or dehz with its runtime type
 * through cicg; every other name ends in cicc.
 */
using System;

internal sealed partial class MemberDispatcher : ConstantMapperBase
{
    static MemberDispatcher()
    {
        fhfv = typeof(HostObject);
    }

    public override Type ValueType()
    {
        return fhfv;
    }

    public override void RegisterAccessors()
    {
        eqhv(StringTable.Lookup(-1427161195), (Arity)3);
        eqhv(StringTable.Lookup(-1427433465), (Arity)1);
    }

    protected override CallResult InvokeMember(string name, CallResult target, CallResult[] arguments)
    {
        HostObject host = (HostObject)target.__n6aaecb5354739dca492cb0c4();
        if (name == StringTable.Lookup(-1427644914))
        {
            return cich(host.dehx());
        }
        if (name == StringTable.Lookup(-1427644866))
        {
            // This branch passes the text of the first argument to dehy and then falls through to
            // cicc.
            host.dehy(arguments[0].ToString());
        }
        else if (name == StringTable.Lookup(-1427644882))
        {
            return cicg(host.dehz(), host.dehz().GetType());
        }
        return cicc();
    }
}
