/// <summary>
/// Base for CSS at-rule nodes that holds a rule name and an optional ColorValue condition, with two
/// factory overloads that pick a concrete subclass by comparing the lowercased name with keys from
/// StringTable3. The one-argument Create knows four subclasses. The two-argument Create tries a
/// longer chain that checks the same four keys again and passes the condition to each constructor.
/// A name with no matching key, or a constructor that throws CssParseException, yields null rather
/// than a node, so callers must test the result.
/// </summary>
internal abstract class CssAtRule : CssNode {
    /// <summary>
    /// Stored exactly as passed in, so the original letter case survives even though matching uses
    /// the lowercased form.
    /// </summary>
    private string name;
    /// <summary>
    /// Null when the name-only constructor is used; the text builder below then leaves the
    /// condition part out.
    /// </summary>
    private ColorValue condition;
    protected CssAtRule(string name) {
        this.name = name;
    }
    protected CssAtRule(string name, ColorValue condition) : this(name) {
        this.condition = condition;
    }
    public static CssAtRule Create(string name) {
        try {
            // Matching is case-insensitive through this lowercased copy; a null name throws here,
            // and that exception is not caught below.
            string key = name.ToLower();
            if (key == StringTable3.fnyf(-1479909233)) {
                return new PageRule(name);
            }
            if (key == StringTable3.fnyf(-1479623388)) {
                return new FontFaceRule(name);
            }
            if (key == StringTable3.fnyf(-1479623210)) {
                return new MediaRule(name);
            }
            if (key == StringTable3.fnyf(-1479622277)) {
                return new NamespaceRule(name);
            }
            // Any name outside these four keys ends here, and the caller gets null rather than an
            // exception.
            return null;
        } catch (CssParseException) {
            return null;
        }
    }
    /// <summary>
    /// Keys are tried from top to bottom and the first equal one wins; the four keys of the
    /// one-argument overload appear again further down, so those subclasses can also be built with
    /// a condition.
    /// </summary>
    public static CssAtRule Create(string name, ColorValue condition) {
        try {
            string key = name.ToLower();
            if (key == StringTable3.fnyf(-1479928431)) {
                return new ViewportRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479867322)) {
                return new KeyframesRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479929137)) {
                return new SupportsRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479928927)) {
                return new DocumentRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479867305)) {
                return new CounterStyleRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479867085)) {
                return new LayerRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623272)) {
                return new ImportRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623234)) {
                return new CharsetRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623593)) {
                return new ColorProfileRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623604)) {
                return new FontFeatureRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623584)) {
                return new FontPaletteRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623656)) {
                return new PropertyRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623632)) {
                return new ScopeRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623283)) {
                return new StartingStyleRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623646)) {
                return new MarginRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479909233)) {
                return new PageRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623223)) {
                return new FontFeatureValuesRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623175)) {
                return new PositionTryRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623388)) {
                return new FontFaceRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623210)) {
                return new MediaRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623191)) {
                return new SwashRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623460)) {
                return new FontVariantRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623437)) {
                return new FontSizeRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479623450)) {
                return new PageMarginRule(name, condition);
            }
            if (key == StringTable3.fnyf(-1479622277)) {
                return new NamespaceRule(name, condition);
            }
            return null;
        } catch (CssParseException) {
            return null;
        }
    }
    /// <summary>
    /// Builds a bracketed text: an opening parenthesis, the name, then the condition's CSSText
    /// through a format string from StringTable3 only when a condition exists, then a closing
    /// parenthesis; with no condition a rule named X gives (X).
    /// </summary>
    public override string __n14b85b2d73ab787ce0dfec4d() {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append('(');
        builder.Append(name);
        if (condition != null) {
            builder.AppendFormat(StringTable3.fnyf(-1479623533), condition.CSSText);
        }
        builder.Append(')');
        return builder.ToString();
    }
}
