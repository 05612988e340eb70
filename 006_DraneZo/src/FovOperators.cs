/*
 * Exposes FovTarget to scripts. Four member names are registered as read-write, and DispatchCall
 * maps call names onto the target's primary, secondary and tertiary getters and setters, passing
 * any other name to the base binder. Unlike the binders built on BaseMemberBinder, this one
 * derives from BaseObjectBinder. It expects the called value to be a FovTarget.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class FovOperators : BaseObjectBinder
    {
        static FovOperators()
        {
            targetType = typeof(FovTarget);
        }

      public override void RegisterOperations()
        {
            RegisterMember(StringTable.Lookup(-1426150259), Arity.ReadWrite);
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

    /// <summary>
    /// The value is cast to FovTarget before any name is compared, so even names that go on to the
    /// base dispatch need a FovTarget value.
    /// </summary>
    protected override CallResult DispatchCall(string a, CallResult b, CallResult[] c)
        {
            // Getter names return right away; a setter returns the assigned value, and any other
            // name goes to the base call.
            FovTarget d = (FovTarget)b.GetValue();
            // The primary getter and the primary setter each answer to two names, while secondary
            // and tertiary answer to one each; getters never read the argument array.
            if (a == StringTable.Lookup(-1426150211) || a == StringTable.Lookup(-1427644914))
            {
                return FromValue(d.GetPrimary());
            }
            if (a == StringTable.Lookup(-1426150203))
            {
                return FromValue(d.GetSecondary());
            }
            if (a == StringTable.Lookup(-1426150151))
            {
                return FromValue(d.GetTertiary());
            }
            if (a == StringTable.Lookup(-1426150231) || a == StringTable.Lookup(-1427644866))
            {
                // A setter reads only c[0] and stores its string form, so a setter call needs at
                // least one argument and ignores any others.
                d.SetPrimary(c[0].ToString());
            }
            else if (a == StringTable.Lookup(-1426150197))
            {
                d.SetSecondary(c[0].ToString());
            }
            else if (a == StringTable.Lookup(-1426150165))
            {
                d.SetTertiary(c[0].ToString());
            }
            else
            {
                // Any other member name goes to the base dispatch.
                return base.DispatchCall(a, b, c);
            }
            // A successful set yields the assigned value.
            return c[0];
        }
    }
