/// <summary>
/// Style declaration that keeps raw CSS text with its document context and parses the text only on
/// demand. ResolveChild parses once while NeedsParse is set. It uses the Parsing flag to block
/// re-entry, drops existing entries first, clears both flags and then reads the entry. GetValue
/// returns a stored value, or parses one for that index when none is stored.
/// </summary>
internal sealed class ElementReference : CssStyleDeclaration {
    private string cssText;
    private DocumentContext context;

    public ElementReference(DocumentContext context, string cssText) : base((ParseContext)((CreationContext)context.Context).GetParseContext()) {
        this.cssText = cssText;
        this.context = context;
    }

    public override CssValue GetValue(int index) {
        ElementRecord record = GetEntry(index);
        if (record == null || !record.HasValue()) {
            return Parser.ParseValue(this, default(IDomKey), index);
        }
        return record.GetValue();
    }

    internal override ElementRecord ResolveChild(int index) {
        if (Flags.IsSet(CssStyleDeclaration.StyleFlags.NeedsParse) && !Flags.IsSet(CssStyleDeclaration.StyleFlags.Parsing)) {
            Flags.Set(CssStyleDeclaration.StyleFlags.Parsing);
            if (Length != 0) {
                ClearEntries();
            }
            Parser.ParseText(this, cssText, default(IDomKey));
            Flags.Clear(CssStyleDeclaration.StyleFlags.Parsing);
            Flags.Clear(CssStyleDeclaration.StyleFlags.NeedsParse);
        }
        return base.GetEntry(index);
    }
}
