/*
 * Exposes methods of xng objects by name. RegisterFunctions registers five functions and one
 * read-only property. InvokeFunction unwraps the target and the arguments, calls the matching xng
 * member, and wraps the result. Names it does not match raise nvi instead of falling back to a
 * base class.
 */
#pragma warning disable
internal sealed partial class ElementFunctions : nyz
{
    static ElementFunctions()
    {
        targetType = typeof(xng);
    }

    public override void RegisterFunctions()
    {
        dsjy(LocalizedStrings.zdm(1905627850));
        dsjy(LocalizedStrings.zdm(1906236940));
        dsjy(LocalizedStrings.zdm(1905343907));
        dsjy(LocalizedStrings.zdm(1905418344));
        dsjy(LocalizedStrings.zdm(1905419674));
        dsjz(LocalizedStrings.zdm(1905380740), qjg.Read);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override System.Type ClrType()
    {
        return targetType;
    }

    protected override nly InvokeFunction(string name, nly target, nly[] args)
    {
        // Every branch calls a member of the element, so a null element throws. Arguments are read
        // by position, so too few of them raise IndexOutOfRangeException.
        xng element = (xng)target.__nd36ea1c4b68098cc959820da();
        if (name == LocalizedStrings.zdm(1905627850))
        {
            element.fxta((cff)args[0].__n8cb97501ac2eb29de1ebfe4d());
            return dulr();
        }
        if (name == LocalizedStrings.zdm(1906236940))
        {
            element.fxtb((cff)args[0].__n8cb97501ac2eb29de1ebfe4d(), (cff)args[1].__n8cb97501ac2eb29de1ebfe4d());
            return dulr();
        }
        if (name == LocalizedStrings.zdm(1905343907))
        {
            // As in the name lookup below, a miss returns dulr() and a hit is wrapped with its
            // runtime type.
            cff found = element.fxtc(args[0].__n6a36dc59d64ed984ad7aa6c0());
            if (found == null)
            {
                return dulr();
            }
            return dulv(found, found.GetType());
        }
        if (name == LocalizedStrings.zdm(1905418344))
        {
            // This argument is turned into text with ToString() instead of being unwrapped to an
            // object.
            cff named = element.fxtd(args[0].ToString());
            if (named == null)
            {
                return dulr();
            }
            return dulv(named, named.GetType());
        }
        if (name == LocalizedStrings.zdm(1905419674))
        {
            element.fxtf((cff)args[0].__n8cb97501ac2eb29de1ebfe4d());
            return dulr();
        }
        if (name == LocalizedStrings.zdm(1906160699))
        {
            return duly(element.fxsz());
        }
        throw new nvi(LocalizedStrings.zdm(1906234197));
    }
}
#pragma warning restore
