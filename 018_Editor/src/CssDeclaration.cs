/// <summary>
/// Models a named CSS declaration that carries an important flag and a replaceable collection of
/// values, and renders it as text through a resolved format string.
/// </summary>
internal sealed class CssDeclaration : NamedCssValue2 {
    private AttributeCollection values;
    private readonly bool important;
    internal CssDeclaration(TextSpan span, HtmlNode2 node, string name, bool flagged, bool important, AttributeCollection values) : base(span, node, name, flagged) {
        // ValidateName returns success in Key and a message in Value. The base constructor has
        // already run with the name before this check can throw.
        System.Collections.Generic.KeyValuePair<bool, string> validation = IdentifierValidator.ValidateName(name);
        if (!validation.Key) {
            throw new System.ArgumentException(validation.Value, StringResolver.Resolve(-1069213353));
        }
        // important is fixed at construction, while values can be replaced later through SetValue.
        this.important = important;
        this.values = values;
    }
    public AttributeCollection GetValue() {
        return values;
    }
    public void SetValue(AttributeCollection value) {
        values = value;
    }
    public bool IsImportant() {
        return important;
    }
    public override string ToString() {
        FormatOptions options = new FormatOptions();
        options.SetOuterQuote(GalnoRas.Editor.HtmlCss.Serialization.QuoteType.DoubleQuote);
        // The arguments fill the format in order. They are the identifier, then the values
        // serialized with double outer quotes and a resolved separator (empty when there are no
        // values), then the important marker when it is set, and last a marker added only when
        // IsFlagged is false.
        return string.Format(StringResolver.Resolve(-1069213406), new object[]{GetIdentifier(), CollectionHelpers.IsEmpty<INamedValue>(values) ? string.Empty : StringResolver.Resolve(-1069069169) + values.Serialize((ISerializationOptions)options), important ? StringResolver.Resolve(-1069048460) : string.Empty, IsFlagged() ? string.Empty : StringResolver.Resolve(-1069096458)});
    }
}
