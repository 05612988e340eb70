/// <summary>
/// Routes one tree-builder token by its kind. Comment tokens are appended to the builder. Doctypes,
/// whitespace characters and start tags named Config2.ActionKeys.ActionKeyRoot go to
/// RuleInstance07, and start tags named ActionKey110 go to RuleInstance04. EOF resets the builder,
/// and any other token falls to IsAllowed, which raises a parse error and returns false.
/// </summary>
internal sealed class CommentTokenHandler : RuleBase
{
    public override bool Matches(HtmlToken token, HtmlTreeBuilder builder) 
    {
        if (token.GetKind() == DomTokenKind.Comment)
        {
            builder.AppendCharacter((HtmlToken.CommentToken)token);
        }
        else if (token.GetKind() == DomTokenKind.Doctype || (token.GetKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)token).IsWhitespace()
                    || (token.GetKind() == DomTokenKind.StartTag && ((HtmlToken.EndTagToken2)token).GetNormalizedName(builder.nameTable).Equals(Config2.ActionKeys.ActionKeyRoot))))
        {
            return RuleInstance07.Matches(token, builder);
        }
        else if (token.GetKind() == DomTokenKind.EOF)
        {
            builder.Reset();
        }
        else if (token.GetKind() == DomTokenKind.StartTag && ((HtmlToken.EndTagToken2)token).GetNormalizedName(builder.nameTable).Equals(Config2.ActionKeys.ActionKey110))
        {
            return RuleInstance04.Matches(token, builder);
        }
        else
        {
            return IsAllowed(token, builder);
        }
        // Only the comment and EOF branches reach this line; every other branch returns its own
        // result.
        return true;
    }

    public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
    {
        builder.RaiseParseError(this);
        return false;
    }
}
