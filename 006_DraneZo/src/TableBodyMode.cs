/// <summary>
/// Handles tokens in one insertion mode while keeping the builder's template insertion-mode stack
/// in step. Character, comment and doctype tokens go to RuleInstance07 and count as handled. One
/// listed set of start tags, and the ActionKey107 end tag, are delegated to RuleInstance04. Other
/// recognised start tags pop the current template mode, push and switch to a matching mode, and
/// reprocess the token. Unlisted start tags do the same with RuleInstance07 through IsPreferred.
/// Any other end tag is a parse error. At EOF with ActionKey107 open, the mode reports an error,
/// unwinds, pops the template mode, resets and reprocesses. Otherwise it resets the builder.
/// </summary>
internal sealed class TableBodyMode : RuleBase {
	public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
	{
		switch (token.GetKind()) {
		case DomTokenKind.Character:
		case DomTokenKind.Comment:
		case DomTokenKind.Doctype:
			RuleBase.RuleInstance07.Matches(token, builder);
			return true;
		case DomTokenKind.StartTag: {
			NullableText tagName = ((HtmlToken.StartTagToken)token).GetName(builder.nameTable);
			if (Config2.ActionKeys.ActionKey004.Equals(tagName) || (Config2.ActionKeys.ActionKey122.Equals(tagName) || Config2.ActionKeys.ActionKey123.Equals(tagName) || Config2.ActionKeys.ActionKey005.Equals(tagName) || Config2.ActionKeys.ActionKey006.Equals(tagName) || Config2.ActionKeys.ActionKey110.Equals(tagName) || Config2.ActionKeys.ActionKey105.Equals(tagName) || Config2.ActionKeys.ActionKey007.Equals(tagName) || Config2.ActionKeys.ActionKey107.Equals(tagName) || Config2.ActionKeys.ActionKey003.Equals(tagName))) {
				return RuleBase.RuleInstance04.Matches(token, builder);
			}
			if (Config2.ActionKeys.ActionKey081.Equals(tagName) || Config2.ActionKeys.ActionKey082.Equals(tagName) || Config2.ActionKeys.ActionKey084.Equals(tagName) || Config2.ActionKeys.ActionKey086.Equals(tagName) || Config2.ActionKeys.ActionKey085.Equals(tagName)) {
				builder.TemplateInsertionModes().Pop();
				builder.TemplateInsertionModes().Push(RuleBase.RuleInstance09);
				builder.SetInsertionMode(RuleBase.RuleInstance09);
				return builder.ProcessToken(token);
			}
			if (Config2.ActionKeys.ActionKey083.Equals(tagName)) {
				builder.TemplateInsertionModes().Pop();
				builder.TemplateInsertionModes().Push(RuleBase.RuleInstance12);
				builder.SetInsertionMode(RuleBase.RuleInstance12);
				return builder.ProcessToken(token);
			}
			if (Config2.ActionKeys.ActionKey087.Equals(tagName)) {
				builder.TemplateInsertionModes().Pop();
				builder.TemplateInsertionModes().Push(RuleBase.RuleInstance13);
				builder.SetInsertionMode(RuleBase.RuleInstance13);
				return builder.ProcessToken(token);
			}
			if (Config2.ActionKeys.ActionKey088.Equals(tagName) || Config2.ActionKeys.ActionKey089.Equals(tagName)) {
				builder.TemplateInsertionModes().Pop();
				builder.TemplateInsertionModes().Push(RuleBase.RuleInstance14);
				builder.SetInsertionMode(RuleBase.RuleInstance14);
				return builder.ProcessToken(token);
			}
			return IsPreferred(token, builder);
		}
		case DomTokenKind.EndTag: {
			NullableText tagName = ((HtmlToken.EndTagToken)token).GetName(builder.nameTable);
			if (Config2.ActionKeys.ActionKey107.Equals(tagName)) {
				return RuleBase.RuleInstance04.Matches(token, builder);
			}
			builder.RaiseParseError(this);
			return false;
		}
		case DomTokenKind.EOF:
			if (builder.OpenElements().ContainsName(Config2.ActionKeys.ActionKey107)) {
				builder.RaiseParseError(this);
				builder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey107 });
				builder.ClearActiveFormattingToMarker();
				builder.TemplateInsertionModes().Pop();
				builder.ResetInsertionMode(builder.IsFragmentParsing());
				return builder.ProcessToken(token);
			}
			builder.Reset();
			return false;
		default:
			return true;
		}
	}

	public override bool IsPreferred(HtmlToken token, HtmlTreeBuilder builder)
	{
		builder.TemplateInsertionModes().Pop();
		builder.TemplateInsertionModes().Push(RuleBase.RuleInstance07);
		builder.SetInsertionMode(RuleBase.RuleInstance07);
		return builder.ProcessToken(token);
	}
}
