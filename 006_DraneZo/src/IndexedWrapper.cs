/*
 * Iterator over a DynamicArray that a dynamic member system can drive. A cursor index walks the
 * source array. The member overrides map numeric ids to reading or setting the index, replacing
 * the source array, or binding and invoking the HasNext and Next operations. ReinterpretAs copies
 * members by name into a wrapper of another element type. Ids not handled here fall through to
 * DynamicMemberBase.
 */
using System;

internal sealed class IndexedWrapper<T0> : DynamicMemberBase, IRetrievable, IPropertyAccessor, IAccessor
{
    /// <summary>
    /// May be null, as in the copies ReinterpretAs creates; HasNext and Next then throw
    /// NullReferenceException until a source is set.
    /// </summary>
    public DynamicArray<T0> source;

    /// <summary>
    /// Position of the next element. It is not range-checked when set through the member ids.
    /// </summary>
    public int index;

    public IndexedWrapper(DynamicArray<T0> items)
    {
        InitializeState(this, items);
    }

    /// <summary>
    /// Always starts the cursor at zero, before any element has been read.
    /// </summary>
    protected static void InitializeState<TItem>(IndexedWrapper<TItem> wrapper, DynamicArray<TItem> items)
    {
        wrapper.index = 0;
        wrapper.source = items;
    }

    public static object ConvertTo<TTarget>(IRetrievable value)
    {
        if (value == null)
        {
            return null;
        }

        return value.ReinterpretAs<TTarget>();
    }

    /// <summary>
    /// When the element types match, the same instance is returned. Otherwise each member name
    /// reported for this wrapper is read and written onto a new wrapper created with a null source.
    /// </summary>
    public object ReinterpretAs<TTarget>()
    {
        if (StringOps.AreEqual(typeof(T0), typeof(TTarget)))
        {
            return this;
        }
        IndexedWrapper<TTarget> copy = new IndexedWrapper<TTarget>(null);
        DynamicArray<string> names = DynamicHelper.GetMemberNames(this);
        int position = 0;
        while (position < names.Count)
        {
            string name = names[position++];
            DynamicHelper.SetMember(copy, name, DynamicHelper.GetMember(this, name));
        }
        return copy;
    }

    public bool HasNext()
    {
        return index < source.Count;
    }

    /// <summary>
    /// Returns the element at the cursor and advances it; for example, index 2 returns items[2] and
    /// leaves index at 3.
    /// </summary>
    public T0 Next()
    {
        DynamicArray<T0> items = source;
        int current = index;
        index = current + 1;
        T0 result = items[current];
        return result;
    }

    public override double GetDoubleWithFlag(string name, int memberId, double value, bool strict)
    {
        if (memberId == 1273207865)
        {
            // The cast truncates toward zero, so a value of 2.9 sets the index to 2 while the
            // original 2.9 is returned.
            index = (int)value;
            return value;
        }
        return base.GetDoubleWithFlag(name, memberId, value, strict);
    }

    public override object SetObjectValue(string name, int memberId, object value, bool strict)
    {
        if (memberId != 630156697)
        {
            if (memberId == 1273207865)
            {
                index = StringOps.ToInt32(value);
                return value;
            }
        }
        else
        {
            // Replaces the whole source array after resolving the dynamic object to element type
            // T0; the index is left unchanged.
            source = (DynamicArray<T0>)DynamicArray<object>.ResolveObject<T0>((IDynamicObject)value);
            return value;
        }
        return base.SetObjectValue(name, memberId, value, strict);
    }

    public override object GetFlags(string name, int memberId, bool strict, bool invoke, bool silent)
    {
        // Ids are first split by comparison against 630156697 and then matched exactly. Two ids
        // return bindings that Invoke later dispatches to HasNext or Next, and the other two
        // return the source array or the index.
        if (memberId <= 630156697)
        {
            if (memberId == 407283053)
            {
                return new TargetMethodBinding(this, StringDecoder2.DecodeString(1579423369), 407283053);
            }
            if (memberId == 630156697)
            {
                return source;
            }
        }
        else
        {
            switch (memberId)
            {
                case 1224901875:
                    return new TargetMethodBinding(this, StringDecoder2.DecodeString(1580664529), 1224901875);
                case 1273207865:
                    return index;
            }
        }

        return base.GetFlags(name, memberId, strict, invoke, silent);
    }

    public override double GetNumberWithFlags(string name, int memberId, bool strict, bool invoke)
    {
        if (memberId == 1273207865)
        {
            return index;
        }

        return base.GetNumberWithFlags(name, memberId, strict, invoke);
    }

    public override object Invoke(string name, int memberId, object[] args)
    {
        if (memberId != 407283053)
        {
            if (memberId == 1224901875)
            {
                return Next();
            }
        }
        else
        {
            return HasNext();
        }
        return base.Invoke(name, memberId, args);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        // The two names are added before the base names, so the base list always follows them.
        names.Add(StringDecoder2.DecodeString(1580456006));
        names.Add(StringDecoder2.DecodeString(1580471055));
        base.SetHandler(names);
    }
}
