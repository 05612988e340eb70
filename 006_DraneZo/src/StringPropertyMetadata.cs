/*
 * Exposes TextValue through CodecDescriptorBase, with four names going to acje as ReadWrite.
 * InvokeMethod handles two getter names, both returning dcwd() through cqvo, and two setter names
 * that pass the first argument's text to dcwe and return cqvj(). Other names fall through to
 * base.InvokeMethod instead of throwing.
 */
using System;

internal sealed partial class StringPropertyMetadata : CodecDescriptorBase
{
    static StringPropertyMetadata()
    {
        etaj = typeof(TextValue);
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
        return etaj;
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override Type ContextType()
    {
        return MemberRegistry.aqxv;
    }

    protected override ResultValue InvokeMethod(string name, ResultValue target,
        ResultValue[] arguments)
    {
        TextValue value = (TextValue)target.adds();
        if (name == StringTable.ypf(1422489779))
        {
            return cqvo(value.dcwd());
        }

        if (name == StringTable.ypf(1421989611))
        {
            return cqvo(value.dcwd());
        }

        if (name == StringTable.ypf(1422489735) || name == StringTable.ypf(1421989627))
        {
            // The arguments array needs at least one element, or this throws
            // IndexOutOfRangeException.
            value.dcwe(arguments[0].ToString());
            return cqvj();
        }

        return base.InvokeMethod(name, target, arguments);
    }
}
