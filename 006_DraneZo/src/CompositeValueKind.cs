/// <summary>
/// CSS value kind that parses a chain of keyword tokens into a value list. CreateFromNode converts
/// each token through the base class and follows GetNext until null, so a non-null first token is
/// required. The default is a list holding only none, and the registered keywords are none,
/// underline, overline and line-through.
/// </summary>
internal sealed class CompositeValueKind : ColorKeywordBase {
    private static readonly Registry2<CssValue> valueSet;
    static CompositeValueKind() {
        valueSet = new Registry2<CssValue>();
        valueSet.Register(StringTable5.Lookup(-844725559), Registry6.Defaults.None);
        valueSet.Register(StringTable5.Lookup(-844722672), Registry6.Defaults.Underline);
        valueSet.Register(StringTable5.Lookup(-844994138), Registry6.Defaults.Overline);
        valueSet.Register(StringTable5.Lookup(-844987459), Registry6.Defaults.LineThrough);
    }
    public override string GetName() {
        return StringTable5.Lookup(-844952544);
    }
    public override ValueKind3 GetKindCode() {
        return ValueKind3.CompositeValue;
    }
    public override bool IsConstant() {
        return true;
    }
    public override CssValue CreateDefault() {
        ValueList list = new ValueList();
        list.Add(Registry6.Defaults.None);
        return list;
    }
    public override CssValue CreateFromNode(Token4 token, ParseContext context) {
        ValueList list = new ValueList();
        do {
            list.Add(base.CreateFromNode(token, context));
            token = token.GetNext();
        } while (token != null);
        return list;
    }
    public override Registry2<CssValue> GetValueSet() {
        return valueSet;
    }
}
