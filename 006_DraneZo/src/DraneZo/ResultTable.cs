/*
 * Exposes a fixed set of names as a script object that has no prototype and cannot be extended,
 * reading each value from the owning ExpressionBase2 at the time of access. Special keys go to the
 * ArrayObject base for every operation. Any other key is turned into a string and checked against
 * the name set. Listed names get a descriptor built from their current value, cannot be deleted,
 * refuse every write through IsOverride, and are listed sorted ahead of the base's own keys.
 */
using System;
using System.Collections.Generic;

namespace DraneZo;

internal sealed class ResultTable : ArrayObject
{
    private readonly ExpressionBase2 owner;
    private readonly HashSet<string> names;

    public ResultTable(Context6 parent, ExpressionBase2 service, List<string> ids)
        : base(parent)
    {
        owner = service;
        // Lookups are ordinal, and duplicate ids collapse into one entry.
        names = new HashSet<string>(ids, StringComparer.Ordinal);
    }

    protected override void Initialize()
    {
        var table = new ExportTable(1)
        {
            [NameRegistry3.Builtin12] = new ValueDescriptor((ScriptValue2)StringDecoder2.DecodeString(1579501743), false, false, false)
        };
        // The table holds a single own property under NameRegistry3.Builtin12, which is neither
        // writable-flagged nor otherwise marked by the three false flags.
        SetOwnProperties(table);
    }

    protected internal override ArrayObject GetPrototype()
    {
        return null;
    }

    internal override bool IsAllowedProperty(ScriptValue2 key)
    {
        var value = key;
        return MatchesPrototype(value);
    }

    private bool MatchesPrototype(ScriptValue2 key)
    {
        var parent = GetPrototype();
        // GetPrototype always returns null here, so only a key that is SameValue with
        // ScriptValue2.Null passes.
        return ScriptValue2.SameValue(key, parent ?? ScriptValue2.Null);
    }

    internal override bool IsExtensible()
    {
        return false;
    }

    public override bool IsFilterActive()
    {
        return true;
    }

    public override ValueDescriptor GetFormat(ScriptValue2 key)
    {
        if (BigNumberHelper.IsSpecialKey(key))
        {
            return base.GetFormat(key);
        }

        var name = Checks.ToKeyString(key);
        // An unlisted name gets the shared ValueDescriptor.Default instance, which CanApply
        // detects by reference.
        return !names.Contains(name) ? ValueDescriptor.Default : new ValueDescriptor(ReadValue(key), true, true, false);
    }

    public override bool CanApply(ScriptValue2 key, ValueDescriptor descriptor)
    {
        if (BigNumberHelper.IsSpecialKey(key))
        {
            return base.CanApply(key, descriptor);
        }

        var current = GetFormat(key);
        // A change is accepted only for a listed name, and only when the descriptor is not frozen,
        // does not clear the enabled or visible state, has no source, and either carries no value
        // or one that is SameValue with the current value. Any change that would alter the value
        // is refused.
        return !ReferenceEquals(current, ValueDescriptor.Default) && (!descriptor.IsFrozen() && (!descriptor.HasEnabledState() || descriptor.IsEnabled()) && !descriptor.HasAnySource() &&
               (!descriptor.HasVisibleState() || descriptor.IsVisible()) && (descriptor.ResolveValue() == null || ScriptValue2.SameValue(descriptor.ResolveValue(), current.ResolveValue())));
    }

    public override bool IsListed(ScriptValue2 key)
    {
        if (BigNumberHelper.IsSpecialKey(key))
        {
            return base.IsListed(key);
        }

        var name = Checks.ToKeyString(key);
        return names.Contains(name);
    }

    public override ScriptValue2 GetValue(ScriptValue2 key, ScriptValue2 receiver)
    {
        if (BigNumberHelper.IsSpecialKey(key))
        {
            return base.GetValue(key, receiver);
        }

        var name = Checks.ToKeyString(key);
        if (!names.Contains(name))
        {
            return ScriptValue2.Undefined;
        }

        var entry = owner.FindEntry(name, null);
        var target = entry.GetTarget();
        // Under one specific entry name, a table built for the target comes back instead of a
        // summary lookup.
        if (string.Equals(entry.GetName(), StringDecoder2.DecodeString(1579501730), StringComparison.Ordinal))
        {
            return ExpressionBase2.GetOrBuildTable(target);
        }

        var summary = target.summary;
        if (summary == null)
        {
            // A target without a summary is reported as a node error through ThrowHelper2 before
            // any lookup is tried.
            ThrowHelper2.ThrowNodeError(AppHost.GetCurrent(), StringDecoder2.DecodeString(1579502412));
        }

        return summary.Lookup((CachedString)entry.GetName(), true);
    }

    public override bool IsOverride(
        ScriptValue2 key,
        ScriptValue2 value,
        ScriptValue2 receiver)
    {
        // Writes are refused for every key, listed or not.
        return false;
    }

    public override bool CanDelete(ScriptValue2 key)
    {
        if (BigNumberHelper.IsSpecialKey(key))
        {
            return base.CanDelete(key);
        }

        var name = Checks.ToKeyString(key);
        // Listed names cannot be deleted, while unlisted names report true.
        return !names.Contains(name);
    }

    public override List<ScriptValue2> GetOwnKeys(JsValueType types = JsValueType.String | JsValueType.Symbol)
    {
        ScriptValue2 key;
        var list = new List<ScriptValue2>();
        // Name keys are added only when String is requested; the base's keys follow them, so
        // sorting never mixes the two groups.
        if ((types & JsValueType.String) != 0)
        {
            list.Capacity = names.Count;
            foreach (var name in names)
            {
                key = (ScriptValue2)name;
                list.Add(key);
            }

            list.Sort(ScriptKeyOrder.Comparer.Instance);
        }

        list.AddRange(base.GetOwnKeys(types));
        return list;
    }
}
