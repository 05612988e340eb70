/// <summary>
/// Chooses how each token is handled in one insertion mode, based on the current node's name and
/// the token's tag name. Character tokens under five named current nodes start pending table text,
/// save the mode, and are reprocessed in RuleInstance10. Most recognised start tags call
/// PopSelectScope, insert their element and switch mode; two insert a different element first and
/// reprocess. An ActionKey092 tag with a matching decoded attribute value is inserted and popped at
/// once. Unrecognised tokens go through IsAllowed, which reports an error and runs RuleInstance07
/// with foster parenting switched on only for that call.
/// </summary>
internal sealed class TableMode : RuleBase {
	public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
	{
		NullableText currentName = builder.CurrentNode().GetQualifiedName().GetLocalName().Text;
		if (token.GetKind() == DomTokenKind.Character)  {
			if (Config2.ActionKeys.ActionKey080.Equals(currentName) || Config2.ActionKeys.ActionKey084.Equals(currentName) || Config2.ActionKeys.ActionKey086.Equals(currentName) || Config2.ActionKeys.ActionKey085.Equals(currentName) || Config2.ActionKeys.ActionKey087.Equals(currentName)) {
				builder.CreatePendingTableText();
				builder.SaveInsertionMode();
				builder.SetInsertionMode(RuleBase.RuleInstance10);
				return builder.ProcessToken(token);
			}
		}
		if (token.GetKind() == DomTokenKind.Comment) {
			builder.InsertCharacter((HtmlToken.CommentToken)token);
		}
		else if (token.GetKind() == DomTokenKind.Doctype) {
			builder.RaiseParseError(this);
			return false;
		}
		else if (token.GetKind() == DomTokenKind.StartTag) {
			HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)token;
			NullableText tagName = startTag.GetName(builder.nameTable);
			if (Config2.ActionKeys.ActionKey081.Equals(tagName)) {
				builder.PopSelectScope();
				builder.InsertFormattingMarker();
				builder.InsertElement(startTag);
				builder.SetInsertionMode(RuleBase.RuleInstance11);
			}
			else if (Config2.ActionKeys.ActionKey082.Equals(tagName)) {
				builder.PopSelectScope();
				builder.InsertElement(startTag);
				builder.SetInsertionMode(RuleBase.RuleInstance12);
			}
			else if (Config2.ActionKeys.ActionKey083.Equals(tagName)) {
				builder.PopSelectScope();
				builder.InsertElementForTag(Config2.ActionKeys.ActionKey082);
				builder.SetInsertionMode(RuleBase.RuleInstance12);
				return builder.ProcessToken(token);
			}
			else if (Config2.ActionKeys.ActionKey084.Equals(tagName) || Config2.ActionKeys.ActionKey086.Equals(tagName) || Config2.ActionKeys.ActionKey085.Equals(tagName)) {
				builder.PopSelectScope();
				builder.InsertElement(startTag);
				builder.SetInsertionMode(RuleBase.RuleInstance13);
			}
			else if (Config2.ActionKeys.ActionKey088.Equals(tagName) || Config2.ActionKeys.ActionKey089.Equals(tagName) || Config2.ActionKeys.ActionKey087.Equals(tagName)) {
				builder.PopSelectScope();
				builder.InsertElementForTag(Config2.ActionKeys.ActionKey084);
				builder.SetInsertionMode(RuleBase.RuleInstance13);
				return builder.ProcessToken(token);
			}
			else if (Config2.ActionKeys.ActionKey080.Equals(tagName)) {
				builder.RaiseParseError(this);
				if (!builder.IsElementNameInScope(tagName)) {
					return false;
				}
				builder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey080 });
				builder.ResetInsertionMode(builder.IsFragmentParsing());
				return builder.ProcessToken(token);
			}
			else if (Config2.ActionKeys.ActionKey007.Equals(tagName) || Config2.ActionKeys.ActionKey105.Equals(tagName) || Config2.ActionKeys.ActionKey107.Equals(tagName)) {
				return RuleBase.RuleInstance04.Matches(token, builder);
			}
			else if (Config2.ActionKeys.ActionKey092.Equals(tagName)) {
				if (StringDecoder2.GetString(1580664456).Equals(startTag.Attributes.GetValue(StringDecoder2.GetString(1580698809)))) {
					builder.RaiseParseError(this);
					builder.InsertElement(startTag);
					builder.PopOpenElement();
					builder.FlushPendingText();
				}
				else {
					return IsAllowed(token, builder);
				}
			}
			else if (Config2.ActionKeys.ActionKey090.Equals(tagName)) {
				builder.RaiseParseError(this);
				if (builder.OpenElements().ContainsName(Config2.ActionKeys.ActionKey107) || builder.GetFormElement() != null) {
					return false;
				}
				Element6 form = builder.InsertElement(startTag);
				builder.SetFormElement(form);
				builder.StackContainsElement(form);
			}
			else {
				return IsAllowed(token, builder);
			}
		}
		else if (token.GetKind() == DomTokenKind.EndTag) {
			NullableText endTagName = ((HtmlToken.EndTagToken)token).GetName(builder.nameTable);
			if (Config2.ActionKeys.ActionKey080.Equals(endTagName)) {
				if (!builder.IsElementNameInScope(endTagName)) {
					builder.RaiseParseError(this);
					return false;
				}
				builder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey080 });
				builder.ResetInsertionMode(builder.IsFragmentParsing());
			}
			else if (Config2.ActionKeys.ActionKey008.Equals(endTagName) || Config2.ActionKeys.ActionKey081.Equals(endTagName) || Config2.ActionKeys.ActionKey083.Equals(endTagName) || Config2.ActionKeys.ActionKey082.Equals(endTagName) || Config2.ActionKeys.ActionKey001.Equals(endTagName) || Config2.ActionKeys.ActionKey084.Equals(endTagName) || Config2.ActionKeys.ActionKey088.Equals(endTagName) || Config2.ActionKeys.ActionKey086.Equals(endTagName) || Config2.ActionKeys.ActionKey089.Equals(endTagName) || Config2.ActionKeys.ActionKey085.Equals(endTagName) || Config2.ActionKeys.ActionKey087.Equals(endTagName)) {
				builder.RaiseParseError(this);
				return false;
			}
			else if (Config2.ActionKeys.ActionKey107.Equals(endTagName)) {
				return RuleBase.RuleInstance04.Matches(token, builder);
			}
			else {
				return IsAllowed(token, builder);
			}
		}
		else if (token.GetKind() == DomTokenKind.EOF) {
			return RuleBase.RuleInstance07.Matches(token, builder);
		}
		else {
			return IsAllowed(token, builder);
		}
		return true;
	}

	public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
	{
		builder.RaiseParseError(this);
		builder.SetFosterParenting(true);
		RuleBase.RuleInstance07.Matches(token, builder);
		builder.SetFosterParenting(false);
		return true;
	}
}
