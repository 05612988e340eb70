internal sealed partial class PropertyProxy : FunctionMapping
{
    public override void RegisterMembers()
    {
        acje(StringTable.ypf(1422489763), MappingKind.Property);
        acje(StringTable.ypf(1422079549), MappingKind.Property);
        acje(StringTable.ypf(1422763933), MappingKind.Property);
        acje(StringTable.ypf(1422268441), MappingKind.Property);
    }

    static PropertyProxy() => ElementType = typeof(amy);

    public override System.Type ObjectType() => ElementType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;

    /// <summary>
    /// Both getter names return ajmz() through cqvr, and both setter names take args[0].apnq()
    /// without parsing any text. Setters fall through to base.InvokeMember, getters return
    /// directly, and any other name throws BindingException.
    /// </summary>
    protected override ResultValue InvokeMember(string name, ResultValue target, ResultValue[] args)
    {
        amy item = (amy)target.adds();
        if (name == StringTable.ypf(1422489779) || name == StringTable.ypf(1421989611))
        {
            return cqvr(item.ajmz());
        }

        if (name == StringTable.ypf(1422489735) || name == StringTable.ypf(1421989627))
        {
            item.ajna(args[0].apnq());
        }
        else if (name == StringTable.ypf(1422489755))
        {
            return cqvo(item.ajnb());
        }
        else if (name == StringTable.ypf(1422489829))
        {
            item.ajnc(args[0].ToString());
        }
        else if (name == StringTable.ypf(1422489847))
        {
            return cqvo(item.ajnd());
        }
        else if (name == StringTable.ypf(1422489797))
        {
            item.ajne(args[0].ToString());
        }
        else
        {
            throw new BindingException(StringTable.ypf(1422489819));
        }

        return base.InvokeMember(name, target, args);
    }
}
