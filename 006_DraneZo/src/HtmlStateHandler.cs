/// <summary>
/// Handles one token in a tree-builder insertion mode. A doctype is reported and dropped, and one
/// start tag is handed to RuleInstance07. The end tag ActionKey106 pops the current element and
/// switches to RuleInstance04. Whitespace, comments and six listed start tags use RuleInstance04's
/// rules without a mode change. The end tag ActionKey065 and any unlisted token go to IsAllowed,
/// which reports an error, pops the current element, switches to RuleInstance04 and reprocesses the
/// token. Start tags ActionKey002 and ActionKey106 and all other end tags are reported and ignored,
/// so the ActionKey065 test must come first.
/// </summary>
internal sealed class HtmlStateHandler : RuleBase
{
	public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
	{
		NullableText tagName = null;
		if (token.GetKind() == DomTokenKind.StartTag)
		{
			tagName = ((HtmlToken.StartTagToken)token).GetTagName(builder.nameTable);
		}

		if (token.GetKind() == DomTokenKind.EndTag)
		{
			tagName = ((HtmlToken.EndTagToken)token).GetTagName(builder.nameTable);
		}

		if (token.GetKind() == DomTokenKind.Doctype)
		{
			builder.RaiseParseError(this);
			return true;
		}

		if (token.GetKind() == DomTokenKind.StartTag && Config2.ActionKeys.ActionKey001.Equals(tagName))
		{
			return RuleBase.RuleInstance07.Matches(token, builder);
		}

		if (token.GetKind() == DomTokenKind.EndTag && Config2.ActionKeys.ActionKey106.Equals(tagName))
		{
			builder.PopOpenElement();
			builder.SetInsertionMode(RuleBase.RuleInstance04);
			return true;
		}

		if (token.GetKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)token).IsWhitespace()
		    || token.GetKind() == DomTokenKind.Comment
		    || token.GetKind() == DomTokenKind.StartTag
		    && (Config2.ActionKeys.ActionKey122.Equals(tagName) || Config2.ActionKeys.ActionKey123.Equals(tagName)
		        || Config2.ActionKeys.ActionKey005.Equals(tagName) || Config2.ActionKeys.ActionKey006.Equals(tagName)
		        || Config2.ActionKeys.ActionKey110.Equals(tagName) || Config2.ActionKeys.ActionKey007.Equals(tagName)))
		{
			return RuleBase.RuleInstance04.Matches(token, builder);
		}

		if (token.GetKind() == DomTokenKind.EndTag && Config2.ActionKeys.ActionKey065.Equals(tagName))
		{
			return IsAllowed(token, builder);
		}

		if (token.GetKind() == DomTokenKind.StartTag
		    && (Config2.ActionKeys.ActionKey002.Equals(tagName) || Config2.ActionKeys.ActionKey106.Equals(tagName))
		    || token.GetKind() == DomTokenKind.EndTag)
		{
			builder.RaiseParseError(this);
			return false;
		}

		return IsAllowed(token, builder);
	}

	public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
	{
		builder.RaiseParseError(this);
		builder.PopOpenElement();
		builder.SetInsertionMode(RuleBase.RuleInstance04);
		return builder.ProcessToken(token);
	}
}
