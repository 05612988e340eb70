/*
 * Walks a DynamicArray<T> with a cursor and exposes that walk through the dynamic member protocol,
 * so callers reach Index, Items and the two step operations by numeric member id rather than by
 * direct calls. IsResolved tells whether the cursor still points inside Items. GetRaw returns the
 * current item, wrapped with its position, and then advances, so a caller alternates the two until
 * IsResolved is false. The Get/Set/Invoke overrides dispatch on these same ids and hand any other
 * id to the base class, and Resolve produces a list of another element type by copying member
 * values by name.
 */
using System;

internal sealed partial class DynamicItemList<T> : DynamicMemberBase, IDynamicValue, IPropertyAccessor, IAccessor
{
    /// <summary>
    /// Cursor into Items, read by IsResolved and GetRaw; member id 1273207865 can also assign it,
    /// through GetDoubleWithFlag or SetObjectWithFlag.
    /// </summary>
    public int Index;

    public DynamicArray<T> Items;

    public DynamicItemList(DynamicArray<T> items)
    {
        // Starts the cursor at 0 over the given array; Initialize is a static generic helper, so
        // it receives the list as a parameter.
        DynamicItemList<object>.Initialize<T>(this, items);
    }

    protected static void Initialize<TItem>(DynamicItemList<TItem> list, DynamicArray<TItem> items)
    {
        list.Index = 0;
        list.Items = items;
    }

    public static object ConvertTo<TTarget>(IDynamicValue value)
    {
        // A null value converts to null rather than throwing.
        if (value == null)
        {
            return null;
        }
        return value.Resolve<TTarget>();
    }

    public object Resolve<TTarget>()
    {
        // When the element types match, no copy is made and the caller gets this same instance.
        if (StringOps.IsSameType(typeof(T), typeof(TTarget)))
        {
            return this;
        }
        DynamicItemList<TTarget> converted = new DynamicItemList<TTarget>(default(Handle3));
        // For other target types it builds a new list, then copies each member name reported by
        // GetMemberNames, reading it from this list and writing it to the new one.
        DynamicArray<string> memberNames = DynamicHelper.GetMemberNames(this);
        int index = 0;
        while (index < memberNames.Count)
        {
            string memberName = memberNames[index++];
            DynamicHelper.SetMember(converted, memberName, DynamicHelper.GetMember(this, memberName));
        }
        return converted;
    }

    public bool IsResolved()
    {
        // True while Index lies before the end, and false from the start when Items is empty; with
        // Count 3 it is true for Index 0, 1 and 2 and false at 3.
        return this.Index < this.Items.Count;
    }

    public object GetRaw()
    {
        // Index is used as is, so callers rely on IsResolved having returned true first.
        T item = this.Items[this.Index];
        // Post-increment keeps the index just read while Index moves on; at Index 1 the result
        // holds item 1 and position 1, and Index becomes 2.
        int position = this.Index++;
        // Wraps the item as a one-entry object part and its position as a one-entry number part,
        // each under its own numeric key.
        return new DynamicObjectMap(new int[1]
        {
            834174833
        }, new object[1]
        {
            item
        }, new int[1]
        {
            5343647
        }, new double[1]
        {
            position
        });
    }

    public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
    {
        // This id assigns the cursor; the cast truncates toward zero, so 2.9 sets Index to 2.
        if (id == 1273207865)
        {
            this.Index = (int)(value);
            return value;
        }
        return base.GetDoubleWithFlag(name, id, value, flag);
    }

    public override object SetObjectWithFlag(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 630156697:
                {
                    // Replaces the backing array with the incoming dynamic object converted to
                    // DynamicArray<T>; Index keeps its current value.
                    this.Items = (DynamicArray<T>)DynamicArray<object>.ResolveObject<T>((IDynamicObject)value);
                    return value;
                }
            case 1273207865:
                {
                    this.Index = StringOps.ToInt32(value);
                    return value;
                }
            default:
                {
                    return base.SetObjectWithFlag(name, id, value, flag);
                }
        }
    }

    public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
    {
        // Ids are split at 630156697 so that each branch tests only two of them.
        if (id <= 630156697)
        {
            if (id == 407283053)
            {
                // Returns a binding for the IsResolved step rather than its result; Invoke with
                // the same id runs it.
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579423369), 407283053);
            }
            if (id == 630156697)
            {
                return this.Items;
            }
        }
        else
        {
            if (id == 1224901875)
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580664529), 1224901875);
            }
            if (id == 1273207865)
            {
                return this.Index;
            }
        }
        return base.GetFlags(name, id, option1, option2, option3);
    }

    public override double GetNumberWithFlags(string name, int id, bool option1, bool option2)
    {
        if (id == 1273207865)
        {
            return (double)this.Index;
        }
        return base.GetNumberWithFlags(name, id, option1, option2);
    }

    public override object Invoke(string name, int id, object[] arguments)
    {
        // Ids 407283053 and 1224901875 run IsResolved and GetRaw; both ignore the arguments.
        if (id == 407283053)
        {
            return this.IsResolved();
        }
        if (id == 1224901875)
        {
            return this.GetRaw();
        }
        return base.Invoke(name, id, arguments);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        // Adds this class's two member names before the base class adds its own.
        names.Add(StringDecoder2.GetString(1580471055));
        names.Add(StringDecoder2.GetString(1580456006));
        base.SetHandler(names);
    }
}
