/// <summary>
/// Drives one insertion mode of the tree builder. Matches switches on the token kind and tag name:
/// some tokens are handled in place, some are passed to the shared RuleInstance07 or RuleInstance04
/// rules, and the rest go to IsAllowed. IsAllowed and the ActionKey082 end tag both pop the current
/// element and switch the builder to RuleInstance09; IsAllowed then feeds the same token back
/// through tb.ProcessToken so the new mode handles it. A false result means the token was dropped
/// after a parse error; true means it was consumed.
/// </summary>
sealed class BeforeHtmlMode3 : RuleBase
{
    // https://html.spec.whatwg.org/multipage/syntax.html#parsing-main-inhead
    public override bool Matches(HtmlToken t, HtmlTreeBuilder tb)
	{
		if (t.GetTokenKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)t).IsWhiteSpace())
		{
			tb.InsertComment((HtmlToken.CharacterToken)t);
			return true;
		}
		switch (t.GetTokenKind())
		{
			case DomTokenKind.Comment:
				tb.InsertCharacter((HtmlToken.CommentToken)t);
				break;
			case DomTokenKind.Doctype:
				// ignore in head
				tb.RaiseParseError(this);
				break;
			case DomTokenKind.StartTag:
				var start = (HtmlToken.StartTagToken)t;
				var name = start.GetName(tb.nameTable);
				if (Config2.ActionKeys.ActionKey001.Equals(name))
				{
					return RuleBase.RuleInstance07.Matches(t, tb);
				}
				if (Config2.ActionKeys.ActionKey083.Equals(name))
				{
					// The element is popped right after it is inserted, so it never receives
					// children.
					tb.InsertElement(start);
					tb.PopOpenElement();
					tb.FlushPendingText();
				}
				else
				{
					if (Config2.ActionKeys.ActionKey107.Equals(name))
					{
						return RuleBase.RuleInstance04.Matches(t, tb);
					}
					return IsAllowed(t, tb);
				}
				break;
			case DomTokenKind.EndTag:
				var end = (HtmlToken.EndTagToken)t;
				name = end.GetName(tb.nameTable);
				if (Config2.ActionKeys.ActionKey082.Equals(name))
				{
					if (!tb.CurrentNode().IsLocalName(name))
					{
						tb.RaiseParseError(this);
						return false;
					}
					tb.PopOpenElement();
					tb.SetInsertionMode(RuleBase.RuleInstance09);
				}
				else if (Config2.ActionKeys.ActionKey083.Equals(name))
				{
					tb.RaiseParseError(this);
					return false;
				}
				else if (Config2.ActionKeys.ActionKey107.Equals(name))
				{
					return RuleBase.RuleInstance04.Matches(t, tb);
				}
				else
				{
					return IsAllowed(t, tb);
				}
				break;
			case DomTokenKind.EOF:
				return RuleBase.RuleInstance07.Matches(t, tb);
			default:
				return IsAllowed(t, tb);
		}
		return true;
	}

	public override bool IsAllowed(HtmlToken t, HtmlTreeBuilder tb)
	{
		if (!tb.CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey082))
		{
			tb.RaiseParseError(this);
			return false;
		}
		tb.PopOpenElement();
		tb.SetInsertionMode(RuleBase.RuleInstance09);
		return tb.ProcessToken(t);
	}
}
