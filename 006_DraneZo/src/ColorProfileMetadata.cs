/*
 * Exposes ColorProfile through FunctionMapping. Besides the static type cache and four ReadWrite
 * names passed to acje, InvokeMethod maps method names onto ColorProfile calls. Getter names
 * return the result of atxn, atxp or atxr wrapped by cqvo. Setter names pass the first argument's
 * text to atxo, atxq or atxs and then return base.InvokeMethod's result. Any other name throws
 * BindingException.
 */
using System;

internal sealed partial class ColorProfileMetadata : FunctionMapping
{
    static ColorProfileMetadata()
    {
        elementType = typeof(ColorProfile);
    }

    public override void DefineProperties()
    {
        acje(StringTable.ypf(1422489763), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422079549), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422763933), MappingKind.ReadWrite);
        acje(StringTable.ypf(1422268441), MappingKind.ReadWrite);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Type TargetType()
    {
        return elementType;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ContextType()
    {
        return MemberRegistry.aqxv;
    }

    protected override ResultValue InvokeMethod(string name, ResultValue target,
        ResultValue[] arguments)
    {
        // target.adds() must yield a ColorProfile, or the cast throws InvalidCastException.
        ColorProfile profile = (ColorProfile)target.adds();
        // Either of two names reaches atxn, and either of two names below reaches atxo.
        if (name == StringTable.ypf(1422489779) || name == StringTable.ypf(1421989611))
        {
            return cqvo(profile.atxn());
        }

        if (name == StringTable.ypf(1422489755))
        {
            return cqvo(profile.atxp());
        }

        if (name == StringTable.ypf(1422489847))
        {
            return cqvo(profile.atxr());
        }

        // The setters read arguments[0], so an empty arguments array throws
        // IndexOutOfRangeException.
        if (name == StringTable.ypf(1422489735) || name == StringTable.ypf(1421989627))
        {
            profile.atxo(arguments[0].ToString());
        }
        else if (name == StringTable.ypf(1422489829))
        {
            profile.atxq(arguments[0].ToString());
        }
        else if (name == StringTable.ypf(1422489797))
        {
            profile.atxs(arguments[0].ToString());
        }
        else
        {
            throw new BindingException(StringTable.ypf(1422489819));
        }

        return base.InvokeMethod(name, target, arguments);
    }
}
