using System;

/// <summary>
/// Registers two methods and nine properties, only one of them writable, and dispatches every
/// method itself with no base fallback.
/// </summary>
internal sealed class ComputedStyleResolver : ObjectBase
{
    private static readonly Type targetType;

    static ComputedStyleResolver()
    {
        targetType = typeof(eoe);
    }
    public override void RegisterProperties()
    {
        // These two names are registered as methods; the branches below handle them first.
        base.eyvt(StringTable.xmn(-74974663));
        base.eyvt(StringTable.xmn(-74974673));
        base.eyvu(StringTable.xmn(-74581775), RegistrationKind.ReadOnly);
        base.eyvu(StringTable.xmn(-74974638), RegistrationKind.ReadOnly);
        base.eyvu(StringTable.xmn(-74974643), RegistrationKind.ReadOnly);
        base.eyvu(StringTable.xmn(-74888419), RegistrationKind.ReadOnly);
        // This is the only writable property in the list.
        base.eyvu(StringTable.xmn(-74890262), RegistrationKind.ReadWrite);
        base.eyvu(StringTable.xmn(-74974606), RegistrationKind.ReadOnly);
        base.eyvu(StringTable.xmn(-74945271), RegistrationKind.ReadOnly);
        base.eyvu(StringTable.xmn(-74974610), RegistrationKind.ReadOnly);
        base.eyvu(StringTable.xmn(-74654180), RegistrationKind.ReadOnly);
    }
    public override System.Type TargetType()
    {
        return targetType;
    }
    protected override ScriptValue InvokeMethod(string name, ScriptValue target, ScriptValue[] arguments)
    {
        eoe style = (eoe)target.abcg();
        if (name == StringTable.xmn(-74974663))
        {
            // A null lookup result becomes the empty script value instead of a wrapped null.
            ScriptItem item = style.bjps(arguments[0].ToString());
            if (item == null)
            {
                return bmmp();
            }
            return bmmt(item, item.GetType());
        }
        if (name == StringTable.xmn(-74974673))
        {
            // This lookup has no null check, so a null result throws at GetType.
            rnq rule = style.bjpu(arguments[0].ToString());
            return bmmt(rule, rule.GetType());
        }
        // These three names are accepted but do nothing and return the empty value.
        if (name == StringTable.xmn(-74973806) || name == StringTable.xmn(-74973812) || name == StringTable.xmn(-74973773))
        {
            return bmmp();
        }
        if (name == StringTable.xmn(-74973788))
        {
            return bmmu(style.bjpm());
        }
        if (name == StringTable.xmn(-74973737))
        {
            return bmmw(style.bjpi());
        }
        if (name == StringTable.xmn(-74973753))
        {
            style.bjpn(arguments[0].ToString());
            return bmmp();
        }
        if (name == StringTable.xmn(-74973706))
        {
            // The getter is called twice, once for the value and once for its runtime type.
            return bmmt(style.bjpq(), style.bjpq().GetType());
        }
        if (name == StringTable.xmn(-74973722))
        {
            return bmmt(style.bjpo(), style.bjpo().GetType());
        }
        if (name == StringTable.xmn(-74973929))
        {
            return bmmu(style.bjpl());
        }
        if (name == StringTable.xmn(-74973889))
        {
            // This name returns the same target it was called on.
            return target;
        }
        // Unknown names throw instead of deferring to a base implementation.
        throw new LookupException(StringTable.xmn(-74987967));
    }
    protected override Type ContainerNamespace()
    {
        return ObjectProxy.objectType;
    }
}
