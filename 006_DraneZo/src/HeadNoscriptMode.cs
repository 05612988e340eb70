/// <summary>
/// Handles one tree-builder insertion mode for HTML tokens, keyed on the element name ActionKey081.
/// An end tag for that name closes it. The method checks that the element is in scope, generates
/// implied end tags, clears active formatting back to the last marker and switches the builder to
/// RuleInstance09. Start tags in one fixed name set, or an end tag for ActionKey080, close the
/// element the same way and then reprocess the token. End tags in a second name set raise a parse
/// error and are dropped, and every other token goes through IsAllowed.
/// </summary>
internal sealed class HeadNoscriptMode : RuleBase
{
    public override bool Matches(HtmlToken token, HtmlTreeBuilder treeBuilder)
    {
        NullableText name = null;
        if (token.GetKind() == DomTokenKind.StartTag || token.GetKind() == DomTokenKind.EndTag)
        {
            name = ((HtmlToken.EndTagToken2)token).GetName(treeBuilder.nameTable);
        }

        if (token.GetKind() == DomTokenKind.EndTag && Config2.ActionKeys.ActionKey081.Equals(name))
        {
            // Out of scope, the end tag is reported and the method returns false without touching
            // the open elements or the mode.
            if (!treeBuilder.IsElementNameInScope(name))
            {
                treeBuilder.RaiseParseError(this);
                return false;
            }

            treeBuilder.GenerateImpliedEndTags();
            // A mismatch after implied end tags is only reported; the closing steps and the mode
            // switch still go ahead.
            if (!treeBuilder.CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey081))
            {
                treeBuilder.RaiseParseError(this);
            }

            treeBuilder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey081 });
            treeBuilder.ClearActiveFormattingToMarker();
            treeBuilder.SetInsertionMode(RuleBase.RuleInstance09);
        }
        else
        {
            if (token.GetKind() == DomTokenKind.StartTag
                && (Config2.ActionKeys.ActionKey081.Equals(name) || Config2.ActionKeys.ActionKey083.Equals(name)
                    || Config2.ActionKeys.ActionKey082.Equals(name) || Config2.ActionKeys.ActionKey084.Equals(name)
                    || Config2.ActionKeys.ActionKey088.Equals(name) || Config2.ActionKeys.ActionKey086.Equals(name)
                    || Config2.ActionKeys.ActionKey089.Equals(name) || Config2.ActionKeys.ActionKey085.Equals(name)
                    || Config2.ActionKeys.ActionKey087.Equals(name))
                || token.GetKind() == DomTokenKind.EndTag && Config2.ActionKeys.ActionKey080.Equals(name))
            {
                treeBuilder.RaiseParseError(this);
                // This checks the scope of ActionKey081 itself, not the token's name; if it is
                // absent the token gets a second parse error and false is returned.
                if (!treeBuilder.IsElementNameInScope(Config2.ActionKeys.ActionKey081))
                {
                    treeBuilder.RaiseParseError(this);
                    return false;
                }

                treeBuilder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey081 });
                treeBuilder.ClearActiveFormattingToMarker();
                treeBuilder.SetInsertionMode(RuleBase.RuleInstance09);
                // ProcessToken is called only after the mode switch, and its result becomes this
                // method's result.
                return treeBuilder.ProcessToken(token);
            }

            if (token.GetKind() == DomTokenKind.EndTag)
            {
                if (Config2.ActionKeys.ActionKey008.Equals(name) || Config2.ActionKeys.ActionKey083.Equals(name)
                    || Config2.ActionKeys.ActionKey082.Equals(name) || Config2.ActionKeys.ActionKey001.Equals(name)
                    || Config2.ActionKeys.ActionKey084.Equals(name) || Config2.ActionKeys.ActionKey088.Equals(name)
                    || Config2.ActionKeys.ActionKey086.Equals(name) || Config2.ActionKeys.ActionKey089.Equals(name)
                    || Config2.ActionKeys.ActionKey085.Equals(name) || Config2.ActionKeys.ActionKey087.Equals(name))
                {
                    treeBuilder.RaiseParseError(this);
                    return false;
                }
            }

            return IsAllowed(token, treeBuilder);
        }

        return true;
    }

    /// <summary>
    /// Tokens not handled by this mode are passed unchanged to RuleInstance07, and its answer is
    /// returned.
    /// </summary>
    public override bool IsAllowed(HtmlToken token, HtmlTreeBuilder treeBuilder)
    {
        return RuleBase.RuleInstance07.Matches(token, treeBuilder);
    }
}
