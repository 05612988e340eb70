/// <summary>
/// Handles tokens in the tree builder's starting insertion mode. Comments are inserted under the
/// builder's parent node. Doctype, whitespace text and tags named Config2.ActionKeys.Html are
/// handed to RuleInstance07. EOF resets the builder, and any other token goes through IsAllowed.
/// </summary>
internal sealed class InitialInsertionMode2 : RuleBase
{
  public override bool Matches(
    HtmlToken token,
    HtmlTreeBuilder builder)
  {
    if (token.GetKind() == DomTokenKind.Comment)
    {
      builder.InsertCharacterUnder(
      (HtmlToken.CommentToken)token, (Node4)builder.GetParent());
      return true;
    }
    // Because && binds tighter than ||, a character token qualifies only if it is whitespace, and
    // a tag only if its name matches.
    if (token.GetKind() == DomTokenKind.Doctype ||
    (token.GetKind() == DomTokenKind.Character &&
    ((HtmlToken.CharacterToken)token).IsWhitespace() || token.GetKind() == DomTokenKind.Tag &&
    ((HtmlToken.EndTagToken2)token).GetName(
    builder.nameTable).Equals(Config2.ActionKeys.Html)))
      return RuleBase.RuleInstance07.Matches(token, builder);
    if (token.GetKind() == DomTokenKind.EOF)
      builder.Reset();
    else
      return IsAllowed(token, builder);
    // Both the reset and the comment insertion report the token as handled.
    return true;
  }

  public override bool IsAllowed(
    HtmlToken token,
    HtmlTreeBuilder builder)
  {
    // Reports a parse error, switches to RuleInstance07 and reprocesses the same token there.
    builder.RaiseParseError(this);
    builder.SetInsertionMode(RuleBase.RuleInstance07);
    return builder.ProcessToken(token);
  }
}
