/*
 * Binds script-visible members to the `to` type. The static constructor fixes ObjectType,
 * RegisterProperties registers seven names, each with arity 3, and InvokeMethod unwraps the target
 * to `to` and handles two method names itself.
 */
using System;
internal sealed partial class ObjectMemberBinder : BaseMemberBinder
{
    static ObjectMemberBinder()
    {
        ObjectType = typeof(to);
    }
    public override void RegisterProperties()
    {
        eqhv(StringTable.Lookup(-1426150259), (Arity)3);
        eqhv(StringTable.Lookup(-1427430186), (Arity)3);
        eqhv(StringTable.Lookup(-1427144209), (Arity)3);
        eqhv(StringTable.Lookup(-1427409971), (Arity)3);
        eqhv(StringTable.Lookup(-1427999637), (Arity)3);
        eqhv(StringTable.Lookup(-1427503291), (Arity)3);
        eqhv(StringTable.Lookup(-1427998415), (Arity)3);
    }
    public override Type GetTargetType()
    {
        return ObjectType;
    }
    protected override Type GetBaseType()
    {
        return RootObjectBinder.ObjectType;
    }
    protected override CallResult InvokeMethod(string methodName, CallResult target, CallResult[] arguments)
    {
        // The target is unwrapped and cast to `to` before any name is compared, so a target
        // holding another type fails here for every method name.
        var instance = (to)target.__n6aaecb5354739dca492cb0c4();
        if (methodName == StringTable.Lookup(-1426150211))
        {
            return cich(instance.aigl());
        }
        else if (methodName == StringTable.Lookup(-1426150231))
        {
            instance.aigm(arguments[0].ToString());
            return cicc();
        }
        // Names not matched above go to the base binder.
        return base.InvokeMethod(methodName, target, arguments);
    }
}
