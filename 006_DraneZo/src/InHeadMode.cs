/// <summary>
/// Decides how one tree-builder insertion mode handles a token. Two end-tag names close the
/// matching open element: implied end tags are generated, formatting is cleared to the last marker
/// and the mode becomes RuleInstance14. Five other end-tag names are parse errors and are ignored.
/// Five more end tags and nine start tags call CloseCaption and then reprocess the token. Every
/// other token goes to RuleInstance07 through IsAllowed. A false result means the token was dropped
/// after a parse error.
/// </summary>
internal sealed class InHeadMode : RuleBase
{
	public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
	{
		if (token.bdqk() == DomTokenKind.EndTag)
		{
			NullableText name = ((HtmlToken.EndTagToken)token).bdrm(builder.nameTable);
			if (Config2.ActionKeys.ajan.Equals(name) || Config2.ActionKeys.ActionKey089.Equals(name))
			{
				if (!builder.IsElementNameInScope(name))
				{
					builder.RaiseParseError(this);
					return false;
				}
				builder.GenerateImpliedEndTags();
				// A mismatch with the current node is only reported; the close still goes ahead.
				if (!builder.CurrentNode().ezyt(name))
				{
					builder.RaiseParseError(this);
				}
				builder.OpenStackContainsAny(new NullableText[] { name });
				builder.ClearActiveFormattingToMarker();
				builder.SetInsertionMode(RuleBase.RuleInstance14);
				return true;
			}
			else
			{
				if (Config2.ActionKeys.ActionKey008.Equals(name) || Config2.ActionKeys.ajag.Equals(name) || Config2.ActionKeys.ActionKey083.Equals(name) || Config2.ActionKeys.ActionKey082.Equals(name) || Config2.ActionKeys.aixe.Equals(name))
				{
					builder.RaiseParseError(this);
					return false;
				}
				if (Config2.ActionKeys.ActionKey080.Equals(name) || Config2.ActionKeys.ActionKey084.Equals(name) || Config2.ActionKeys.ajal.Equals(name) || Config2.ActionKeys.ajak.Equals(name) || Config2.ActionKeys.ajam.Equals(name))
				{
					if (!builder.IsElementNameInScope(name))
					{
						builder.RaiseParseError(this);
						return false;
					}
					builder.CloseCaption();
					// The same token is run again through ProcessToken once CloseCaption has
					// finished.
					return builder.ProcessToken(token);
				}
				return IsAllowed(token, builder);
			}
		}
		else if (token.bdqk() == DomTokenKind.StartTag)
		{
			NullableText name2 = ((HtmlToken.EndTagToken2)token).bdrm(builder.nameTable);
			if (Config2.ActionKeys.ajag.Equals(name2) || Config2.ActionKeys.ActionKey083.Equals(name2) || Config2.ActionKeys.ActionKey082.Equals(name2) || Config2.ActionKeys.ActionKey084.Equals(name2) || Config2.ActionKeys.ajan.Equals(name2) || Config2.ActionKeys.ajal.Equals(name2) || Config2.ActionKeys.ActionKey089.Equals(name2) || Config2.ActionKeys.ajak.Equals(name2) || Config2.ActionKeys.ajam.Equals(name2))
			{
				// Start tags are checked with HasDefaultScope, not by looking their own name up in
				// scope.
				if (!builder.HasDefaultScope())
				{
					builder.RaiseParseError(this);
					return false;
				}
				builder.CloseCaption();
				return builder.ProcessToken(token);
			}
			return IsAllowed(token, builder);
		}
		return IsAllowed(token, builder);
	}

	public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
	{
		return RuleBase.RuleInstance07.Matches(token, builder);
	}
}
