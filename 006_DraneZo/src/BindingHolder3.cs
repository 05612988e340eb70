/*
 * Steps through a chain of LinkedNode4 values and exposes that cursor to a dynamic member system.
 * HasTarget tests whether a node remains, and Advance returns the current value while moving to
 * the next. The overrides dispatch on numeric member ids: id 1158359328 reads or writes Target,
 * while 407283053 and 1224901875 map to HasTarget and Advance. GetFlags returns those two as bound
 * method objects, and Invoke calls them directly. CloneAs retypes the holder by copying its
 * dynamic members.
 */
using System;

internal sealed partial class BindingHolder3<T0> : DynamicMemberBase, IInvoker2, IPropertyAccessor, IAccessor
{
    #region Fields
    public LinkedNode4<T0> Target;
    #endregion

    #region Constructors
    public BindingHolder3(LinkedNode4<T0> target)
    {
        SetTarget(this, target);
    }

    protected static void SetTarget<TOther>(BindingHolder3<TOther> holder, LinkedNode4<TOther> target)
    {
        holder.Target = target;
    }
    #endregion

    #region Static Methods
    public static object GetObject<TOther>(IInvoker2 invoker)
    {
        if (invoker is null)
        {
            return null;
        }
        // Null yields null rather than a clone; any other invoker produces the result through its
        // own CloneAs.
        return invoker.CloneAs<TOther>();
    }
    #endregion

    #region External Methods
    public object CloneAs<TOther>()
    {
        if (StringOps.ahgm(typeof(T0), typeof(TOther)))
        {
            return this;
        }
        // When the type check fails, a new holder for TOther is built, and each name DynamicHelper
        // lists for this instance is read here and written to it, one at a time.
        BindingHolder3<TOther> clone = new BindingHolder3<TOther>(default(Handle3));
        DynamicArray<string> names = DynamicHelper.GetMemberNames(this);
        int index = 0;
        while (index < names.Count)
        {
            string name = names[index++];
            DynamicHelper.SetMember(clone, name, DynamicHelper.GetMember(this, name));
        }
        return clone;
    }

    public bool HasTarget()
    {
        return Target != null;
    }

    /// <summary>
    /// Target must not be null. For a chain a→b, the first call returns a's value and leaves b as
    /// Target, and the second returns b's value and leaves null.
    /// </summary>
    public T0 Advance()
    {
        T0 value = Target.Value;
        Target = Target.Next;
        return value;
    }

    public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool strict)
    {
        if (id == 1158359328)
        {
            Target = (LinkedNode4<T0>)LinkedNode4<object>.ConvertOrNull<T0>((IRetrievableSource)value);
            return value;
        }
        return base.__nded4f19be9a3bc56d01cb514(name, id, value, strict);
    }

    public override object GetFlags(string name, int id, bool first, bool second, bool third)
    {
        if (id == 407283053)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579423369), 407283053);
        }
        if (id == 1158359328)
        {
            return Target;
        }
        if (id == 1224901875)
        {
            return new TargetMethodBinding(this, StringDecoder2.GetString(1580664529), 1224901875);
        }
        return base.GetFlags(name, id, first, second, third);
    }

    public override object Invoke(string name, int id, object[] args)
    {
        if (id == 407283053)
        {
            return HasTarget();
        }
        if (id == 1224901875)
        {
            return Advance();
        }
        return base.Invoke(name, id, args);
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        names.Add(StringDecoder2.GetString(1580594623));
        base.SetHandler(names);
    }
    #endregion
}
