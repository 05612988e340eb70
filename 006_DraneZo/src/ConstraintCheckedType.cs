/*
 * Wraps a target value and, for most operations (reading, setting, assigning, removing, listing
 * keys, prototype lookup, calls and combines), first asks TryInvokeTrap for a same-named function
 * on the handler; if the handler has none, the operation goes straight to the target. When a
 * handler function does run, its result is checked against the target's current state through
 * GetInfo, IsFrozen and dord, and any mismatch is reported through ErrorReporter.bvpl. Each trap
 * lookup first passes EnsureHandler, so a null handler is reported before anything is forwarded.
 * Trap names come from static StringValue fields built from the string table.
 */
using System.Collections.Generic;

/// <summary>
/// Forwards operations on a target object to handler functions and checks their results.
/// </summary>
internal sealed class ConstraintCheckedType : ResultValue2, IPathCombiner, IFunctionApplier
{
    /// <summary>
    /// Object that every operation forwards to; only ResolveSymbol checks it for null, through
    /// EnsureTarget, while the other members use it directly.
    /// </summary>
    internal ResultValue2 target;
    /// <summary>
    /// Object whose properties supply the trap functions; both fields are internal and not
    /// readonly, so code outside the constructor can replace them, and EnsureHandler reports when
    /// this one is null.
    /// </summary>
    internal ResultValue2 handler;
    /// <summary>
    /// Captured once from target.IsReferenceValue() at construction; IsCached returns it and
    /// ToString reads it, so a later change to target does not update it.
    /// </summary>
    private readonly bool isReference;

    /// <summary>
    /// Takes the base's second argument from target.dorg() and marks the value as an object; target
    /// must be non-null here, because both the base call and IsReferenceValue dereference it.
    /// </summary>
    public ConstraintCheckedType(EvaluationContext2 context, ResultValue2 target, ResultValue2 handler)
        : base(context, target.dorg(), JsTypeFlags2.Object)
    {
        this.target = target;
        this.handler = handler;
        isReference = target.IsReferenceValue();
    }

    /// <summary>
    /// Names looked up on the handler, one per forwarded operation; BypassKey is not a trap but a
    /// key that ResolveSymbol compares against to skip its trap.
    /// </summary>
    private static readonly StringValue ApplyTrapName = new StringValue(StringTable2.GetString2(2121420401));
    private static readonly StringValue ResolveSymbolTrapName = new StringValue(StringTable2.GetString2(2122181234));
    private static readonly StringValue BindTrapName = new StringValue(StringTable2.GetString2(2122052479));
    private static readonly StringValue IsEmptyTrapName = new StringValue(StringTable2.GetString2(2121121524));
    private static readonly StringValue IsFrozenTrapName = new StringValue(StringTable2.GetString2(2121121482));
    private static readonly StringValue AssignTrapName = new StringValue(StringTable2.GetString2(2121407273));
    private static readonly StringValue RemoveTrapName = new StringValue(StringTable2.GetString2(2121119528));
    private static readonly StringValue GetInfoTrapName = new StringValue(StringTable2.GetString2(2121121315));
    private static readonly StringValue IsNullValueTrapName = new StringValue(StringTable2.GetString2(2122052469));
    private static readonly StringValue PrototypeTrapName = new StringValue(StringTable2.GetString2(2121407284));
    private static readonly StringValue ContainsTrapName = new StringValue(StringTable2.GetString2(2121118013));
    private static readonly StringValue GetSymbolsTrapName = new StringValue(StringTable2.GetString2(2121119517));
    private static readonly StringValue CombineTrapName = new StringValue(StringTable2.GetString2(2121119499));
    private static readonly StringValue BypassKey = new StringValue(StringTable2.GetString2(2121118807));
    private static readonly StringValue TypeCheckTrapName = new StringValue(StringTable2.GetString2(2121107530));

