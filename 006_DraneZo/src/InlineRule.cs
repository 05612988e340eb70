/// <summary>
/// Handles inline elements, reporting itself empty with the Inline flag and kind. OpenTag sets
/// drzq(true) when the node is an element and drye's rule is Nested. It then raises the drzl depth,
/// sets a Span marker and writes one of two strings chosen by drzp. CloseTag adds ElementMarker(2),
/// writes the same choice, calls bpcx and drzr, and lowers the depth, so tags must pair. Whitespace
/// is Required when drxy's rule is TrimSensitive and the text's first character is missing or fails
/// CharFilter.ggce. It is None when that rule is empty and Required otherwise; separators check the
/// other text's last character likewise.
/// </summary>
internal sealed class InlineRule : RuleBase {
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsEmpty() {
        return true;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override NodeFlagsEnum NodeFlags() {
        return NodeFlagsEnum.Inline;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override DisplayKind Kind() {
        return DisplayKind.Inline;
    }

    public override bool OpenTag(HtmlElement element, ParseContext context) {
        if (context.drxl().brhu() == NodeType.Element && context.drye() != null && (context.drye().drxw().NodeFlags() & NodeFlagsEnum.Nested) == NodeFlagsEnum.Nested) {
            context.drzq(true);
        }

        context.drzm(context.drzl() + 1);
        context.drzs(MarkerKind.Span);
        OutputWriter2 output = context.drxq();
        output.bpdh(context, context.drzp() ? StringTable2.GetString2(-1499746819) : StringTable2.GetString2(-1499746878));

        return false;
    }

    public override bool CloseTag(HtmlElement element, ParseContext context) {
        context.drxq().bpcv(new ElementMarker(2));
        context.drxq().bpdh(context, context.drzp() ? StringTable2.GetString2(-1499746819) : StringTable2.GetString2(-1499746878));
        context.drxq().bpcx();
        context.drzr();
        context.drzm(context.drzl() - 1);

        return false;
    }

    public override PolicyResult GetWhitespacePolicy(ParseContext context) {
        if (context.drxy() != null && (context.drxy().drxw().NodeFlags() & NodeFlagsEnum.TrimSensitive) == NodeFlagsEnum.TrimSensitive && context.drxl().brhu() == NodeType.Text) {
            string text = context.drxu().TextContent;
            if (text.Length == 0 || !CharFilter.ggce(text[0])) {
                return PolicyResult.Required;
            }
        }

        if (context.drxy() != null && context.drxy().drxw().IsEmpty()) {
            return PolicyResult.None;
        }

        return PolicyResult.Required;
    }

    public override PolicyResult GetSeparatorPolicy(ParseContext context, ParseContext other) {
        if ((context.drxw().NodeFlags() & NodeFlagsEnum.TrimSensitive) == NodeFlagsEnum.TrimSensitive && context.drxl().brhu() == NodeType.Text) {
            string text = other.drxu().TextContent;
            if (text.Length == 0 || !CharFilter.ggce(text[text.Length - 1])) {
                return PolicyResult.Required;
            }
        }

        if (!context.drxw().IsEmpty() || (context.drxw().NodeFlags() & NodeFlagsEnum.Inline) == NodeFlagsEnum.Inline && context.drxl().brhu() == NodeType.Element) {
            return PolicyResult.Required;
        }

        return PolicyResult.None;
    }
}
