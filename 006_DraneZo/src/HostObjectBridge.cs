/*
 * Describes the ElementSource host type to the script engine. The static constructor fixes the
 * reported object type. RegisterHostNames declares the callable names and the properties with
 * their access kinds. InvokeMember dispatches a call by comparing its name against StringTable
 * entries and falls back to the base class when none match. RegisterHostNames also stores this
 * object in the static instance, which WrapString relies on.
 */
using System;

internal sealed partial class HostObjectBridge : ClassDescriptor
{
    public HostObjectBridge()
    {
    }

    static HostObjectBridge()
    {
        objectType = typeof(ElementSource);
    }

    public override void RegisterHostNames()
    {
        this.crpx(StringTable.zlf(-881567380));
        this.crpx(StringTable.zlf(-881567363));
        this.crpx(StringTable.zlf(-881567412));
        this.crpx(StringTable.zlf(-880885473));
        this.crpx(StringTable.zlf(-881567400));
        this.crpx(StringTable.zlf(-881567445));
        this.crpx(StringTable.zlf(-881567435));
        this.crpx(StringTable.zlf(-881567485));
        this.crpx(StringTable.zlf(-881567255));
        this.crpx(StringTable.zlf(-880885257));
        this.crpx(StringTable.zlf(-881567257));
        this.crpy(StringTable.zlf(-881153122), RegistrationKind.ReadOnly);
        this.crpy(StringTable.zlf(-881567242), RegistrationKind.ReadOnly);
        this.crpy(StringTable.zlf(-881567652), RegistrationKind.ReadOnly);
        this.crpy(StringTable.zlf(-881567272), RegistrationKind.ReadOnly);
        this.crpy(StringTable.zlf(-881160607), RegistrationKind.ReadWrite);
        this.crpy(StringTable.zlf(-881567276), RegistrationKind.ReadOnly);
        // Set after all names are registered. If WrapString runs before this and nothing else has
        // set instance, it raises NullReferenceException.
        instance = this;
    }

    public override Type GetObjectType()
    {
        return objectType;
    }

    protected override ScriptValue InvokeMember(string a, ScriptValue b, ScriptValue[] c)
    {
        ElementSource source;
        source = (ElementSource)b.zoz();
        // This check, like the three dhov branches after it, does not touch source, so it still
        // answers when the receiver unwraps to null.
        if (a.Equals(StringTable.zlf(-881567693)))
        {
            return dhpd(source == null);
        }
        // These three names match the first three registered with crpx, and each returns dhov().
        if (a == StringTable.zlf(-881567380))
        {
            return dhov();
        }
        if (a == StringTable.zlf(-881567363))
        {
            return dhov();
        }
        if (a == StringTable.zlf(-881567412))
        {
            return dhov();
        }
        if (a == StringTable.zlf(-881567321))
        {
            return dhpa(source.dpcq());
        }
        if (a == StringTable.zlf(-881567310))
        {
            return dhpd(source.dpct());
        }
        if (a == StringTable.zlf(-881567336))
        {
            ElementSource result;
            result = source.dpcu();
            // A null result from dpcu is mapped to dhov(). Otherwise the result is passed with its
            // runtime type from GetType, which may be a subtype of ElementSource.
            if (result == null)
            {
                return dhov();
            }
            return dhoz(result, result.GetType());
        }
        return base.InvokeMember(a, b, c);
    }

    public static ScriptValue WrapString(string a)
    {
        return instance.dhpa(a);
    }

    protected override Type GetTypeCatalog()
    {
        return DocumentObjectBinding.crsd;
    }
}
