internal sealed partial class BitSetEnumerator<T0> : DynamicMemberBase, IPrioritized, IPropertyAccessor, IAccessor
{
    /// <summary>
    /// Table being scanned; SetValue with id 109 can swap it for another table.
    /// </summary>
    public IntKeyTable<T0> table;

    /// <summary>
    /// Next slot index to examine. IsEnabled moves it forward to a usable slot and GetPriority
    /// steps past that slot.
    /// </summary>
    public int position = 0;

    /// <summary>
    /// Exclusive upper bound of the scan, taken from the table's Size when constructed.
    /// </summary>
    public int end;

    public BitSetEnumerator(IntKeyTable<T0> source) : base()
    {
        this.table = source;
        this.end = source.Size;
    }

    /// <summary>
    /// Returns null for a null input; otherwise the conversion is left to GetRequired.
    /// </summary>
    public static object Wrap<TTarget>(IPrioritized e)
    {
        if (e == null)
        {
            return null;
        }
        return e.GetRequired<TTarget>();
    }

    /// <summary>
    /// Returns this when the element types already match; otherwise builds a TTarget enumerator and
    /// copies each member reported by GetMemberNames into it by name.
    /// </summary>
    public object GetRequired<TTarget>()
    {
        if (StringOps.SameType(typeof(T0), typeof(TTarget)))
        {
            return this;
        }
        var result = new BitSetEnumerator<TTarget>(default(Handle3));
        var names = DynamicHelper.GetMemberNames(this);
        for (var i = 0; i < names.Count; i++)
        {
            var name = names[i];
            DynamicHelper.SetMember(result, name, DynamicHelper.GetMember(this, name));
        }
        return result;
    }

    /// <summary>
    /// Scans forward for the first slot whose two flag bits are both zero, stores it in position
    /// and returns true. Returns false with position unchanged when none remain before end.
    /// </summary>
    public bool IsEnabled()
    {
        var max = this.end;
        for (var t = this.position; t < max; ++t)
        {
            var c = t;
            // Sixteen slots share one int, two bits each: slot c sits in Flags[c >> 4] at shift (c
            // & 15) * 2. For example, slot 21 reads Flags[1] shifted right by 10.
            if (0 != (table.Flags[c >> 4] >> ((15 & c) << 1) & 3))
            {
                continue;
            }
            this.position = c;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Call only after IsEnabled returned true. It reads the key at position, records index and key
    /// as the table's current entry, then advances so the next IsEnabled resumes after this slot.
    /// </summary>
    public int GetPriority()
    {
        var n = this.table.Keys[this.position];
        this.table.CurrentIndex = this.position;
        this.table.CurrentKey = n;
        ++this.position;
        return n;
    }

    /// <summary>
    /// Ids 105 and 5393365 write position and end, truncating the double to int; other ids go to
    /// the base.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        switch (id)
        {
            case 105:
                this.position = (int)value;
                return value;
            case 5393365:
                this.end = (int)value;
                return value;
        }
        return base.GetDoubleWithFlag(name, id, value, flag);
    }

    public override object SetValue(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 105:
                this.position = StringOps.ToInt32(value);
                return value;
            case 109:
                this.table = (IntKeyTable<T0>)IntKeyTable<object>.ResolveValue<T0>((ICollectionAdapter)value);
                return value;
            case 5393365:
                this.end = StringOps.ToInt32(value);
                return value;
        }
        return base.SetValue(name, id, value, flag);
    }

    /// <summary>
    /// The two binding ids are the ones Invoke routes to IsEnabled and GetPriority.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        switch (id)
        {
            case 407283053:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423369), 407283053);
            case 5393365:
                return this.end;
            case 1224901875:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580664529), 1224901875);
            default:
                switch (id)
                {
                    case 105:
                        return this.position;
                    case 109:
                        return table;
                    default:
                        return base.GetFlags(name, id, first, second, third);
                }
        }
    }

    public override double GetNumberWithFlags(string name, int id, bool first, bool second)
    {
        switch (id)
        {
            case 105:
                return this.position;
            case 5393365:
                return this.end;
        }
        return base.GetNumberWithFlags(name, id, first, second);
    }

    public override object Invoke(string name, int id, object[] args)
    {
        switch (id)
        {
            case 407283053:
                return IsEnabled();
            case 1224901875:
                return GetPriority();
        }
        return base.Invoke(name, id, args);
    }

    /// <summary>
    /// Adds this type's three member names before the base adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1580862208));
        names.Add(StringDecoder2.GetString(1580674416));
        names.Add(StringDecoder2.GetString(1580711584));
        base.SetHandler(names);
    }
}
