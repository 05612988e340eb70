/*
 * Exposes HktTarget to scripts. Eight member names are registered as read-write. DispatchCall
 * handles one text getter and one text setter itself and forwards every other name to the base
 * binder.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class HktOperators : BaseMemberBinder
    {
        static HktOperators()
        {
            targetType = typeof(HktTarget);
        }

        public override void RegisterOperations()
        {
            RegisterMember(StringTable.Lookup(-1426150259), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427999107), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427430186), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427144209), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427999637), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427503291), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427998415), Arity.ReadWrite);
            RegisterMember(StringTable.Lookup(-1427161195), Arity.ReadWrite);
        }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type GetTargetType()
        {
            return targetType;
        }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type GetBaseType()
        {
            return RootObjectBinder.ObjectType;
        }

    protected override CallResult DispatchCall(string a, CallResult b, CallResult[] c)
        {
            // The called value is cast to TextValue, not HktTarget, before any name check, so
            // every call through this binder needs a TextValue.
            TextValue d = (TextValue)b.GetValue();
            // These getter and setter name keys are the same ones FovOperators uses for its
            // primary getter and setter.
            if (a == StringTable.Lookup(-1426150211) || a == StringTable.Lookup(-1427644914))
            {
                return FromValue(d.GetText());
            }
            if (a == StringTable.Lookup(-1426150231) || a == StringTable.Lookup(-1427644866))
            {
                // Only c[0] is read, so at least one argument is needed; unlike FovOperators,
                // which returns the assigned value, a set here yields Undefined().
                d.SetText(c[0].ToString());
                return Undefined();
            }
            return base.DispatchCall(a, b, c);
        }
    }
