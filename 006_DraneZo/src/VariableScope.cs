/*
 * A chain of name-to-entry scopes in which each scope owns some entries and falls back to its
 * parent for the rest. Lookup walks up the parents and caches entries found in ancestors in the
 * local table, so one table holds both owned and borrowed entries, and GetOwner() == this tells
 * them apart. Assigning a name writes through to the existing entry, unless that entry is a Field
 * owned by an ancestor, in which case a new local binding shadows it. NullSource.bvon and
 * EmptyValue.eldy mark the end of the chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
internal abstract class VariableScope : Operand, IEnumerable<KeyValuePair<string, Operand>>, IEnumerable
{
    /// <summary>
    /// A root scope: its parent is the NullSource.bvon end marker.
    /// </summary>
    public VariableScope()
    {
        SetActive(true);
        SetParent(NullSource.bvon);
    }

    /// <summary>
    /// A child scope, which also marks its parent as shared so the parent's IsShared reports it.
    /// </summary>
    public VariableScope(VariableScope a)
    {
        SetParent(a);
        SetActive(true);
        a.SetShared(true);
    }

    public bool IsActive()
    {
        return active;
    }

    public void SetActive(bool a)
    {
        active = a;
    }

    public bool IsShared()
    {
        return shared;
    }

    private void SetShared(bool a)
    {
        shared = a;
    }

    public virtual int EntryCount()
    {
        return entryCount;
    }

    public virtual void SetEntryCount(int a)
    {
    }

    private VariableScope GetParent()
    {
        return parent;
    }

    private void SetParent(VariableScope a)
    {
        parent = a;
    }

    public virtual bool ContainsInScope(string a)
    {
        // Checks this scope before looking at any end marker, then stops with false once the walk
        // reaches NullSource.bvon or EmptyValue.eldy.
        VariableScope @this = this;
        while (!@this.ContainsKey(a))
        {
            @this = @this.GetParent();
            if (@this == EmptyValue.eldy || @this == NullSource.bvon)
            {
                return false;
            }
        }
        return true;
    }

    public virtual bool ContainsKey(string a)
    {
        NamedEntity entry;
        if (table.TryGetValue(a, out entry))
        {
            // A cached entry borrowed from an ancestor is in the table but does not count, because
            // only entries this scope owns match.
            return entry.GetOwner() == this;
        }
        return false;
    }

    public virtual bool ContainsInScope(Operand a)
    {
        return ContainsInScope(a.ToString());
    }

    public virtual bool ContainsKey(Operand a)
    {
        return ContainsKey(a.ToString());
    }

    public virtual NamedEntity Lookup(string a)
    {
        NamedEntity entry;
        if (table.TryGetValue(a, out entry))
        {
            // A cached or owned entry flagged by IsDirty is removed and fetched again from the
            // parent, and the result replaces it in this table.
            if (!entry.IsDirty())
            {
                return entry;
            }
            table.__n155dbc7e984e94610add201b(a);
        }
        entry = GetParent().Lookup(a);
        if (entry != null)
        {
            table.Set(a, entry);
        }
        return entry;
    }

    public virtual bool TryGetEntry(Operand a, out NamedEntity b)
    {
        return TryGetEntry(a.ToString(), out b);
    }

    public virtual bool TryGetEntry(string a, out NamedEntity b)
    {
        b = Lookup(a);
        return b != null;
    }

    public virtual bool TryGetValue(Operand a, out Operand b)
    {
        return TryGetValue(a.ToString(), out b);
    }

    public virtual bool TryGetValue(string a, out Operand b)
    {
        NamedEntity entry = Lookup(a);
        if (entry == null)
        {
            // On a miss the out value is EmptyValue.eldy rather than null, and the entry's value
            // is read with this scope as the receiver.
            b = EmptyValue.eldy;
            return false;
        }
        b = entry.GetValue(this);
        return true;
    }

    public virtual Operand this[Operand a]
    {
        get
        {
            return this[a.ToString()];
        }
        set
        {
            this[a.ToString()] = value;
        }
    }

    public virtual Operand this[string a]
    {
        get
        {
            NamedEntity entry = Lookup(a);
            if (entry == null)
            {
                return EmptyValue.eldy;
            }
            return entry.GetValue(this);
        }
        set
        {
            NamedEntity entry = Lookup(a);
            // A missing name, or a Field owned by an ancestor, gets a new local binding that
            // shadows it. Any other entry, including a Property owned by an ancestor, is updated
            // in place.
            if (entry == null || (entry.GetOwner() != this && entry.CreateResult() == ChangeKind.Field))
            {
                AddEntry(new ValueBinding3(this, a, value));
                return;
            }
            entry.SetValue(this, value);
        }
    }

    public virtual void Remove(Operand a)
    {
        Remove(a.ToString());
    }

    public virtual void Remove(string a)
    {
        NamedEntity entry = null;
        // Lookup may pull in an ancestor's entry, but only entries owned here are removed. A
        // borrowed or missing name is silently ignored.
        if (TryGetEntry(a, out entry) && entry.GetOwner() == this)
        {
            if (!entry.IsHidden())
            {
                throw new ScopeException(StringDecoder2.GetString(1580891861) + a + StringDecoder2.GetString(1580891877));
            }
            table.__n155dbc7e984e94610add201b(a);
            entry.__n155dbc7e984e94610add201b();
            entryCount--;
        }
    }

    public void AddWithFlags(string a, Operand b, Descriptor c)
    {
        ValueBinding3 binding = new ValueBinding3(this, a, b);
        // A flag that is absent sets the opposite state: passing only Writable gives a locked
        // binding that is not read-only.
        binding.SetLocked((c & Descriptor.Configurable) == 0);
        binding.SetReadOnly((c & Descriptor.Writable) == 0);
        AddEntry(binding);
    }

    public virtual void Add10(string a, Operand b)
    {
        AddEntry(new ValueBinding3(this, a, b));
    }

    public virtual void AddEntry(NamedEntity a)
    {
        string name = a.GetName();
        // When the name is already owned here, the existing entry is updated and the count stays
        // the same. A Field takes a Field's value or is replaced by a Property. A Property merges
        // the new accessors, with non-null ones winning, or takes a plain value.
        if (table.TryGetValue(name, out var currentItem) && currentItem.GetOwner() == this)
        {
            ChangeKind currentKind = currentItem.CreateResult();
            if (currentKind == ChangeKind.Field)
            {
                switch (a.CreateResult())
                {
                    case ChangeKind.Field:
                        table.Get(name).SetValue(this, a.GetValue(this));
                        break;
                    case ChangeKind.Property:
                        table.__n155dbc7e984e94610add201b(name);
                        table.Set(name, a);
                        break;
                }
            }
            else if (currentKind == ChangeKind.Property)
            {
                ValueBindingNode obj = (ValueBindingNode)(object)currentItem;
                if (a.CreateResult() == ChangeKind.Property)
                {
                    obj.SetInput(((ValueBindingNode)(object)a).GetInput() ?? obj.GetInput());
                    obj.SetOutput(((ValueBindingNode)(object)a).GetOutput() ?? obj.GetOutput());
                }
                else
                {
                    obj.SetValue(this, a.GetValue(this));
                }
            }
            return;
        }
        if (currentItem != null)
        {
            // A borrowed entry is first handed back to its owning ancestor, which stores a clone
            // in its own table. The local table then gets the new entry, and the count rises.
            currentItem.GetOwner()
                .ReleaseEntry(currentItem.GetName());
        }
        table.Set(name, a);
        entryCount++;
    }

    private void ReleaseEntry(string a)
    {
        if (table.TryGetValue(a, out var obj) && obj.GetOwner() == this)
        {
            NamedEntity node = obj.Clone();
            table.Set(a, node);
            obj.__n155dbc7e984e94610add201b();
        }
    }

    public IEnumerator<KeyValuePair<string, Operand>> GetEnumerator()
    {
        List<KeyValuePair<string, Operand>> list = new List<KeyValuePair<string, Operand>>();
        // Yields only entries whose IsReadOnly() is true, and these include borrowed cached ones,
        // while the non-generic enumerator below returns the raw table with no filter.
        foreach (KeyValuePair<string, NamedEntity> item in table)
        {
            if (item.Value.IsReadOnly())
            {
                list.Add(new KeyValuePair<string, Operand>(item.Key, item.Value.GetValue(this)));
            }
        }
        return list.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        return table.GetEnumerator();
    }

    public virtual IEnumerable<Operand> GetValues()
    {
        List<Operand> list = new List<Operand>();
        foreach (NamedEntity allCurrentItem in table.__n7535d0428b4be4b2f722cfea())
        {
            if (allCurrentItem.IsReadOnly())
            {
                list.Add(allCurrentItem.GetValue(this));
            }
        }
        return list;
    }

    public virtual IEnumerable<string> GetKeys()
    {
        VariableScope baseObj = this.GetParent();
        List<string> list = new List<string>();
        // Adds the parent's keys first, skipping names this scope owns so a shadowed name is not
        // listed twice, then adds the owned entries that pass IsReadOnly(). The call recurses up
        // the whole chain.
        if (baseObj != EmptyValue.eldy && baseObj != NullSource.bvon && baseObj != null)
        {
            foreach (string currentDictionaryKey in baseObj.GetKeys())
            {
                if (!ContainsKey(currentDictionaryKey))
                {
                    list.Add(currentDictionaryKey);
                }
            }
        }
        foreach (var item in table)
        {
            if (item.Value.IsReadOnly() && item.Value.GetOwner() == this)
            {
                list.Add(item.Key);
            }
        }
        return list;
    }

    public virtual Operand ResolveGetter(VariableScope a, Operand[] b)
    {
        // Only the first argument is used, as the name. An empty array throws, and running off the
        // chain yields EmptyValue.eldy.
        if (b.Length == 0)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580439215));
        }
        if (a == null || a == EmptyValue.eldy || a == NullSource.bvon)
        {
            return EmptyValue.eldy;
        }
        if (!a.ContainsKey(b[0].ToString()))
        {
            return this.ResolveGetter(a.GetParent(), b);
        }
        // The first scope up the chain that owns the name decides the result. If its entry is not
        // a ValueBindingNode, or has no getter, the result is EmptyValue.eldy.
        Operand getter = (a.table.Get(b[0].ToString()) as ValueBindingNode)?.GetInput();
        return getter ?? EmptyValue.eldy;
    }

    public virtual Operand ResolveSetter(VariableScope a, Operand[] b)
    {
        if (b.Length == 0)
        {
            throw new System.ArgumentException(StringDecoder2.GetString(1580439215));
        }
        if (a == null || a == EmptyValue.eldy || a == NullSource.bvon)
        {
            return EmptyValue.eldy;
        }
        if (!a.ContainsKey(b[0].ToString()))
        {
            return ResolveSetter(a.GetParent(), b);
        }

        // Mirrors ResolveGetter, but returns the output accessor of the owning entry.
        Operand setter = (a.table.Get(b[0].ToString()) as ValueBindingNode)?.GetOutput();
        return setter ?? EmptyValue.eldy;
    }

    public bool IsDescendantOf(VariableScope a)
    {
        if (a == null)
        {
            return false;
        }
        if (a == EmptyValue.eldy || a == NullSource.bvon)
        {
            return false;
        }
        // True when this scope appears anywhere on a's parent chain. With root R and its child C,
        // R.IsDescendantOf(C) is true because C's parent is R.
        if (a.GetParent() == this)
        {
            return true;
        }
        return IsDescendantOf(a.GetParent());
    }

    public override object GetValue()
    {
        // A scope carries no scalar value: GetValue gives null and SetValue ignores its input.
        return null;
    }

    public override void SetValue(object a)
    {
    }

    private bool active;

    private bool shared;

    /// <summary>
    /// Counts entries added under a new name through AddEntry, less those removed by Remove.
    /// </summary>
    private int entryCount;

    private VariableScope parent;

    /// <summary>
    /// Holds both the entries this scope owns and the ancestor entries that Lookup has cached.
    /// </summary>
    protected internal IAttributeMap2 table = new CachingDictionary();
}
