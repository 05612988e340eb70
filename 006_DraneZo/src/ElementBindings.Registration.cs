/*
 * Exposes members of cff objects by name. The static constructor fixes the element type, and
 * RegisterEntries registers eleven functions and six properties (five read-only, one read-write)
 * and then publishes the instance. InvokeFunction unwraps the target and dispatches on the name,
 * comparing it with strings from LocalizedStrings. The static LookupBinding goes through that
 * published instance, so RegisterEntries must run before it.
 */
#pragma warning disable
internal sealed partial class ElementBindings : mkp
{
    static ElementBindings()
    {
        elementType = typeof(cff);
    }

    public override void RegisterEntries()
    {
        dsjy(LocalizedStrings.zdm(1906233666));
        dsjy(LocalizedStrings.zdm(1906233523));
        dsjy(LocalizedStrings.zdm(1906233506));
        dsjy(LocalizedStrings.zdm(1905419625));
        dsjy(LocalizedStrings.zdm(1906233494));
        dsjy(LocalizedStrings.zdm(1906233477));
        dsjy(LocalizedStrings.zdm(1906233595));
        dsjy(LocalizedStrings.zdm(1906233581));
        dsjy(LocalizedStrings.zdm(1906233543));
        dsjy(LocalizedStrings.zdm(1905419441));
        dsjy(LocalizedStrings.zdm(1906233545));
        dsjz(LocalizedStrings.zdm(1905387406), qjg.Read);
        dsjz(LocalizedStrings.zdm(1906233400), qjg.Read);
        dsjz(LocalizedStrings.zdm(1906233746), qjg.Read);
        dsjz(LocalizedStrings.zdm(1906233366), qjg.Read);
        dsjz(LocalizedStrings.zdm(1905384845), qjg.ReadWrite);
        dsjz(LocalizedStrings.zdm(1906233370), qjg.Read);
        // This is set only after every entry is registered; until then the static LookupBinding
        // dereferences null.
        instance = this;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ClrType()
    {
        return elementType;
    }

    protected override nly InvokeFunction(string name, nly target, nly[] args)
    {
        // The target is unwrapped and cast once. Only the next check works with a null element;
        // every branch that calls a member on the element throws NullReferenceException when it is
        // null.
        cff element = (cff)target.__nd36ea1c4b68098cc959820da();
        if (name.Equals(LocalizedStrings.zdm(1906233853)))
        {
            return dulz(element == null);
        }
        // These three names are registered with dsjy above, and each returns dulr() without
        // touching the element.
        if (name == LocalizedStrings.zdm(1906233666))
        {
            return dulr();
        }
        if (name == LocalizedStrings.zdm(1906233523))
        {
            return dulr();
        }
        if (name == LocalizedStrings.zdm(1906233506))
        {
            return dulr();
        }
        if (name == LocalizedStrings.zdm(1906233353))
        {
            return dulw(element.aqrs());
        }
        if (name == LocalizedStrings.zdm(1906233468))
        {
            return dulz(element.__n14d999d4b81827eaa9ce55c7());
        }
        if (name == LocalizedStrings.zdm(1906233430))
        {
            cff related = element.__n9ec9e527be41f2b203ce90f2();
            // A missing related element returns dulr() rather than wrapping null; otherwise the
            // result is wrapped with its runtime type, not with cff.
            if (related == null)
            {
                return dulr();
            }
            return dulv(related, related.GetType());
        }
        // Names not matched here fall through to the base class.
        return base.InvokeFunction(name, target, args);
    }

    public static nly LookupBinding(string name)
    {
        return instance.dulw(name);
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override System.Type __nabbe45c18e3237e27db31899()
    {
        return xnj.fxti;
    }
}
#pragma warning restore
