/// <summary>
/// Handles one tree-builder insertion mode: Matches checks each token's kind, and for tags its
/// name, then acts on the HtmlTreeBuilder and returns true, passes the token to a shared rule
/// instance, or raises a parse error and returns false through IsAllowed.
/// </summary>
internal sealed class BeforeHtmlMode2 : RuleBase {
    public override bool Matches(HtmlToken a, HtmlTreeBuilder b) {

        if (a.GetKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)a).IsWhitespace()) {

            b.InsertComment((HtmlToken.CharacterToken)a);
            return true;
        }

        if (a.GetKind() == DomTokenKind.Comment) {

            b.InsertCharacter((HtmlToken.CommentToken)a);
            return true;
        }

        if (a.GetKind() == DomTokenKind.Doctype) {

            b.RaiseParseError(this);
            return false;
        }

        if (a.GetKind() == DomTokenKind.StartTag) {

            HtmlToken.StartTagToken c = (HtmlToken.StartTagToken)a;
            NullableText d = c.GetName(b.nameTable);

            // Tokens named ActionKeyHtml or ActionKey110 go to shared rule instances, whose result
            // is returned unchanged.
            if (Config2.ActionKeys.ActionKeyHtml.Equals(d)) {
                return RuleBase.RuleInstance07.Matches(c, b);
            }

            if (Config2.ActionKeys.ActionKey109.Equals(d)) {

                b.InsertElement(c);
                return true;
            }

            if (Config2.ActionKeys.ActionKey128.Equals(d)) {

                // An ActionKey128 element is inserted and popped at once, so later tokens are not
                // inserted under it, then pending text is flushed.
                b.InsertElement(c);
                b.PopOpenElement();
                b.FlushPendingText();
                return true;
            }

            if (Config2.ActionKeys.ActionKey110.Equals(d)) {
                return RuleBase.RuleInstance04.Matches(c, b);
            }

            return IsAllowed(a, b);
        }

        if (a.GetKind() == DomTokenKind.EndTag && ((HtmlToken.EndTagToken2)a).GetName(b.nameTable).Equals(Config2.ActionKeys.ActionKey109)) {

            // If the current node is ActionKeyHtml, the end tag is rejected instead of popping
            // that node.
            if (b.CurrentNode().HasName(Config2.ActionKeys.ActionKeyHtml)) {

                b.RaiseParseError(this);
                return false;
            }

            b.PopOpenElement();

            // The mode switches only when not fragment parsing and the newly exposed current node
            // is no longer ActionKey109; otherwise this mode stays active.
            if (!b.IsFragmentParsing() && !b.CurrentNode().HasName(Config2.ActionKeys.ActionKey109)) {
                b.SetInsertionMode(RuleBase.RuleInstance21);
            }

            return true;
        }

        if (a.GetKind() == DomTokenKind.EOF) {

            if (!b.CurrentNode().HasName(Config2.ActionKeys.ActionKeyHtml)) {
                b.RaiseParseError(this);
            }

            // At end of input a parse error is raised unless the current node is ActionKeyHtml,
            // and Reset runs either way.
            b.Reset();
            return true;
        }

        return IsAllowed(a, b);
    }

    public override bool IsAllowed(HtmlToken a, HtmlTreeBuilder b) {
        b.RaiseParseError(this);
        return false;
    }
}
