/*
 * Singly linked list of T0 values kept in Head, Tail and Count, which a dynamic member layer reads
 * and writes by numeric index: 104 is Head, 113 is Tail and 520590566 is Count. GetService and
 * CopyFrom adapt it to another element type by copying members by name.
 */
using System;

internal sealed partial class ListenerRegistry<T0> : DynamicMemberBase, IContainerAccessor, IPropertyAccessor, IAccessor
{
    /// <summary>
    /// Head and Tail are null when the list is empty; Count is changed by RemoveValue and the
    /// dynamic setters, never recounted from the nodes.
    /// </summary>
    public LinkedNode4<T0> Head;

    public LinkedNode4<T0> Tail;

    public int Count;

    public ListenerRegistry()
    {
        ResetCount(this);
    }

    protected static void ResetCount<T>(ListenerRegistry<T> registry)
    {
        registry.Count = 0;
    }

    /// <summary>
    /// A null source gives null; otherwise the source's GetService decides, so a registry already
    /// typed for T is returned as is.
    /// </summary>
    public static object CopyFrom<T>(IContainerAccessor source)
    {
        if (source == null)
        {
            return null;
        }

        return source.GetService<T>();
    }

    public object GetService<T>()
    {
        if (StringOps.AreEqual(typeof(T0), typeof(T)))
        {
            return this;
        }

        // For a different T, a new registry is built and each member name DynamicHelper reports is
        // copied by a get followed by a set.
        ListenerRegistry<T> copy = new ListenerRegistry<T>(default(Handle3));
        DynamicArray<string> names = DynamicHelper.GetMemberNames(this);
        int num = 0;
        while (num < names.Count)
        {
            string name = names[num++];
            DynamicHelper.SetMember(copy, name, DynamicHelper.GetMember(this, name));
        }

        return copy;
    }

    /// <summary>
    /// Removes only the first match. In A, B, C, removing C sets B.Next to null, moves Tail to B
    /// and lowers Count from 3 to 2; removing the only node nulls both Head and Tail.
    /// </summary>
    public bool RemoveValue(T0 value)
    {
        LinkedNode4<T0> previous = null;
        LinkedNode4<T0> node = Head;
        while (node != null)
        {
            if (StringOps.AreEqual(node.Value, value))
            {
                if (previous == null)
                {
                    Head = node.Next;
                }
                else
                {
                    previous.Next = node.Next;
                }

                if (Tail == node)
                {
                    Tail = previous;
                }

                Count--;
                return true;
            }

            previous = node;
            node = node.Next;
        }

        return false;
    }

    public BindingHolder3<T0> CreateEnumerator()
    {
        return new BindingHolder3<T0>(Head);
    }

    /// <summary>
    /// For the Count index the number is truncated, so 3.9 stores 3.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int index, double value, bool check)
    {
        if (index == 520590566)
        {
            Count = (int)value;
            return value;
        }

        return base.GetDoubleWithFlag(name, index, value, check);
    }

    /// <summary>
    /// Indexes 113 and 104 set Tail and Head from a converted node, and the Count index uses
    /// StringOps.ToInt32; each handled case returns the value given.
    /// </summary>
    public override object SetObjectWithFlag(string name, int index, object value, bool check)
    {
        switch (index)
        {
            case 113:
                Tail = (LinkedNode4<T0>)LinkedNode4<object>.ConvertOrNull<T0>((IRetrievableSource)value);
                return value;
            case 104:
                Head = (LinkedNode4<T0>)LinkedNode4<object>.ConvertOrNull<T0>((IRetrievableSource)value);
                return value;
        }

        if (index == 520590566)
        {
            Count = StringOps.ToInt32(value);
            return value;
        }

        return base.SetObjectWithFlag(name, index, value, check);
    }

    /// <summary>
    /// Indexes up to 4846113 give Head, Tail or one method binding; larger ones give three other
    /// bindings or Count; the rest go to the base.
    /// </summary>
    public override object GetFlags(string name, int index, bool check, bool oldName, bool preserveName)
    {
        if (index <= 4846113)
        {
            if (index == 104)
            {
                return Head;
            }

            if (index == 113)
            {
                return Tail;
            }

            if (index == 4846113)
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580571993), 4846113);
            }
        }
        else
        {
            switch (index)
            {
                case 328878574:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1579499146), 328878574);
                case 76061764:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1580436764), 76061764);
                case 1247875546:
                    return new TargetMethodBinding(this, StringDecoder2.GetString(1580917443), 1247875546);
                case 520590566:
                    return Count;
            }
        }

        return base.GetFlags(name, index, check, oldName, preserveName);
    }

    public override double GetNumberWithFlags(string name, int index, bool check, bool preserveName)
    {
        if (index != 520590566)
        {
            return base.GetNumberWithFlags(name, index, check, preserveName);
        }

        return Count;
    }

    /// <summary>
    /// These three names are added before the base adds its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> propertyNames)
    {
        propertyNames.Add(StringDecoder2.GetString(1580726757));
        propertyNames.Add(StringDecoder2.GetString(1580565555));
        propertyNames.Add(StringDecoder2.GetString(1580719636));
        base.SetHandler(propertyNames);
    }
}
