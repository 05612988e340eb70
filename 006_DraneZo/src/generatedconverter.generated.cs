/// <summary>
/// Handles tokens for one tree-builder insertion mode. ActionKey087 start tags clear the stack back
/// to a table-row context, insert the element and switch to RuleInstance14. ActionKey089 or
/// ActionKey088 raise an error, insert an implied ActionKey087 and reprocess. Six other start-tag
/// names need list-item scope, then clear, switch to RuleInstance09 and reprocess. ActionKey084-086
/// end tags must be in scope, then clear, pop and switch. ActionKey080 checks list-item scope, then
/// switches and reprocesses. Eight further end-tag names are ignored with an error. All other
/// tokens go through IsAllowed to RuleInstance09's Matches.
/// </summary>
internal sealed class ContentStateHandler : RuleBase
{
    public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
    {
        DomTokenKind kind = token.GetKind();
        if (kind == DomTokenKind.StartTag)
        {
            HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)token;
            NullableText name = startTag.GetName(builder.nameTable);
            if (Config2.ActionKeys.ActionKey087.Equals(name))
            {
                builder.ClearStackToTableRowContext();
                builder.InsertElement(startTag);
                builder.SetInsertionMode(RuleBase.RuleInstance14);
                return true;
            }

            if (Config2.ActionKeys.ActionKey089.Equals(name)
                || Config2.ActionKeys.ActionKey088.Equals(name))
            {
                builder.RaiseParseError(this);
                builder.ClearStackToTableRowContext();
                builder.InsertElementForTag(Config2.ActionKeys.ActionKey087);
                builder.SetInsertionMode(RuleBase.RuleInstance14);
                return builder.ProcessToken(startTag);
            }

            if (Config2.ActionKeys.ActionKey081.Equals(name)
                || Config2.ActionKeys.ActionKey083.Equals(name)
                || Config2.ActionKeys.ActionKey082.Equals(name)
                || Config2.ActionKeys.ActionKey084.Equals(name)
                || Config2.ActionKeys.ActionKey086.Equals(name)
                || Config2.ActionKeys.ActionKey085.Equals(name))
            {
                if (!builder.HasListItemScope())
                {
                    builder.RaiseParseError(this);
                    return false;
                }

                builder.ClearStackToTableRowContext();
                builder.SetInsertionMode(RuleBase.RuleInstance09);
                return builder.ProcessToken(startTag);
            }

            return IsAllowed(token, builder);
        }

        if (kind == DomTokenKind.EndTag)
        {
            HtmlToken.EndTagToken endTag = (HtmlToken.EndTagToken)token;
            NullableText name = endTag.GetName(builder.nameTable);
            if (Config2.ActionKeys.ActionKey084.Equals(name)
                || Config2.ActionKeys.ActionKey086.Equals(name)
                || Config2.ActionKeys.ActionKey085.Equals(name))
            {
                if (!builder.IsElementNameInScope(name))
                {
                    builder.RaiseParseError(this);
                    return false;
                }

                builder.ClearStackToTableRowContext();
                builder.PopOpenElement();
                builder.SetInsertionMode(RuleBase.RuleInstance09);
                return true;
            }

            if (Config2.ActionKeys.ActionKey080.Equals(name))
            {
                if (!builder.HasListItemScope())
                {
                    builder.RaiseParseError(this);
                    return false;
                }

                builder.ClearStackToTableRowContext();
                builder.SetInsertionMode(RuleBase.RuleInstance09);
                return builder.ProcessToken(endTag);
            }

            if (Config2.ActionKeys.ActionKey008.Equals(name)
                || Config2.ActionKeys.ActionKey081.Equals(name)
                || Config2.ActionKeys.ActionKey083.Equals(name)
                || Config2.ActionKeys.ActionKey082.Equals(name)
                || Config2.ActionKeys.ActionKey001.Equals(name)
                || Config2.ActionKeys.ActionKey088.Equals(name)
                || Config2.ActionKeys.ActionKey089.Equals(name)
                || Config2.ActionKeys.ActionKey087.Equals(name))
            {
                builder.RaiseParseError(this);
                return false;
            }

            return IsAllowed(token, builder);
        }

        return IsAllowed(token, builder);
    }

    public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder builder)
    {
        RuleBase tableRule = RuleBase.RuleInstance09;
        return tableRule.Matches(token, builder);
    }
}
