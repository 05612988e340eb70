/*
 * Exposes three read-only values of a LinkElement to script: its href string, the object from
 * bnmy(), and its StyleSheet. The last two are returned only when they are ElementReference
 * instances, converted through ValueConverter.dygb with the binding context.
 */
using System;

internal sealed class LinkElementMap : ElementBinding<LinkElement>
{
    public LinkElementMap(BindingContext context)
        : base(context)
    {

    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string PrimaryName()
    {
        return StringTable.zlf(-881248308);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string SecondaryName()
    {
        return StringTable.zlf(-881248258);
    }

    protected override void RegisterMembers(AttributeRegistry<LinkElement>.Builder builder)
    {
        // Passing MemberKind.ReadOnly with a null setter registers these names with no write path
        // from this map.
        builder.cxuh(StringTable.zlf(-881073038), MemberKind.ReadOnly, new System.Func<LinkElement, ScriptValue2>(this.GetHref), null);
        builder.cxuh(StringTable.zlf(-881248304), MemberKind.ReadOnly, new System.Func<LinkElement, ScriptValue2>(this.GetLinkedResource), null);
        builder.cxuh(StringTable.zlf(-881248340), MemberKind.ReadOnly, new System.Func<LinkElement, ScriptValue2>(this.GetStyleSheet), null);
    }

    private ScriptValue2 GetHref(LinkElement element)
    {
        return base.cxub(element.Href);
    }

    private ScriptValue2 GetLinkedResource(LinkElement element)
    {
        // A null result, or any object that is not an ElementReference, makes the getter return
        // null instead of throwing. Otherwise the reference and base.ckio() go to dygb, and the
        // dyfz() result is returned.
        ElementReference reference = element.bnmy() as ElementReference;
        if (reference == null)
        {
            return null;
        }
        return ValueConverter.dygb(reference, base.ckio()).dyfz();
    }

    private ScriptValue2 GetStyleSheet(LinkElement element)
    {
        ElementReference reference = element.StyleSheet as ElementReference;
        if (reference == null)
        {
            return null;
        }
        return ValueConverter.dygb(reference, base.ckio()).dyfz();
    }
}