    /// <summary>
    /// Passes the target, the this value and the arguments converted through ggyb to the apply
    /// trap; without a trap the call goes to the target, which must itself implement
    /// IFunctionApplier or an error naming the target is reported.
    /// </summary>
    ScriptValue IFunctionApplier.Apply(ScriptValue thisValue, ScriptValue[] arguments)
    {
        ScriptValue[] trapArguments = new ScriptValue[] { target, thisValue, dora.fvnw().ezoz().feyr().ggyb(arguments) };
        ScriptValue result;
        if (TryInvokeTrap(ApplyTrapName, trapArguments, out result))
        {
            return result;
        }
        IFunctionApplier applier = target as IFunctionApplier;
        if (applier == null)
        {
            ErrorReporter.bvpl(dora.fvnw(), target?.ToString() + StringTable2.GetString2(2121421837));
        }
        return applier.Apply(thisValue, arguments);
    }

    /// <summary>
    /// Builds a list value from the raw arguments with ggxy, then offers target, that list and
    /// newTarget to the combine trap; a trap result that is not a ResultValue2 is reported.
    /// </summary>
    ResultValue2 IPathCombiner.Combine(ScriptValue[] arguments, ScriptValue newTarget)
    {
        ResultValue2 argumentList = dora.fvnw().ezoz().feyr().ggxy(arguments, (ScriptValue)dora.fvnw().ezoz().feyr());
        ScriptValue result;
        if (!TryInvokeTrap(CombineTrapName, new ScriptValue[] { target, argumentList, newTarget }, out result))
        {
            // Without a trap, the target must implement IPathCombiner itself and receives the
            // original arguments, not the built list.
            IPathCombiner combiner = target as IPathCombiner;
            if (combiner == null)
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
            return combiner.Combine(arguments, newTarget);
        }
        ResultValue2 created = result as ResultValue2;
        if ((object)created == null)
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        return created;
    }

    /// <summary>
    /// Only checks that a handler exists before delegating to the target; no trap is invoked, yet a
    /// null handler is still reported.
    /// </summary>
    public override bool __n211fbd706a1cdce2c11f9e42()
    {
        EnsureHandler(TypeCheckTrapName);
        return target.__n211fbd706a1cdce2c11f9e42();
    }

