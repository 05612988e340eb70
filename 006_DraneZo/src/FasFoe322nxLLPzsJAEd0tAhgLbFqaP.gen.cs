/// <summary>
/// Defines two style rules, an XML reader for rule settings, a generic pair and two setting values.
/// Each rule's Matches reads one property from a CSS style declaration and returns true when the
/// property is absent. RatioInRangeRule turns the value into a percentage and accepts 5 to 12
/// inclusive, and AllowedValueRule accepts only one of four table strings. XmlConfig.FromXml fills
/// a label from child elements, then a kind and a source from attributes. IntegerSetting3 parses a
/// number out of its text and turns it into a flag on the render state, while FlagSetting ignores
/// its text and disables the context.
/// </summary>
internal sealed class RatioInRangeRule : RuleBase2 {
    public RatioInRangeRule() : base(StringTable5.Lookup(-844763445), StringTable5.Lookup(-844738376)) {
        SetDescription(StringTable5.Lookup(-844763438));
    }
    protected override bool Matches(ICssStyleDeclaration style) {
        PrimitiveValue value, reference;
        double amount, ratio;
        CssValue cssValue = style.GetPropertyCssValue(StringTable5.Lookup(-844738376));
        if (cssValue == (CssValue)null) {
            return true;
        }
        value = (PrimitiveValue)(object)cssValue;
        // The reference value may be absent; its amount then defaults to 0.
        reference = (PrimitiveValue)(object)style.GetPropertyCssValue(StringTable5.Lookup(-844736787));
        amount = value.GetFloatValue(value.PrimitiveType);
        double referenceAmount = (object)reference == null ? 0d : reference.GetFloatValue(reference.PrimitiveType);
        // Types 2 and 3 need no reference: type 2 is taken as the percentage itself, and type 3 is
        // scaled by 100, so 0.08 gives 8.
        if (value.PrimitiveType == 2) {
            ratio = amount;
        } else if (value.PrimitiveType == 3) {
            ratio = amount * 100d;
        } else {
            // Other types are expressed as a percentage of the reference, with both converted to
            // points first when their types differ. A value of 10 against 100 gives 10, which
            // matches; a zero reference amount gives an infinite or NaN ratio, which fails the
            // range test.
            if (reference.PrimitiveType != value.PrimitiveType) {
                amount = RatioCalculator.ToUnit(value, Unit.Point);
                referenceAmount = RatioCalculator.ToUnit(reference, Unit.Point);
            }
            ratio = amount / referenceAmount * 100d;
        }
        return ratio >= 5d && ratio <= 12d;
    }
}
internal sealed class AllowedValueRule : RuleBase2 {
    private readonly string[] allowedValues = new string[]{StringTable5.Lookup(-844727532), StringTable5.Lookup(-844711993), StringTable5.Lookup(-844736838), StringTable5.Lookup(-844726658)};
    public AllowedValueRule() : base(StringTable5.Lookup(-844763805), StringTable5.Lookup(-844763799)) {
        SetDescription(StringTable5.Lookup(-844763891));
    }
    protected override bool Matches(ICssStyleDeclaration style) {
        CssValue cssValue = style.GetPropertyCssValue(StringTable5.Lookup(-844738536));
        if (cssValue != (CssValue)null) {
            // Contains uses the default string comparer, so the match is exact and case-sensitive.
            string text = ((object)cssValue as PrimitiveValue).GetStringValue();
            return System.Linq.Enumerable.Contains<string>((System.Collections.Generic.IEnumerable<string>)allowedValues, text);
        }
        return true;
    }
}
internal class XmlConfig {
    private string label;
    private RuleKind kind;
    private string source;
    internal string GetLabel() {
        return label;
    }
    internal void SetLabel(string value) {
        label = value;
    }
    internal RuleKind GetKind() {
        return kind;
    }
    internal void SetKind(RuleKind value) {
        kind = value;
    }
    internal string GetSource() {
        return source;
    }
    internal void SetSource(string value) {
        source = value;
    }
    /// <summary>
    /// Children are read before attributes, but the two set different fields, so the order does not
    /// change the result.
    /// </summary>
    internal static XmlConfig FromXml(System.Xml.XmlNode node) {
        XmlConfig config = new XmlConfig();
        ReadChildren(node, config);
        ReadAttributes(node, config);
        return config;
    }
    private static void ReadChildren(System.Xml.XmlNode node, XmlConfig config) {
        // Every child whose local name matches sets the label, so the last match wins; other
        // children are ignored.
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (child.LocalName.Equals(StringTable5.Lookup(-844457065), System.StringComparison.OrdinalIgnoreCase)) {
                config.SetLabel(child.InnerText);
            }
        }
    }
    /// <summary>
    /// Values are compared case-insensitively; a value that matches none of the three leaves the
    /// kind unchanged.
    /// </summary>
    private static void ReadKind(XmlConfig config, System.Xml.XmlAttribute attribute) {
        if (attribute.Value.Equals(StringTable5.Lookup(-845004206), System.StringComparison.OrdinalIgnoreCase)) {
            config.SetKind(RuleKind.Error);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844178177), System.StringComparison.OrdinalIgnoreCase)) {
            config.SetKind(RuleKind.Warning);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-844178197), System.StringComparison.OrdinalIgnoreCase)) {
            config.SetKind(RuleKind.Info);
        }
    }
    private static void ReadAttributes(System.Xml.XmlNode node, XmlConfig config) {
        // Attribute names are compared case-insensitively, and attributes with any other name are
        // ignored.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844737472), System.StringComparison.OrdinalIgnoreCase)) {
                ReadKind(config, attribute);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844457568), System.StringComparison.OrdinalIgnoreCase)) {
                config.SetSource(attribute.Value);
            }
        }
    }
}
internal sealed class Pair2<TFirst, TSecond> : System.IFormattable {
    private TFirst first;
    private TSecond second;
    public Pair2(TFirst first, TSecond second) {
        SetFirst(first);
        SetSecond(second);
    }
    private static readonly System.Collections.Generic.IEqualityComparer<TFirst> firstComparer = System.Collections.Generic.EqualityComparer<TFirst>.Default;
    private static readonly System.Collections.Generic.IEqualityComparer<TSecond> secondComparer = System.Collections.Generic.EqualityComparer<TSecond>.Default;
    public TFirst GetFirst() {
        return first;
    }
    public void SetFirst(TFirst value) {
        first = value;
    }
    public TSecond GetSecond() {
        return second;
    }
    public void SetSecond(TSecond value) {
        second = value;
    }
    /// <summary>
    /// Combines the parts as (h1 &lt;&lt; 3) ^ h2, with a null part contributing nothing. Hashes 1
    /// and 2 give 8 ^ 2 = 10, and a null first part leaves just h2.
    /// </summary>
    public override int GetHashCode() {
        int hash = 0;
        if ((object)GetFirst() != null) {
            hash = Pair2<TFirst, TSecond>.firstComparer.GetHashCode(GetFirst());
        }
        if ((object)GetSecond() != null) {
            hash = hash << 3 ^ Pair2<TFirst, TSecond>.secondComparer.GetHashCode(GetSecond());
        }
        return hash;
    }
    public override bool Equals(object obj) {
        Pair2<TFirst, TSecond> other = obj as Pair2<TFirst, TSecond>;
        if (other == null) {
            return false;
        }
        // Uses the default equality comparers of both type arguments; only another Pair2 with the
        // same type arguments can be equal.
        return Pair2<TFirst, TSecond>.firstComparer.Equals(GetFirst(), other.GetFirst()) && Pair2<TFirst, TSecond>.secondComparer.Equals(GetSecond(), other.GetSecond());
    }
    public override string ToString() {
        return ToString((string)null, (System.IFormatProvider)System.Globalization.CultureInfo.CurrentCulture);
    }
    /// <summary>
    /// A null format falls back to a table entry; format item 0 receives the first value and item 1
    /// the second.
    /// </summary>
    public string ToString(string format, System.IFormatProvider formatProvider) {
        if (format == null) {
            format = StringTable5.Lookup(-845075600);
        }
        return string.Format(formatProvider, format, new object[]{GetFirst(), GetSecond()});
    }
}
internal sealed class IntegerSetting3 : OperandBase2 {
    private int number;
    public override string TypeKey() {
        return StringTable5.Lookup(-844201312);
    }
    public int GetValue() {
        return number;
    }
    public void SetValue(int value) {
        number = value;
    }
    /// <summary>
    /// Drops the first two characters and the last one: "ab12c" gives Substring(2, 2) = "12", so
    /// number becomes 12. Text of three characters or fewer gives 0, and a non-numeric middle makes
    /// int.Parse throw. The return value is 0 either way.
    /// </summary>
    public override int ParseValue(string text) {
        StoreText(text);
        if (text.Length > 3) {
            number = int.Parse(text.Substring(2, text.Length - 1 - 2));
        } else {
            number = 0;
        }
        return 0;
    }
    /// <summary>
    /// Only the value 1 clears the flag; any other number, including 0, sets it on Target.
    /// </summary>
    public override void WriteTo(RenderContext2 context) {
        bool enabled = true;
        if (number == 1) {
            enabled = false;
        }
        context.GetState().SetFlag(enabled, Target);
    }
    public override string ToString() {
        // The number replaces every occurrence of one table string inside another before Decorate
        // is applied.
        string text = ValueBase3.Prefix + StringTable5.Lookup(-844201290).Replace(StringTable5.Lookup(-844751025), number.ToString());
        return Decorate(text);
    }
}
internal sealed class FlagSetting : ValueBase3 {
    public override string TypeKey() {
        return StringTable5.Lookup(-844198400);
    }
    /// <summary>
    /// The text is ignored and nothing is stored.
    /// </summary>
    public override int ParseValue(string text) {
        return 0;
    }
    public override void WriteTo(RenderContext2 context) {
        context.SetEnabled(false);
    }
    /// <summary>
    /// Uses the same table entry as TypeKey, after the shared prefix.
    /// </summary>
    public override string ToString() {
        return ValueBase3.Prefix + StringTable5.Lookup(-844198400);
    }
}
