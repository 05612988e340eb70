internal sealed partial class IntPropertyProxy : FunctionMapping
{
    /// <summary>
    /// Dispatches by member name on the wrapped hun. Getters return at once, setters fall through
    /// to base.InvokeMember after storing, and any other name throws BindingException.
    /// </summary>
    protected override ResultValue InvokeMember(string name, ResultValue target, ResultValue[] args)
    {
        hun item = (hun)target.adds();
        if (name == StringTable.ypf(1422489779))
        {
            // An unset cazo() comes back as cqvk() instead of a number.
            if (item.cazo().HasValue)
            {
                return cqvq(item.cazo().Value);
            }

            return cqvk();
        }

        if (name == StringTable.ypf(1422489735))
        {
            // Reads args[0] through apns() and casts the result to int; no other argument is used.
            item.cazp(new System.Nullable<int>((int)args[0].apns()));
        }
        else if (name == StringTable.ypf(1422489755))
        {
            return cqvo(item.cazq());
        }
        else if (name == StringTable.ypf(1422489829))
        {
            item.cazr(args[0].ToString());
        }
        else if (name == StringTable.ypf(1422489847))
        {
            return cqvo(item.cazs());
        }
        else if (name == StringTable.ypf(1422489797))
        {
            item.cazt(args[0].ToString());
        }
        else if (name == StringTable.ypf(1421989611))
        {
            // Returns the same value as the first getter, but as text in the invariant culture, or
            // cqvk() when no value is set.
            if (item.cazo().HasValue)
            {
                return cqvo(item.cazo().Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            return cqvk();
        }
        else if (name == StringTable.ypf(1421989627))
        {
            // Parses with NumberStyles.Any in the invariant culture, so "1,234" becomes 1234. Text
            // that int.Parse rejects throws instead of being stored.
            item.cazp(new System.Nullable<int>(int.Parse(args[0].ToString(), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture)));
        }
        else
        {
            throw new BindingException(StringTable.ypf(1422489819));
        }

        return base.InvokeMember(name, target, args);
    }

    public override void RegisterMembers()
    {
        // Registers four property names, which are the same four that PropertyProxy registers.
        acje(StringTable.ypf(1422489763), MappingKind.Property);
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
        acje(StringTable.ypf(1422268441), MappingKind.Property);
    }

    static IntPropertyProxy() => ValueType = typeof(hun);

    public override System.Type ObjectType() => ValueType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
