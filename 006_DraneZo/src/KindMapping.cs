/*
 * Overrides base members for the property under IPropertyKey.InitialLetterAlign: an eight-entry
 * value map built once in the static constructor, a default of cky.clf.bejg, and disabled by
 * default. ResolveValue reads the element's Display value through the engine and uses base
 * resolution only for some targets or that display value, returning the default otherwise.
 */
using System.Runtime.CompilerServices;

internal sealed class KindMapping : uv
{
    private static rur<ICssValue> valueMap;

    static KindMapping()
    {
        KindMapping.valueMap = new rur<ICssValue>();
        KindMapping.valueMap.fajw(StringTable.gike(-259947042), cky.clf.bejg);
        KindMapping.valueMap.fajw(StringTable.gike(-259978307), cky.clf.bejh);
        KindMapping.valueMap.fajw(StringTable.gike(-259978330), cky.clf.beji);
        KindMapping.valueMap.fajw(StringTable.gike(-259944458), cky.clf.bejj);
        KindMapping.valueMap.fajw(StringTable.gike(-259666458), cky.clf.belv);
        KindMapping.valueMap.fajw(StringTable.gike(-259951780), cky.clf.beju);
        KindMapping.valueMap.fajw(StringTable.gike(-259925552), cky.clf.bejk);
        KindMapping.valueMap.fajw(StringTable.gike(-259666537), cky.clf.belw);
    }

    [SpecialName]
    public override string GetTypeName()
    {
        return StringTable.gike(-259917918);
    }

    [SpecialName]
    public override IPropertyKey GetKind()
    {
        return IPropertyKey.InitialLetterAlign;
    }

    [SpecialName]
    public override bool IsEnabledByDefault()
    {
        return false;
    }

    public override ICssValue GetDefaultValue()
    {
        return cky.clf.bejg;
    }

    public override rur<ICssValue> GetValueMap()
    {
        return KindMapping.valueMap;
    }

    public override ICssValue ResolveValue(ElementNode element, IStyleEngine engine, PseudoTarget target, StyleDeclaration declaration, ICssValue parentValue, int index)
    {
        ICssValue display = engine.eibr(element, target, engine.eibm(IPropertyKey.Display));
        ICssValue result;
        // Base resolution runs for target None, for FirstLetter, or when the Display value is the
        // cky.clf.beim instance; == on ICssValue compares references, so an equal but distinct
        // object does not match. Any other case yields cky.clf.bejg and leaves the declaration,
        // parent value and index unused.
        if (target == PseudoTarget.None || target == PseudoTarget.FirstLetter || display == cky.clf.beim)
        {
            result = base.ResolveValue(element, engine, target, declaration, parentValue, index);
        }
        else
        {
            ICssValue defaultValue = this.GetDefaultValue();
            result = defaultValue;
        }
        return result;
    }
}
