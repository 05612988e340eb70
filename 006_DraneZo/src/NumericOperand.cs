/// <summary>
/// Opacity property parser whose initial value is afme. ComputeValue reads an Int16 tag, then its
/// payload: 0xD reads an Int32, 0xE reads a single, 0x17 reads a single and divides it by 100 (50
/// becomes 0.5, with unit code 2 instead of 1), and 0x42 hands off to CssValue2.ParseValue; any
/// other tag throws. ResolveValue casts the base result to CssLength3, then replaces a number below
/// 0 with Standard2 and a number above 1 with afme, so only values from 0 through 1 pass through
/// unchanged.
/// </summary>
internal sealed class NumericOperand : ValueParserBase {
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580376797);
    }

    public override ValueKind2 GetValueType() {
        return ValueKind2.Opacity;
    }

    public override bool __n9d64a99af659c8417d6daca9() {
        return true;
    }

    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.afme;
    }

    public override CssValue3 ComputeValue(IMeasurement parser, StyleEngine document) {
        switch (parser.GetInt16())
        {
            case 0xD:
                return new CssLength3(parser.GetInt32(), 1);
            case 0x17:
                return new CssLength3(parser.GetSingle() / 100.0f, 2);
            case 0xE:
                return new CssLength3(parser.GetSingle(), 1);
            case 0x42:
                return CssValue2.ParseValue(parser);
            default:
                throw CharUtils.InvalidValue(parser.GetInt16());
        }
    }

    public override CssValue3 ResolveValue(Element6 parentPage, StyleEngine document, TextBoundary context, CssStyleDeclaration owner, CssValue3 result, int level) {
        CssLength3 value = (CssLength3)base.ResolveValue(parentPage, document, context, owner, result, level);
        float number = value.GetFloatValue(value.PrimitiveType);
        if (number < 0)
        {
            return ValueCatalog.Palette.Standard2;
        }
        else if (number > 1)
        {
            return ValueCatalog.Palette.afme;
        }
        else
            return value;
    }
}
