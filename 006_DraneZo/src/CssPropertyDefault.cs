/*
 * Declares a supported property whose default is gmun. A static resolver maps four keyword strings
 * to gmun, gmuo, gngc and gngd.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class CssPropertyDefault : OptionsBase
{
    static IResolver<Element3> keywords;

    [SpecialName]
    public override string DisplayName() => 
        StringTable.bjbg(391317343);

    [SpecialName]
    public override ElementKind2 TypeCode() => 
        ElementKind2.DefaultProperty;

    [SpecialName]
    public override bool IsSupported() => 
        true;

    public override Element3 GetDefaultValue() => 
        FieldCatalog.FieldKinds.gmun;

    public override IResolver<Element3> __nfdde95fca94b822faab62a08() => 
        keywords;

    static CssPropertyDefault()
    {
        // The resolver is built once here and shared by every instance through
        // __nfdde95fca94b822faab62a08.
        keywords = new IResolver<Element3>();
        keywords.ahsg(StringTable.bjbg(391531785), FieldCatalog.FieldKinds.gmun);
        keywords.ahsg(StringTable.bjbg(391522775), FieldCatalog.FieldKinds.gmuo);
        keywords.ahsg(StringTable.bjbg(391282236), FieldCatalog.FieldKinds.gngc);
        keywords.ahsg(StringTable.bjbg(391282253), FieldCatalog.FieldKinds.gngd);
    }
}
