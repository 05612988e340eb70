/*
 * A property grammar for a value of one or two parts. A static constructor builds a shared keyword
 * map, and the metadata overrides report the property as inheritable with emyp as its initial
 * value. ParseCombinedValue walks a chain of tokens and builds a ValueList of at most two values,
 * or returns emyp by itself. ResolveComputedValue turns a one-item list into a pair before the
 * base class resolves it.
 */
using System.Linq;
using System.Runtime.CompilerServices;

internal sealed class BorderWidthGrammar : CodecBase {
    /// <summary>
    /// Built once by the static constructor and shared by every instance. GetKeywordMap returns
    /// this same object.
    /// </summary>
    private static Registry2<CssValue> keywords;
    static BorderWidthGrammar() {
        keywords = new Registry2<CssValue>();
        // emyp is registered first. It is also the initial value, and ParseCombinedValue accepts
        // it only as a lone token.
        keywords.guzc(StringTable5.Lookup(-844740210), Registry6.Defaults.emyp);
        keywords.guzc(StringTable5.Lookup(-844998242), Registry6.Defaults.enkw);
        keywords.guzc(StringTable5.Lookup(-844998259), Registry6.Defaults.enkx);
        keywords.guzc(StringTable5.Lookup(-844865971), Registry6.Defaults.enky);
        keywords.guzc(StringTable5.Lookup(-844865978), Registry6.Defaults.enkz);
        keywords.guzc(StringTable5.Lookup(-844866113), Registry6.Defaults.enla);
        keywords.guzc(StringTable5.Lookup(-844986995), Registry6.Defaults.enlb);
        keywords.guzc(StringTable5.Lookup(-844986988), Registry6.Defaults.enlc);
        keywords.guzc(StringTable5.Lookup(-844986981), Registry6.Defaults.enld);
        keywords.guzc(StringTable5.Lookup(-844986962), Registry6.Defaults.enle);
        keywords.guzc(StringTable5.Lookup(-844986958), Registry6.Defaults.enlf);
    }
    public override string GetPropertyName() {
        return StringTable5.Lookup(-844729154);
    }
    public override ValueKind3 GetPropertyId() {
        return ValueKind3.BorderWidth;
    }
    public override bool IsInheritable() {
        return true;
    }
    public override CssValue GetInitialValue() {
        return Registry6.Defaults.emyp;
    }
    public override Registry2<CssValue> GetKeywordMap() {
        return keywords;
    }
    /// <summary>
    /// Loops over tokens using __n9974b8eb284b77717ada0960 as the step. Any rule broken throws from
    /// ErrorFactory.dwyj with the token's kind. Example: enkw followed by one other type-35 value
    /// fills both slots, and a third token throws.
    /// </summary>
    public override CssValue ParseCombinedValue(Token4 token, ParseContext context) {
        ValueList values = new ValueList();
        bool hasKeyword = false;
        bool hasOther = false;
        for (; token != null; token = token.__n9974b8eb284b77717ada0960()) {
            if (token.__n8122039cc8f56f8135d1af73() == 35) {
                CssValue value = base.ParseCombinedValue(token, context);
                // emyp must stand alone. If the token has a neighbour on either link, parsing
                // throws. Otherwise emyp is returned bare, not wrapped in a list.
                if (value == (CssValue)Registry6.Defaults.emyp) {
                    if (token.__nf1d6064fea5ed108b9f77ad0() != null || token.__n9974b8eb284b77717ada0960() != null) {
                        throw ErrorFactory.dwyj(token.__n8122039cc8f56f8135d1af73());
                    }
                    return value;
                }
                // The Length check runs before the add, so the cap is two values. A type-35 token
                // is also rejected when the token from __nf1d6064fea5ed108b9f77ad0 is not type 35.
                if (values.Length == 2 || token.__nf1d6064fea5ed108b9f77ad0() != null && token.__nf1d6064fea5ed108b9f77ad0().__n8122039cc8f56f8135d1af73() != 35) {
                    throw ErrorFactory.dwyj(token.__n8122039cc8f56f8135d1af73());
                }
                // enkx and enkw share one slot. The other type-35 values share a second slot, so
                // two keywords of the same group throw.
                if (value == (CssValue)Registry6.Defaults.enkx || value == (CssValue)Registry6.Defaults.enkw) {
                    if (hasKeyword) {
                        throw ErrorFactory.dwyj(token.__n8122039cc8f56f8135d1af73());
                    }
                    hasKeyword = true;
                } else {
                    if (hasOther) {
                        throw ErrorFactory.dwyj(token.__n8122039cc8f56f8135d1af73());
                    }
                    hasOther = true;
                }
                values.hbeh(value);
            } else {
                // Mirrors the type-35 rule. A token of any other kind is rejected when the linked
                // token is type 35, or when two values are already held.
                if (values.Length == 2 || token.__nf1d6064fea5ed108b9f77ad0() != null && token.__nf1d6064fea5ed108b9f77ad0().__n8122039cc8f56f8135d1af73() == 35) {
                    throw ErrorFactory.dwyj(token.__n8122039cc8f56f8135d1af73());
                }
                values.hbeh(base.ParseCombinedValue(token, context));
            }
        }
        return values;
    }
    public override CssValue ResolveComputedValue(Element6 element, ParseContext context, DataType2 dataType, CssStyleDeclaration declaration, CssValue value, int id) {
        // CSSValueType 2 is treated as a ValueList. When its only item has a PrimitiveType other
        // than 23, that item is appended again, so [x] becomes [x, x] before the base resolves it.
        if (value.CSSValueType == 2) {
            ValueList list = (ValueList)(object)value;
            if (list.Length == 1) {
                if (((PrimitiveValue)(object)list[0]).PrimitiveType != 23) {
                    list.hbeh(list[0]);
                }
            }
        }
        return base.ResolveComputedValue(element, context, dataType, declaration, value, id);
    }
}
