/*
 * Gives names to object values met during a filtered traversal and resolves those names later.
 * ApplyConversion and ApplyType register each non-null node value with an empty slot. IsExcluded
 * names a registered value the first time it sees that value and lets it through, and Resolve
 * returns that name. A value must be registered before IsExcluded sees it, or it is excluded and
 * never named.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class DuplicateNameResolver : FilterVisitorBase, IObjectResolver
{
    private uint _counter;
    /// <summary>
    /// Keyed by the node value under the dictionary's default equality, with one slot per value.
    /// </summary>
    private readonly IDictionary<object, Slot> _slots = new Dictionary<object, Slot>();

    public DuplicateNameResolver(IEnumerable<IConverterContext> contexts) : base(contexts)
    {
    }

    protected override bool IsExcluded(IBindingInfo node)
    {
        Slot slot;
        if (node.GetValue() != null && _slots.TryGetValue(node.GetValue(), out slot))
        {
            // Only the first sighting names a slot, so names are numbered in order of first
            // sighting: the first value gets the decoded prefix plus 0, the next gets plus 1.
            if (slot.Name.IsEmpty())
            {
                slot.Name = new AnchorValue(StringDecoder2.GetString(1580717662) + _counter.ToString(CultureInfo.InvariantCulture));
                _counter++;
            }
            return false;
        }
        // Null and unregistered values are excluded.
        return true;
    }

    protected override bool IsCompatible(IBindingInfo first, IBindingInfo second)
    {
        return true;
    }

    protected override bool IsCompatible(Candidate candidate, IBindingInfo node)
    {
        return true;
    }

    protected override void Validate(IBindingInfo node)
    {
    }

    protected override void ApplyConversion(IBindingInfo node, Type sourceType, Type targetType)
    {
        Register(node);
    }

    protected override void ProcessNode(IBindingInfo node)
    {
    }

    protected override void ApplyType(IBindingInfo node, Type type)
    {
        Register(node);
    }

    protected override void Normalize(IBindingInfo node)
    {
    }

    private void Register(IBindingInfo node)
    {
        if (node.GetValue() != null)
        {
            // Dictionary.Add throws ArgumentException if the same value is registered twice.
            _slots.Add(node.GetValue(), new Slot());
        }
    }

    AnchorValue IObjectResolver.Resolve(object key)
    {
        Slot slot;
        if (key != null && _slots.TryGetValue(key, out slot))
        {
            return slot.Name;
        }
        return AnchorValue.Empty;
    }

    private sealed class Slot
    {
        public AnchorValue Name;
    }
}
