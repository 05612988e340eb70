/*
 * Exposes an ordered set of script values as an array object: items can be added, removed, tested,
 * cleared, read by position and visited through a color mixer. A lookup with the BindFlags.elof
 * key is answered directly with the current item count, and every other key falls through to the
 * base lookup.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemSet2 : ArrayObject
{
    internal readonly OrderedSet<ScriptValue2> items;

    internal int ItemCount()
    {
        int result = items.GetCount();
        return result;
    }

    internal ScriptValue2 this[int index]
    {
        get
        {
            // Positions at or beyond the current count give null rather than an error.
            if (index < items.fyll.Count)
                return items.fyll[index];
            return null;
        }
    }

    public ItemSet2(Context6 context, OrderedSet<ScriptValue2> source) : base(context)
    {
        items = source;
        fkmh = fkmi.fiuc().dasf().glzs().dsfx();
    }

    public override ValueDescriptor ResolveItem(ScriptValue2 key)
    {
        // The count is read at lookup time, so it matches the set's present contents.
        if (((ScriptValue2)BindFlags.elof).Equals(key))
        {
            return new ValueDescriptor((ScriptValue2)items.GetCount(), (BindingFlags2)42);
        }
        return base.ResolveItem(key);
    }

    protected override bool TryResolveItem(ScriptValue2 key, out ValueDescriptor descriptor)
    {
        if (((ScriptValue2)BindFlags.elof).Equals(key))
        {
            descriptor = new ValueDescriptor((ScriptValue2)items.GetCount(), (BindingFlags2)42);
            return true;
        }
        return base.TryResolveItem(key, out descriptor);
    }

    internal void AddItem(ScriptValue2 value)
    {
        items.Add(value);
    }

    internal void RemoveItem(ScriptValue2 value)
    {
        // Whether the value was present is ignored here; TryRemoveItem returns that result.
        bool removed = items.Remove(value);
    }

    internal void ClearItems()
    {
        items.Clear();
    }

    internal bool ContainsItem(ScriptValue2 value)
    {
        bool contains = items.Contains(value);
        return contains;
    }

    internal bool TryRemoveItem(ScriptValue2 value)
    {
        bool removed = items.Remove(value);
        return removed;
    }

    internal void VisitItems(IColorMixer mixer, ScriptValue2 target)
    {
        // One three-slot argument array is fetched, reused for every item and handed back through
        // ctpy after the loop; slot 2 holds this set throughout.
        ScriptValue2[] arguments = fkmi.fitb.ctpx(3);
        arguments[2] = this;
        int i = 0;
        while (i < items.fyll.Count)
        {
            ScriptValue2 item = items.fyll[i];
            // The same item fills slots 0 and 1.
            arguments[0] = item;
            arguments[1] = item;
            mixer.Mix(target, arguments);
            i++;
        }
        fkmi.fitb.ctpy(arguments);
    }

    internal ArrayObject CreateSubView()
    {
        RegistrationModule module = fkmi.fiuc().dasf().glzt();
        ResolvedSymbol cursor = module.CreateItemCursor(this);
        return cursor;
    }

    internal ArrayObject CreateRelatedView()
    {
        RegistrationModule module = fkmi.fiuc().dasf().glzt();
        ResolvedSymbol cursor = module.CreateValueCursor(this);
        return cursor;
    }
}
