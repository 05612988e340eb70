/*
 * A base property accessor that exposes no members of its own. Reads return Undefined, null or
 * zero, or throw, according to the caller's flags, and writes always throw. The field and
 * number-field variants forward to the plain methods and ignore strict and forCall. One id,
 * 1937159360, is handled specially by GetField and InvokeMethod.
 */
using System;

internal class MemberAccessor : IPropertyAccessor
{
    public MemberAccessor()
    {
        Initialize(this);
    }

    protected static void Initialize(MemberAccessor accessor)
    {
    }

    public virtual bool HasMember(string name, int id)
    {
        return false;
    }

    public virtual object InvokeMember(string name, int id, bool throwIfMissing, bool returnUndefined)
    {
        // Undefined is checked first, so it wins when both flags are set.
        if (returnUndefined)
        {
            return ValueConverter2.Undefined;
        }

        if (throwIfMissing)
        {
            throw new MemberAccessException(StringTable5.Lookup(-843928266));
        }

        return null;
    }

    public virtual double GetNumber(string name, int id, bool throwIfMissing)
    {
        if (throwIfMissing)
        {
            throw new MemberAccessException(StringTable5.Lookup(-843928113));
        }

        return 0d;
    }

    public virtual object SetValue(string name, int id, object value)
    {
        throw new MemberAccessException(StringTable5.Lookup(-843928067));
    }

    public virtual double SetNumber(string name, int id, double value)
    {
        throw new MemberAccessException(StringTable5.Lookup(-843928154));
    }

    public virtual double SetNumberField(string name, int id, double value, bool strict)
    {
        return SetNumber(name, id, value);
    }

    public virtual object SetField(string name, int id, object value, bool strict)
    {
        return SetValue(name, id, value);
    }

    public virtual object GetField(string name, int id, bool throwIfMissing, bool returnUndefined, bool forCall)
    {
        if (id == 1937159360)
        {
            return new PropertyAccessor(this, StringTable5.Lookup(-843911907), 1937159360);
        }

        return InvokeMember(name, id, throwIfMissing, returnUndefined);
    }

    public virtual double GetNumberField(string name, int id, bool throwIfMissing, bool strict)
    {
        return GetNumber(name, id, throwIfMissing);
    }

    public virtual object InvokeMethod(string name, int id, object[] args)
    {
        if (id == 1937159360)
        {
            // For the special id, args[0] is converted to text and args[1] to an integer, and both
            // are passed to HasMember, which returns false here.
            return HasMember(ValueConverter2.ToText(args[0]), ValueConverter2.ToInt32(args[1]));
        }

        // Other ids fetch the field with throwIfMissing set and invoke it as a ComparerBase; in
        // this base class that fetch throws.
        return ((ComparerBase)GetField(name, id, true, false, false)).Invoke(args);
    }

    public virtual void ListProperties(ElementList3<string> names)
    {
    }
}
