/// <summary>
/// Value-type snapshot of a node's resolved text paint: four brushes, a tint color and a cached
/// text style. The main constructor builds the style first and resolves each brush against that
/// style's color. Setters change one part at a time, and Equals and GetHashCode cover all six
/// parts.
/// </summary>
internal struct StyleSnapshot2 : System.IEquatable<StyleSnapshot2> {
    private CssValue primaryBrush;
    private CssValue secondaryBrush;
    private CssValue outlineBrush;
    private CssValue shadowBrush;
    private System.Drawing.Color tint;
    private CachedResult<TextStyle> options;
    public StyleSnapshot2(NodeOptions a, StyleContext b, CssStyleDeclaration c) {
        // The text style goes through the singleton's Get, so the snapshot holds the returned
        // CachedResult and not the new TextStyle itself.
        options = OoqSingleton.GetInstance().Get(new TextStyle(a, b, c));
        CssValue3 d = c.GetValueByKey(ValueKind2.PrimaryColor);
        CssValue3 e = c.GetValueByKey(ValueKind2.SecondaryColor);
        CssValue3 f = c.GetValueByKey(ValueKind2.ShadowColor);
        // Primary and secondary brushes pass an extra true flag that the shadow brush leaves out;
        // all three receive the style's color.
        primaryBrush = CssValue.Resolve(d, a, options.GetValue().GetColor(), true);
        secondaryBrush = CssValue.Resolve(e, a, options.GetValue().GetColor(), true);
        shadowBrush = CssValue.Resolve(f, a, options.GetValue().GetColor());
        outlineBrush = NodeOptions.ResolveOutlineBrush(a, c, options.GetValue().GetColor());
        // The tint value must be a CssPrimitiveValue, or the cast throws InvalidCastException.
        tint = ((CssPrimitiveValue)c.GetValueByKey(ValueKind2.TintColor)).GetRGBColorValue().ToColor();
    }
    public StyleSnapshot2(StyleSnapshot2 a) {
        primaryBrush = a.primaryBrush;
        secondaryBrush = a.secondaryBrush;
        outlineBrush = a.outlineBrush;
        tint = a.tint;
        options = a.options;
        shadowBrush = a.shadowBrush;
    }
    internal TextStyle GetOptions() {
        return options.GetValue();
    }
    internal void SetOptions(TextStyle a) {
        // The cache is consulted only when the new style differs, so setting an equal style keeps
        // the current CachedResult.
        if (!options.GetValue().Equals(a)) {
            options = OoqSingleton.GetInstance().Get(a);
        }
    }
    internal CssValue GetPrimaryBrush() {
        return primaryBrush;
    }
    internal void SetPrimaryBrush(CssValue a) {
        primaryBrush = a;
    }
    internal CssValue GetSecondaryBrush() {
        return secondaryBrush;
    }
    internal void SetSecondaryBrush(CssValue a) {
        secondaryBrush = a;
    }
    internal CssValue GetOutlineBrush() {
        return outlineBrush;
    }
    internal void SetOutlineBrush(CssValue a) {
        outlineBrush = a;
    }
    internal System.Drawing.Color GetTint() {
        return tint;
    }
    internal void SetTint(System.Drawing.Color a) {
        tint = a;
    }
    internal CssValue GetShadowBrush() {
        return shadowBrush;
    }
    internal void SetShadowBrush(CssValue a) {
        shadowBrush = a;
    }
    public override bool Equals(object a) {
        if (a == null) {
            return false;
        }
        if (!(a is StyleSnapshot2)) {
            return false;
        }
        return Equals((StyleSnapshot2)a);
    }
    public bool Equals(StyleSnapshot2 a) {
        // Brushes are compared with CssValue's == and the tint by color equality; the options are
        // compared last, as CachedResult objects.
        if (primaryBrush == a.primaryBrush && secondaryBrush == a.secondaryBrush && shadowBrush == a.shadowBrush && outlineBrush == a.outlineBrush && tint == a.tint) {
            return options.Equals((object)a.options);
        }
        return false;
    }
    public override int GetHashCode() {
        // The five parts are folded as (h * 397) ^ next; for example, hashes 1 and 2 give 1 * 397
        // = 397, then 397 ^ 2 = 399, and the options hash is XORed in at the end.
        int b = ((((primaryBrush.GetHashCode() * 397 ^ secondaryBrush.GetHashCode()) * 397 ^ outlineBrush.GetHashCode()) * 397 ^ shadowBrush.GetHashCode()) * 397 ^ tint.GetHashCode()) * 397;
        return b ^ options.GetValue().GetHashCode();
    }
}
