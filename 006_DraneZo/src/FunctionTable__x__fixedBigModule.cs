/*
 * Builds the member table of an object-like binding and supplies the native handlers behind it.
 * CreateDescriptors installs the function source fgmm and eleven handler functions, one pair of
 * which shares a single computed entry. Most handlers resolve the receiver with KeyResolver.bxub,
 * read arguments through ArgumentHelper.happ and turn the key argument into a key with
 * KeyResolver.bxtx. They look up own descriptors with __nc0be736bf55cc37027f88da5, where
 * Binding.ehwm marks an absent member. Separately, every member resolved or updated through this
 * table is classified into fgmn before the base class handles it.
 */
using System;

internal sealed partial class FunctionTable : BaseBinding
{
    internal FunctionTable(BindingContext context, Scope scope, FunctionSource functionSource) : base(context, scope)
    {
        fgmm = functionSource;
    }

    protected override void CreateDescriptors()
    {
        // The capacity of 12 equals the number of entries filled in below.
        DescriptorSet descriptors = new DescriptorSet(12, false);
        descriptors[(PropertyKey)StringTable.Lookup(-1427970319)] = new Binding(fgmm, (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1426195539)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1426195539), new Func<ScriptValue, ScriptValue[], ScriptValue>(DefineGetter), 2, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1426195516)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1426195516), new Func<ScriptValue, ScriptValue[], ScriptValue>(DefineSetter), 2, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1428082222)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1428082222), new Func<ScriptValue, ScriptValue[], ScriptValue>(LookupGetter), 1, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1428082231)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1428082231), new Func<ScriptValue, ScriptValue[], ScriptValue>(LookupSetter), 1, (ValueFlags)16), (ValueFlags)20);
        // This key holds one computed binding that pairs GetPrototype as reader with SetPrototype
        // as writer, each under its own function name. It uses the flags false and true instead of
        // the (ValueFlags)20 used for the other entries.
        descriptors[(PropertyKey)StringTable.Lookup(-1426161638)] = new ComputedBinding(new NativeFunction(agnf(), StringTable.Lookup(-1426195469), new Func<ScriptValue, ScriptValue[], ScriptValue>(GetPrototype), 0, (ValueFlags)16), new NativeFunction(agnf(), StringTable.Lookup(-1426195473), new Func<ScriptValue, ScriptValue[], ScriptValue>(SetPrototype), 0, (ValueFlags)16), false, true);
        descriptors[(PropertyKey)StringTable.Lookup(-1427968981)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1427968981), new Func<ScriptValue, ScriptValue[], ScriptValue>(DescribeObject), 0, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1427968934)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1427968934), new Func<ScriptValue, ScriptValue[], ScriptValue>(DescribeLocal), 0, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1427968377)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1427968377), new Func<ScriptValue, ScriptValue[], ScriptValue>(ValueOf), 0, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1428082356)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1428082356), new Func<ScriptValue, ScriptValue[], ScriptValue>(HasOwnMember), 1, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1428082311)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1428082311), new Func<ScriptValue, ScriptValue[], ScriptValue>(IsPrototypeOf), 1, (ValueFlags)16), (ValueFlags)20);
        descriptors[(PropertyKey)StringTable.Lookup(-1428082283)] = new Binding(new NativeFunction(agnf(), StringTable.Lookup(-1428082283), new Func<ScriptValue, ScriptValue[], ScriptValue>(IsMemberEnumerable), 1, (ValueFlags)16), (ValueFlags)20);
        agno(descriptors);
    }

    public override bool ResolveMember(ScriptValue property, Binding binding)
    {
        // The key is classified before the base lookup, so fgmn records it whatever resolution
        // returns.
        TrackChange(property);
        return base.ResolveMember(property, binding);
    }

    protected internal override void UpdateMember(ScriptValue property, Binding binding)
    {
        TrackChange(property);
        base.UpdateMember(property, binding);
    }

    /// <summary>
    /// Calls agof first, then ORs one flag into fgmn: 4 when NumericHelper.grkp reads the key as an
    /// unsigned index, otherwise 2 when ValueChecker.fryo accepts it, otherwise 1. Flags only
    /// accumulate here; for example, touching an index key and then a key that fryo rejects leaves
    /// 4|1, which is 5.
    /// </summary>
    private void TrackChange(ScriptValue property)
    {
        agof();
        uint index;
        if (NumericHelper.grkp(property, out index))
        {
            fgmn |= (FunctionFlags)4;
            return;
        }
        fgmn = fgmn | (ValueChecker.fryo(property) ? (FunctionFlags)2 : (FunctionFlags)1);
    }

    private ScriptValue DefineGetter(ScriptValue thisObject, ScriptValue[] arguments)
    {
        var target = KeyResolver.bxub(ehhl, thisObject);
        var name = ArgumentHelper.happ(arguments, 0);
        var getter = ArgumentHelper.happ(arguments, 1);
        // A getter that fails the __na2fac0e9613c4fc78d59bd89 check is reported through
        // ErrorReporter.haot, with the same message DefineSetter uses.
        if (!getter.__na2fac0e9613c4fc78d59bd89())
        {
            ErrorReporter.haot(ehhl, StringTable.Lookup(-1426195429));
        }
        // The stored ComputedBinding has this getter and a null setter, with both flags true.
        var descriptor = new ComputedBinding(getter, null, true, true);
        var key = KeyResolver.bxtx(name);
        target.agod(key, descriptor);
        return ScriptValue.eovj;
    }

    private ScriptValue DefineSetter(ScriptValue thisObject, ScriptValue[] arguments)
    {
        var target = KeyResolver.bxub(ehhl, thisObject);
        var name = ArgumentHelper.happ(arguments, 0);
        var setter = ArgumentHelper.happ(arguments, 1);
        if (!setter.__na2fac0e9613c4fc78d59bd89())
        {
            ErrorReporter.haot(ehhl, StringTable.Lookup(-1426195429));
        }
        // This mirrors DefineGetter, except that the new binding's getter slot is null and only
        // the setter is filled.
        var descriptor = new ComputedBinding(null, setter, true, true);
        var key = KeyResolver.bxtx(name);
        target.agod(key, descriptor);
        return ScriptValue.eovj;
    }

    /// <summary>
    /// Walks up from the receiver through __n6598a18f32cd6dc24c67ab60, the link GetPrototype also
    /// returns, and stops at the first object with an own descriptor for the key. If that
    /// descriptor passes ehxg, its getter is returned, or eovj when it has none. Any other
    /// descriptor yields eovj without searching further, so a plain member on a nearer object hides
    /// an accessor further up; reaching the end of the chain also gives eovj.
    /// </summary>
    private ScriptValue LookupGetter(ScriptValue thisObject, ScriptValue[] arguments)
    {
        var current = KeyResolver.bxub(ehhl, thisObject);
        var key = KeyResolver.bxtx(ArgumentHelper.happ(arguments, 0));
        do
        {
            var descriptor = current.__nc0be736bf55cc37027f88da5(key);
            if (descriptor != Binding.ehwm)
            {
                if (descriptor.ehxg())
                {
                    return descriptor.__n018e6221cda17981dbf5a61a() ?? ScriptValue.eovj;
                }
                return ScriptValue.eovj;
            }
            current = current.__n6598a18f32cd6dc24c67ab60();
        } while (current != null);

        return ScriptValue.eovj;
    }

    /// <summary>
    /// Uses the same walk as LookupGetter but returns the setter half of the first matching
    /// descriptor.
    /// </summary>
    private ScriptValue LookupSetter(ScriptValue thisObject, ScriptValue[] arguments)
    {
        var current = KeyResolver.bxub(ehhl, thisObject);
        var key = KeyResolver.bxtx(ArgumentHelper.happ(arguments, 0));
        do
        {
            var descriptor = current.__nc0be736bf55cc37027f88da5(key);
            if (descriptor != Binding.ehwm)
            {
                if (descriptor.ehxg())
                {
                    return descriptor.__nc4d0c496bb458f5a13218722() ?? ScriptValue.eovj;
                }
                return ScriptValue.eovj;
            }
            current = current.__n6598a18f32cd6dc24c67ab60();
        } while (current != null);

        return ScriptValue.eovj;
    }

    /// <summary>
    /// Reads the first argument, so calling it with no arguments checks the undefined key.
    /// </summary>
    private ScriptValue IsMemberEnumerable(ScriptValue thisObject, ScriptValue[] arguments)
    {
        var key = KeyResolver.bxtx(ArgumentHelper.happ(arguments, 0));
        var descriptor = KeyResolver.bxub(ehhl, thisObject).__nc0be736bf55cc37027f88da5(key);
        // Only the receiver's own descriptor counts. A missing one gives Arguments.hban; otherwise
        // the descriptor's ehwp() result is returned.
        if (descriptor == Binding.ehwm)
        {
            return Arguments.hban;
        }
        return descriptor.ehwp();
    }

    private ScriptValue ValueOf(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // Returns the receiver as resolved by KeyResolver.bxub, not the raw thisObject.
        return KeyResolver.bxub(ehhl, thisObject);
    }

    /// <summary>
    /// Values that fail ValueChecker.fryh give Arguments.hban at once. The loop calls agng() before
    /// its first comparison, so the value itself is never matched, only the objects above it. For
    /// example, in a chain v to p to q, a receiver equal to q yields hbao after two steps, and hban
    /// results once agng() returns null.
    /// </summary>
    private ScriptValue IsPrototypeOf(ScriptValue thisObject, ScriptValue[] arguments)
    {
        var value = ArgumentHelper.happ(arguments, 0);
        if (!ValueChecker.fryh(value))
        {
            return Arguments.hban;
        }
        var current = ValueChecker.frys(value);
        var target = KeyResolver.bxub(ehhl, thisObject);
        do
        {
            current = current.agng();
            if (current == null)
            {
                return Arguments.hban;
            }
        } while (target != current);

        return Arguments.hbao;
    }

    private ScriptValue DescribeLocal(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // Passes to agot the key under which CreateDescriptors registers DescribeObject, together
        // with an empty argument list; the caller's arguments are ignored.
        return agot(thisObject, StringTable.Lookup(-1427968981), Array.Empty<ScriptValue>());
    }

    /// <summary>
    /// Receivers accepted by frya or by fryn get fixed strings without being resolved. For any
    /// other receiver, its Keys.bdgp member is read, and if that value fails fryi a fallback is
    /// chosen in this order. The first is one string when __n5a3ad1258e02592f575ccfa1 holds, and
    /// the second is another string when the object passes the __na2fac0e9613c4fc78d59bd89 check.
    /// Otherwise the text of SystemTypes.Object is used for a ScriptFunction, or the text of agnj()
    /// for anything else. The result is wrapped between a prefix string and a suffix string.
    /// </summary>
    internal ScriptValue DescribeObject(ScriptValue thisObject, ScriptValue[] arguments)
    {
        if (ValueChecker.frya(thisObject))
        {
            return (ScriptValue)StringTable.Lookup(-1426195400);
        }
        if (ValueChecker.fryn(thisObject))
        {
            return (ScriptValue)StringTable.Lookup(-1426195375);
        }
        var target = KeyResolver.bxub(ehhl, thisObject);
        var isArray = target.__n5a3ad1258e02592f575ccfa1();
        var value = target.eovw((ScriptValue)Keys.bdgp);
        if (!ValueChecker.fryi(value))
        {
            if (isArray)
            {
                value = (ScriptValue)StringTable.Lookup(-1427925934);
            }
            else if (target.__na2fac0e9613c4fc78d59bd89())
            {
                value = (ScriptValue)StringTable.Lookup(-1427410933);
            }
            else
            {
                value = (ScriptValue)(target is ScriptFunction ? SystemTypes.Object : target.agnj()).ToString();
            }
        }
        return (ScriptValue)(StringTable.Lookup(-1428082208) + value + StringTable.Lookup(-1427167091));
    }

    private ScriptValue HasOwnMember(ScriptValue thisObject, ScriptValue[] arguments)
    {
        var key = KeyResolver.bxtx(ArgumentHelper.happ(arguments, 0));
        // Only own descriptors count, so a key found only further up the chain yields false; the
        // bool converts to a ScriptValue on return.
        return KeyResolver.bxub(ehhl, thisObject).__nc0be736bf55cc37027f88da5(key) != Binding.ehwm;
    }

    private ScriptValue GetPrototype(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // An object with no link returns ScriptValue.eovk rather than null.
        return KeyResolver.bxub(ehhl, thisObject).__n6598a18f32cd6dc24c67ab60() ?? ScriptValue.eovk;
    }

    private ScriptValue SetPrototype(ScriptValue thisObject, ScriptValue[] arguments)
    {
        // Uses KeyResolver.bxue with agnb, unlike the bxub(ehhl, …) resolution in the other
        // handlers, and discards its result.
        KeyResolver.bxue(agnb, thisObject);
        var value = ArgumentHelper.happ(arguments, 0);
        // Because && binds tighter than ||, the method returns eovj without changes when the value
        // fails both fryh and fryn, or when the receiver is not a ScriptObject.
        if (!ValueChecker.fryh(value) && !ValueChecker.fryn(value) || !(thisObject is ScriptObject))
        {
            return ScriptValue.eovj;
        }
        if (!(thisObject as ScriptObject).__n1f22f2a0f6c33535964a24af(value))
        {
            ErrorReporter.haot(ehhl, StringTable.Lookup(-1426195379));
        }
        return ScriptValue.eovj;
    }
}