    /// <summary>
    /// True when the target answers true, or when the handler has a combine trap that implements
    /// IPathCombiner; unlike other members it tolerates a null target or handler and then answers
    /// false.
    /// </summary>
    internal override bool __n17cffd6c90cfea5601cb2ef8()
    {
        if (target != null && target.__n17cffd6c90cfea5601cb2ef8())
        {
            return true;
        }
        if (handler != null)
        {
            ScriptValue trap;
            if (handler.doru(CombineTrapName, out trap) && trap is IPathCombiner)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads key through the trap, then checks the result against the target's info for key: a
    /// different instance is reported when info.dfzo() holds and both dfze and dfza are false, and
    /// a result that fails edpf is reported when the info is dfzn without dfze and its
    /// __n186f45e6d87d7130f2e080de value passes edpf.
    /// </summary>
    public override ScriptValue ResolveSymbol(ScriptValue key, ScriptValue receiver)
    {
        EnsureTarget(key);
        ResultValue2 checkedTarget = target;
        ScriptValue result;
        // BypassKey skips the trap and reads straight from the target; the trap receives the key
        // after ValueConverter.crgd, while the target is read with the raw key.
        if (key == (ScriptValue)BypassKey || !TryInvokeTrap(ResolveSymbolTrapName, new ScriptValue[] { checkedTarget, ValueConverter.crgd(key), receiver }, out result))
        {
            return checkedTarget.GetPropertyWithReceiver(key, receiver);
        }
        // When the target has no info for key (the dfyt sentinel), the trap result is returned
        // unchecked.
        ValueWrapper2 info = checkedTarget.GetInfo(key);
        if ((object)info != (object)ValueWrapper2.dfyt)
        {
            if (info.dfzo() && !info.dfze() && !info.dfza() && (object)result != (object)info.dfyv)
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
            if (info.__n186f45e6d87d7130f2e080de() != null && info.dfzn() && !info.dfze() && ValueChecks.edpf(info.__n186f45e6d87d7130f2e080de()) && !ValueChecks.edpf(result))
            {
                ErrorReporter.bvpl(dora.fvnw(), string.Format(StringTable2.GetString2(2121119611), key, result));
            }
        }
        return result;
    }

    /// <summary>
    /// The trap result becomes a list of string or symbol keys that must hold no duplicates and
    /// must include every target key whose info is not dfyt and lacks dfze; unless
    /// target.IsFrozen() is true, it must also include every other target key and nothing extra.
    /// The types argument is used only on the untrapped path.
    /// </summary>
    public override List<ScriptValue> GetSymbols(JsTypeFlags types = JsTypeFlags.String | JsTypeFlags.Symbol)
    {
        ScriptValue trapResult;
        if (!TryInvokeTrap(GetSymbolsTrapName, new ScriptValue[] { target }, out trapResult))
        {
            return target.GetSymbols(types);
        }
        List<ScriptValue> keys = new List<ScriptValue>(ExpressionFunctionLibrary.ResolveArguments(dora.fvnw(), trapResult, JsTypeFlags.String | JsTypeFlags.Symbol));
        // Duplicates show as a size gap between the list and a set of the same keys, e.g. [a, b,
        // a] gives 3 against 2.
        if (keys.Count != new HashSet<ScriptValue>(keys).Count)
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        bool frozen = target.IsFrozen();
        List<ScriptValue> targetKeys = target.GetSymbols(JsTypeFlags.String | JsTypeFlags.Symbol);
        List<ScriptValue> configurableKeys = new List<ScriptValue>();
        List<ScriptValue> nonConfigurableKeys = new List<ScriptValue>();
        // A key whose info exists and lacks dfze goes to nonConfigurableKeys; a key with no info
        // or with dfze goes to configurableKeys.
        foreach (ScriptValue targetKey in targetKeys)
        {
            ValueWrapper2 info = target.GetInfo(targetKey);
            if ((object)info != (object)ValueWrapper2.dfyt && !info.dfze())
            {
                nonConfigurableKeys.Add(targetKey);
            }
            else
            {
                configurableKeys.Add(targetKey);
            }
        }
        // Each required key is removed from the set once, so a failed Remove means the trap left
        // that key out.
        HashSet<ScriptValue> uncheckedKeys = new HashSet<ScriptValue>(keys);
        for (int i = 0; i < nonConfigurableKeys.Count; i++)
        {
            if (!uncheckedKeys.Remove(nonConfigurableKeys[i]))
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
        }
        // When target.IsFrozen() is true, keys from configurableKeys may be missing and extra keys
        // are accepted.
        if (frozen)
        {
            return keys;
        }
        for (int i = 0; i < configurableKeys.Count; i++)
        {
            if (!uncheckedKeys.Remove(configurableKeys[i]))
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
        }
        // Whatever is left was returned by the trap but is no target key, e.g. trap [a, x] against
        // target [a] leaves x.
        if (uncheckedKeys.Count > 0)
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        return keys;
    }

    /// <summary>
    /// The trap must return an object or an edpf value. An edpf result means no info and is
    /// accepted when the target has none, or when the target's info has dfze and target.IsFrozen()
    /// is true. An object result is turned into a descriptor, completed with defaults and checked
    /// by IsCompatibleDescriptor against the current info.
    /// </summary>
    public override ValueWrapper2 GetInfo(ScriptValue key)
    {
        ScriptValue trapResult;
        if (!TryInvokeTrap(GetInfoTrapName, new ScriptValue[] { target, ValueConverter.crgd(key) }, out trapResult))
        {
            return target.GetInfo(key);
        }
        if (!trapResult.IsObject() && !ValueChecks.edpf(trapResult))
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        ValueWrapper2 current = target.GetInfo(key);
        if (ValueChecks.edpf(trapResult))
        {
            if ((object)current == (object)ValueWrapper2.dfyt)
            {
                return current;
            }
            if (!current.dfze() || !target.IsFrozen())
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
            return ValueWrapper2.dfyt;
        }
        bool frozen = target.IsFrozen();
        ValueWrapper2 descriptor = ValueWrapper2.dfzl(dora.fvnw(), trapResult);
        CompleteDescriptor(descriptor);
        if (!IsCompatibleDescriptor(frozen, descriptor, current))
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        // A descriptor without dfze needs current info that exists and also lacks dfze; if it also
        // has dfzc set without dfza, current info with dfza is reported.
        if (!descriptor.dfze())
        {
            if ((object)current == (object)ValueWrapper2.dfyt || current.dfze())
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
            if (descriptor.dfzc() && !descriptor.dfza() && current.dfza())
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
        }
        return descriptor;
    }

    /// <summary>
    /// Fills unset fields with defaults in place: with dfzp or dfzo, a null dfzi value becomes
    /// Undefined and dfzb becomes false when dfzc is unset; otherwise both Binding slots become
    /// Undefined when null. In both cases dfyx and dfzf become false when dfyy and dfzg report them
    /// unset.
    /// </summary>
    private void CompleteDescriptor(ValueWrapper2 descriptor)
    {
        if (descriptor.dfzp() || descriptor.dfzo())
        {
            descriptor.dfzj(descriptor.dfzi() ?? ScriptValue.Undefined);
            if (!descriptor.dfzc())
            {
                descriptor.dfzb(false);
            }
        }
        else
        {
            // This cast needs the descriptor to be a Binding instance; any other type throws
            // InvalidCastException.
            Binding binding = (Binding)(object)descriptor;
            binding.akdr(binding.__n186f45e6d87d7130f2e080de() ?? ScriptValue.Undefined);
            binding.akds(binding.__n5e093bb0ac660c8053c17958() ?? ScriptValue.Undefined);
        }
        if (!descriptor.dfyy())
        {
            descriptor.dfyx(false);
        }
        if (!descriptor.dfzg())
        {
            descriptor.dfzf(false);
        }
    }

    /// <summary>
    /// A trap result that crfd treats as false returns false with no checks. After a true result, a
    /// dfzo entry lacking dfze and dfza must hold the same value, and a dfzn entry lacking dfze
    /// must not have an edpf value in its __n5e093bb0ac660c8053c17958 slot.
    /// </summary>
    public override bool Bind(ScriptValue key, ScriptValue value, ScriptValue receiver)
    {
        ScriptValue result;
        if (!TryInvokeTrap(BindTrapName, new ScriptValue[] { target, ValueConverter.crgd(key), value, receiver }, out result))
        {
            // Untrapped, the write goes to target.TrySetProperty with the same receiver.
            return target.TrySetProperty(key, value, receiver);
        }
        if (!ValueConverter.crfd(result))
        {
            return false;
        }
        ValueWrapper2 info = target.GetInfo(key);
        if ((object)info != (object)ValueWrapper2.dfyt)
        {
            if (info.dfzo() && !info.dfze() && !info.dfza() && info.dfzi() != value)
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
            if (info.dfzn() && !info.dfze() && info.__n5e093bb0ac660c8053c17958() != null && ValueChecks.edpf(info.__n5e093bb0ac660c8053c17958()))
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
        }
        return true;
    }

    public override bool Assign(ScriptValue key, ValueWrapper2 descriptor)
    {
        // The trap gets the descriptor converted by ValueWrapper2.dfzm, while the untrapped path
        // passes the original descriptor object to target.Assign.
        ScriptValue[] trapArguments = new ScriptValue[] { target, ValueConverter.crgd(key), ValueWrapper2.dfzm(dora, descriptor, true) };
        ScriptValue result;
        if (!TryInvokeTrap(AssignTrapName, trapArguments, out result))
        {
            return target.Assign(key, descriptor);
        }
        if (!ValueConverter.crfd(result))
        {
            return false;
        }
        ValueWrapper2 current = target.GetInfo(key);
        bool frozen = target.IsFrozen();
        // True when the descriptor has dfzg set but not dfze; it is checked in both branches
        // below.
        bool settingNonConfigurable = descriptor.dfzg() && !descriptor.dfze();
        if ((object)current == (object)ValueWrapper2.dfyt)
        {
            // With no current info, success is accepted only if target.IsFrozen() is true and
            // settingNonConfigurable is false; | evaluates both sides, which has no effect on the
            // result here.
            if (!frozen | settingNonConfigurable)
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
        }
        else
        {
            // With current info, the descriptor must be compatible, a current dfze entry cannot
            // pair with settingNonConfigurable, and a current dfzo entry with dfza but not dfze
            // rejects a descriptor that sets dfzc with dfza false.
            if (!IsCompatibleDescriptor(frozen, descriptor, current))
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
            if (current.dfze() & settingNonConfigurable)
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
            if (current.dfzo() && !current.dfze() && current.dfza() && descriptor.dfzc() && !descriptor.dfza())
            {
                ErrorReporter.bvpl(dora.fvnw(), null);
            }
        }
        return true;
    }

    /// <summary>
    /// Delegates to ResultValue2.dorz with a null first argument and StringValue.Empty, passing the
    /// frozen flag and both descriptors.
    /// </summary>
    private static bool IsCompatibleDescriptor(bool frozen, ValueWrapper2 descriptor, ValueWrapper2 current)
    {
        return ResultValue2.dorz(null, StringValue.Empty, frozen, descriptor, current);
    }

    /// <summary>
    /// A true trap answer is returned unchecked; a false one is reported when the target has info
    /// for key unless that info has dfze and target.IsFrozen() is true.
    /// </summary>
    public override bool IsNullValue(ScriptValue key)
    {
        ScriptValue result;
        if (!TryInvokeTrap(IsNullValueTrapName, new ScriptValue[] { target, ValueConverter.crgd(key) }, out result))
        {
            return target.IsNullValue(key);
        }
        bool found = ValueConverter.crfd(result);
        if (!found)
        {
            ValueWrapper2 info = target.GetInfo(key);
            if ((object)info != (object)ValueWrapper2.dfyt)
            {
                if (!info.dfze())
                {
                    ErrorReporter.bvpl(dora.fvnw(), null);
                }
                if (!target.IsFrozen())
                {
                    ErrorReporter.bvpl(dora.fvnw(), null);
                }
            }
        }
        return found;
    }

    /// <summary>
    /// A true trap result passes unchecked once the target has no info for key; if info remains, it
    /// must have dfze and target.IsFrozen() must be true.
    /// </summary>
    public override bool Remove(ScriptValue key)
    {
        ScriptValue result;
        if (!TryInvokeTrap(RemoveTrapName, new ScriptValue[] { target, ValueConverter.crgd(key) }, out result))
        {
            return target.Remove(key);
        }
        if (!ValueConverter.crfd(result))
        {
            return false;
        }
        ValueWrapper2 info = target.GetInfo(key);
        if ((object)info == (object)ValueWrapper2.dfyt)
        {
            return true;
        }
        if (!info.dfze())
        {
            ErrorReporter.bvpl(dora.fvnw(), string.Format(StringTable2.GetString2(2121119285), key));
        }
        if (!target.IsFrozen())
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        return true;
    }

    /// <summary>
    /// A true trap answer is reported when target.IsFrozen() is true; a false answer passes
    /// unchecked.
    /// </summary>
    public override bool IsEmpty()
    {
        ScriptValue result;
        if (!TryInvokeTrap(IsEmptyTrapName, new ScriptValue[] { target }, out result))
        {
            return target.IsEmpty();
        }
        bool empty = ValueConverter.crfd(result);
        if (empty && target.IsFrozen())
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        return empty;
    }

    /// <summary>
    /// The trap answer must equal the target's own IsFrozen(), which is read after the trap has
    /// run.
    /// </summary>
    public override bool IsFrozen()
    {
        ScriptValue result;
        if (!TryInvokeTrap(IsFrozenTrapName, new ScriptValue[] { target }, out result))
        {
            return target.IsFrozen();
        }
        bool frozen = ValueConverter.crfd(result);
        if (frozen != target.IsFrozen())
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        return frozen;
    }

    /// <summary>
    /// The trap must return an object or an edpq value, which is then cast to ResultValue2. When
    /// target.IsFrozen() is true any such result passes; otherwise it must be the very instance
    /// target.dord() returns.
    /// </summary>
    protected internal override ResultValue2 __nbf6bbbe1e956e3d346a21648()
    {
        ScriptValue result;
        if (!TryInvokeTrap(PrototypeTrapName, new ScriptValue[] { target }, out result))
        {
            return target.dord();
        }
        if (!result.IsObject() && !ValueChecks.edpq(result))
        {
            ErrorReporter.bvpl(dora.fvnw(), StringTable2.GetString2(2121119308));
        }
        if (target.IsFrozen())
        {
            return (ResultValue2)result;
        }
        if ((object)result != (object)target.dord())
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        return (ResultValue2)result;
    }

    /// <summary>
    /// A false trap answer returns false unchecked; a true one passes when target.IsFrozen() is
    /// true, and otherwise value must be the very instance target.dord() returns.
    /// </summary>
    public override bool Contains(ScriptValue value)
    {
        ScriptValue result;
        if (!TryInvokeTrap(ContainsTrapName, new ScriptValue[] { target, value }, out result))
        {
            return target.Contains(value);
        }
        if (!ValueConverter.crfd(result))
        {
            return false;
        }
        if (target.IsFrozen())
        {
            return true;
        }
        if ((object)value != (object)target.dord())
        {
            ErrorReporter.bvpl(dora.fvnw(), null);
        }
        return true;
    }

    /// <summary>
    /// Returns the flag captured in the constructor rather than asking the target again.
    /// </summary>
    internal override bool IsCached()
    {
        return isReference;
    }

    /// <summary>
    /// Returns false with result Undefined when the handler's property for name passes edpg.
    /// Otherwise that property must implement IFunctionApplier and is called with the handler as
    /// this and the given arguments, and the method returns true.
    /// </summary>
    private bool TryInvokeTrap(ScriptValue name, ScriptValue[] arguments, out ScriptValue result)
    {
        EnsureHandler(name);
        // Set before the lookup so the false path still hands callers a defined value.
        result = ScriptValue.Undefined;
        if (handler != null)
        {
            ScriptValue trap = handler.GetProperty(name);
            if (!ValueChecks.edpg(trap))
            {
                IFunctionApplier applier = trap as IFunctionApplier;
                if (applier == null)
                {
                    ErrorReporter.bvpl(dora.fvnw(), string.Format(StringTable2.GetString2(2121119475), handler, name, target));
                }
                result = applier.Apply(handler, arguments);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Both guards format the same message with the operation name; EnsureTarget is used only by
    /// ResolveSymbol.
    /// </summary>
    private void EnsureHandler(ScriptValue name)
    {
        if ((object)handler == null)
        {
            ErrorReporter.bvpl(dora.fvnw(), string.Format(StringTable2.GetString2(2121115963), name));
        }
    }

    private void EnsureTarget(ScriptValue name)
    {
        if ((object)target == null)
        {
            ErrorReporter.bvpl(dora.fvnw(), string.Format(StringTable2.GetString2(2121115963), name));
        }
    }

    /// <summary>
    /// Returns a fixed table string when IsCached is true instead of the base text.
    /// </summary>
    public override string ToString()
    {
        if (IsCached())
        {
            return StringTable2.GetString2(2121106440);
        }
        return base.ToString();
    }
}
