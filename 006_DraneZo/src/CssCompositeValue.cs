/*
 * Handles a composite property whose value is parsed from a chain of values into a list of
 * Element3 items. A lone item is padded to two with gmun. The gmvg and gmvh keywords are accepted
 * only when they stand alone. A static resolver maps three keyword strings to field kinds, and the
 * default list holds two gmun entries.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CssCompositeValue : ValueLookup
{
    static IResolver<Element3> keywords;

    [SpecialName]
    public override string DisplayName() => 
        StringTable.bjbg(391314088);

    [SpecialName]
    public override ElementKind2 TypeCode() => 
        ElementKind2.CompositeProperty;

    [SpecialName]
    public override bool IsSupported() => 
        false;

    public override Element3 CreateDefaultList() => 
        new IValueList2(new Element3[] { FieldCatalog.FieldKinds.gmun, FieldCatalog.FieldKinds.gmun });

    public override IResolver<Element3> __nfdde95fca94b822faab62a08() => 
        keywords;

    public override Element3 __nf099708ae44ad5be1b2feeff(IChainedValue value, IAtomTable atoms)
    {
        IValueList2 list = new IValueList2();
        while (value != null)
        {
            Element3 item = base.__nf099708ae44ad5be1b2feeff(value, atoms);
            // This is a reference comparison. If the parsed item is gmvg or gmvh, any neighbouring
            // value (Normalize or Invert not null) is an error thrown from ijj.ccof with the
            // item's CSS text. Otherwise the keyword alone is the result.
            if ((item == FieldCatalog.FieldKinds.gmvg as Element3) || (item == FieldCatalog.FieldKinds.gmvh as Element3))
            {
                if ((value.Normalize() != null) || (value.Invert() != null))
                {
                    throw ijj.ccof(item.CSSText);
                }
                return item;
            }
            list.fjmz(item);
            // Invert advances to the next value in the chain, and the loop ends when it returns
            // null.
            value = value.Invert();
        }
        // One value is padded, so input [x] yields [x, gmun]. Two or more are kept as read. A null
        // chain skips the loop and returns an empty list.
        if (list.Length == 1)
        {
            list.fjmz(FieldCatalog.FieldKinds.gmun);
        }
        return list;
    }

    public override Element3 Evaluate(Element2 element, IAtomTable atoms, TextRangeKind range, CssStyleDeclaration style, Element3 value, int index) => 
        base.Evaluate(element, atoms, range, style, value, index);

    static CssCompositeValue()
    {
        keywords = new IResolver<Element3>();
        keywords.ahsg(StringTable.bjbg(391279009), FieldCatalog.FieldKinds.gmvg);
        keywords.ahsg(StringTable.bjbg(391279037), FieldCatalog.FieldKinds.gmvh);
        keywords.ahsg(StringTable.bjbg(391531785), FieldCatalog.FieldKinds.gmun);
    }
}
