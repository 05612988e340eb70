/// <summary>
/// Handles one tree-construction insertion mode. Matches dispatches each token by kind and tag
/// name: it inserts nodes, raises parse errors, hands the token to another rule, or switches the
/// builder's mode. IsAllowed is the shared fallback for tokens this mode does not consume. It
/// inserts an ActionKey008 element, switches to RuleInstance07 and replays the token in that mode.
/// </summary>
internal sealed class DocumentStartMode : RuleBase {
    public override bool Matches(HtmlToken token, HtmlTreeBuilder b) {
        switch (token.GetKind()) {
            case DomTokenKind.Character when ((HtmlToken.CharacterToken)token).IsDataState():
                b.InsertComment((HtmlToken.CharacterToken)token);
                break;
            case DomTokenKind.Comment:
                b.InsertCharacter((HtmlToken.CommentToken)token);
                break;
            case DomTokenKind.Doctype:
                // A doctype is reported and dropped. Leaving the switch returns true, so the token
                // counts as handled.
                b.RaiseParseError(this);
                break;
            case DomTokenKind.StartTag: {
                HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)token;
                NullableText tagName = startTag.GetTagName(b.nameTable);
                // This tag is handed to RuleInstance07 as it is, without changing the builder's
                // mode.
                if (Config2.ActionKeys.ActionKey001.Equals(tagName)) return RuleBase.RuleInstance07.Matches(token, b);
                if (Config2.ActionKeys.ActionKey008.Equals(tagName)) {
                    b.InsertElement(startTag);
                    // Frameset-ok is cleared only on this path; the fallback in IsAllowed leaves
                    // it unchanged.
                    b.SetFramesetOk(false);
                    b.SetInsertionMode(RuleBase.RuleInstance07);
                } else if (Config2.ActionKeys.ActionKey109.Equals(tagName)) {
                    b.InsertElement(startTag);
                    b.SetInsertionMode(RuleBase.RuleInstance20);
                } else if (Config2.ActionKeys.ActionKey004.Equals(tagName) || Config2.ActionKeys.ActionKey122.Equals(tagName) ||
                           Config2.ActionKeys.ActionKey123.Equals(tagName) || Config2.ActionKeys.ActionKey005.Equals(tagName) ||
                           Config2.ActionKeys.ActionKey006.Equals(tagName) || Config2.ActionKeys.ActionKey110.Equals(tagName) ||
                           Config2.ActionKeys.ActionKey105.Equals(tagName) || Config2.ActionKeys.ActionKey007.Equals(tagName) ||
                           Config2.ActionKeys.ActionKey107.Equals(tagName) || Config2.ActionKeys.ActionKey003.Equals(tagName)) {
                    b.RaiseParseError(this);
                    // The head element is pushed onto the open elements only while RuleInstance04
                    // handles this token, so that handling sees head as open. Remove(head) is used
                    // instead of a pop, so the cleanup does not depend on head still being on top.
                    Element6 head = b.GetHeadElement();
                    b.PushOpenElement(head);
                    RuleBase.RuleInstance04.Matches(token, b);
                    b.OpenElements().Remove(head);
                } else {
                    if (Config2.ActionKeys.ActionKey002.Equals(tagName)) {
                        b.RaiseParseError(this);
                        // The tag is reported and ignored, and returning false reports the token
                        // as not handled.
                        return false;
                    }

                    // Any other start tag goes through the fallback. Its ProcessToken result is
                    // discarded and true is returned.
                    IsAllowed(token, b);
                }
                break;
            }
            case DomTokenKind.EndTag: {
                NullableText tagName = ((HtmlToken.EndTagToken2)token).GetTagName(b.nameTable);
                if (Config2.ActionKeys.ActionKey107.Equals(tagName)) {
                    // This end tag is delegated to RuleInstance04 while the builder stays in this
                    // mode.
                    return RuleBase.RuleInstance04.Matches(token, b);
                }

                if (Config2.ActionKeys.ActionKey008.Equals(tagName) || Config2.ActionKeys.ActionKey001.Equals(tagName) || Config2.ActionKeys.ActionKey065.Equals(tagName)) {
                    // These three end tags take the fallback and are replayed in RuleInstance07.
                    // Every other end tag is reported and ignored.
                    IsAllowed(token, b);
                } else {
                    b.RaiseParseError(this);
                    return false;
                }
                break;
            }
            default:
                // Remaining kinds take the fallback and return its result. This includes character
                // tokens that fail the data-state guard.
                return IsAllowed(token, b);
        }
        return true;
    }

    public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder b) {
        b.InsertElementForTag(Config2.ActionKeys.ActionKey008);
        b.SetInsertionMode(RuleBase.RuleInstance07);
        // ProcessToken runs after the mode change, so RuleInstance07 sees the same token with the
        // ActionKey008 element already inserted.
        return b.ProcessToken(token);
    }
}
