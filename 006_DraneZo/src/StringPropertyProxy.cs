internal sealed partial class StringPropertyProxy : FunctionMapping
{
    protected override ResultValue InvokeMember(string name, ResultValue target, ResultValue[] args)
    {
        xzv item = (xzv)target.adds();
        if (name == StringTable.ypf(1421989611))
        {
            // A null string comes back as cqvk().
            if ((object)item.ghnr() != null) return cqvo(item.ghnr());
            return cqvk();
        }

        if (name == StringTable.ypf(1422489735) || name == StringTable.ypf(1421989627))
        {
            // Stores the text of args[0] and returns cqvj() directly. Unlike IntPropertyProxy's
            // setters, this path never reaches base.InvokeMember.
            item.ghns(args[0].ToString());
            return cqvj();
        }

        return base.InvokeMember(name, target, args);
    }

    protected override void cwnu(ComponentItem component, System.Collections.Generic.Dictionary<string, bool> visited)
    {
        // A null component is ignored; any other component goes to cwnv with the same visited map.
        if (component == null)
        {
            return;
        }

        cwnv(component, visited);
    }

    static StringPropertyProxy() => ReferenceType = typeof(xzv);

    protected override void acjj(ResultValue value) => base.acjj(value);

    public static ResultValue FromString(string value)
    {
        // Works through Instance, which RegisterMembers sets to the proxy that registers.
        return Instance.cqvo(value);
    }

    public override void RegisterMembers()
    {
        acje(StringTable.ypf(1422268441), MappingKind.Property);
        Instance = this;
    }

    public override System.Type ObjectType() => ReferenceType;

    protected override System.Type ParentType() => MemberRegistry.aqxv;
}
