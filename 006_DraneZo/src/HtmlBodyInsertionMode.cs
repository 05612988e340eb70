/// <summary>
/// Handles one token for an insertion mode that expects an ActionKey001 element. Doctypes are
/// reported as parse errors and dropped, comments are inserted under the current parent, and
/// whitespace characters are ignored. A start tag named ActionKey001 is created, appended, pushed
/// and switches to RuleInstance03. End tags outside four names are errors and are dropped.
/// Everything else goes through IsAllowed.
/// </summary>
internal sealed class HtmlBodyInsertionMode : RuleBase
{
    public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
    {
        if (token.GetKind() == DomTokenKind.Doctype)
        {
            builder.RaiseParseError(this);
        }
        else if (token.GetKind() == DomTokenKind.Comment)
        {
            builder.InsertCharacterUnder((HtmlToken.CommentToken)token, (Node4)builder.GetParent());
        }
        else
        {
            if (token.GetKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)token).IsWhitespace())
            {
                return true;
            }
            if (token.GetKind() == DomTokenKind.StartTag && Config2.ActionKeys.ActionKey001.Equals(((HtmlToken.EndTagToken2)token).GetName(builder.nameTable)))
            {
                Element6 element = builder.CreateElement((HtmlToken.StartTagToken)token);
                builder.GetParent().AppendChild(element);
                builder.OpenElements().Push(element);
                builder.SetInsertionMode(RuleBase.RuleInstance03);
                return true;
            }
            if (token.GetKind() == DomTokenKind.EndTag)
            {
                NullableText name = ((HtmlToken.EndTagToken2)token).GetName(builder.nameTable);
                // These four end-tag names are not errors here; like other tokens, they get the
                // synthesized element first and are then reprocessed.
                if (Config2.ActionKeys.ActionKey002.Equals(name) || Config2.ActionKeys.ActionKey008.Equals(name) || Config2.ActionKeys.ActionKey001.Equals(name) || Config2.ActionKeys.ActionKey065.Equals(name))
                {
                    return IsAllowed(token, builder);
                }
                builder.RaiseParseError(this);
                return true;
            }
            return IsAllowed(token, builder);
        }
        return true;
    }

    public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
    {
        // Uses the same insertion steps as an explicit ActionKey001 start tag, but from a
        // generated tag. The result is whatever ProcessToken returns for the original token under
        // RuleInstance03.
        Element6 element = builder.CreateElement(HtmlToken.CreateStartTag(builder.GetAtomTable(), Config2.ActionKeys.ActionKey001));
        builder.GetParent().AppendChild(element);
        builder.OpenElements().Push(element);
        builder.SetInsertionMode(RuleBase.RuleInstance03);
        return builder.ProcessToken(token);
    }
}
