/// <summary>
/// Handles each token for one tree-builder insertion mode and picks, by token kind, whether to deal
/// with it here, hand it to another rule instance or report a parse error, returning the boolean to
/// the caller of Matches. Start and end tags are told apart by comparing the name, looked up
/// through the builder's name table, with fixed action keys. Most tag branches pop or insert
/// elements on the builder's open-element stack before returning. Tags with no matching key fall
/// through to IsAllowed, which only records a parse error and returns true.
/// </summary>
internal sealed class AfterHeadState : RuleBase
{
    public override bool Matches(HtmlToken t, HtmlTreeBuilder tb)
    {
        switch (t.GetTokenKind())
        {
            case DomTokenKind.EOF:
                // End of input is not handled in this mode; the result of RuleInstance07 is
                // returned unchanged.
                return RuleBase.RuleInstance07.Matches(t, tb);
            case DomTokenKind.Character:
                HtmlToken.CharacterToken c = (HtmlToken.CharacterToken)t;
                // A null character raises a parse error and returns false without adding anything;
                // every other character token is passed to InsertComment and returns true.
                if (c.IsCharacter('\0'))
                {
                    tb.RaiseParseError(this);
                    return false;
                }
                tb.InsertComment(c);
                return true;
            case DomTokenKind.Comment:
                tb.InsertCharacter((HtmlToken.CommentToken)t);
                return true;
            case DomTokenKind.Doctype:
                // Doctype tokens only produce a parse error and return false.
                tb.RaiseParseError(this);
                return false;
            case DomTokenKind.StartTag:
               {
                    HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)t;
                    // The name is read through the builder's name table so that it can be compared
                    // with the ActionKey values by Equals.
                    NullableText name = startTag.GetName(tb.nameTable);
                    if (Config2.ActionKeys.ActionKey001.Equals(name))
                    {
                        return RuleBase.RuleInstance07.Matches(t, tb);
                    }
                    if (Config2.ActionKeys.ActionKey097.Equals(name))
                    {
                        // An open ActionKey097 current node is popped first, so the new element is
                        // inserted under the node beneath it instead of inside it.
                        if (tb.CurrentNode().HasName(Config2.ActionKeys.ActionKey097))
                        {
                            tb.PopOpenElement();
                        }
                        tb.InsertElement(startTag);
                        return true;
                    }
                    if (Config2.ActionKeys.ActionKey096.Equals(name))
                    {
                        // Pops an ActionKey097 current node and then an ActionKey096 one, in that
                        // order, so for an open stack ending in 096 then 097 both are closed
                        // before the new element is inserted.
                        if (tb.CurrentNode().HasName(Config2.ActionKeys.ActionKey097))
                        {
                            tb.PopOpenElement();
                        }
                        if (tb.CurrentNode().HasName(Config2.ActionKeys.ActionKey096))
                        {
                            tb.PopOpenElement();
                        }
                        tb.InsertElement(startTag);
                        return true;
                    }
                    if (Config2.ActionKeys.ActionKey094.Equals(name))
                    {
                        // Raises a parse error, then calls OpenStackContainsAny with this tag's
                        // name and resets the insertion mode without the fragment flag, returning
                        // true.
                        tb.RaiseParseError(this);
                        tb.OpenStackContainsAny(new NullableText[] { name });
                        tb.ResetInsertionMode(false);
                        return true;
                    }
                    if (Config2.ActionKeys.ActionKey092.Equals(name) || Config2.ActionKeys.ActionKey099.Equals(name) || Config2.ActionKeys.ActionKey098.Equals(name))
                    {
                        tb.RaiseParseError(this);
                        // Without a special scope boundary the token is dropped with false;
                        // otherwise the mode is reset and the same token is run again through
                        // ProcessToken, whose result is returned.
                        if (!tb.HasSpecialScopeBoundary())
                        {
                            return false;
                        }
                        tb.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey094 });
                        tb.ResetInsertionMode(false);
                        return tb.ProcessToken(t);
                    }
                    // Both this key and ActionKey107 delegate to RuleInstance04.
                    if (Config2.ActionKeys.ActionKey105.Equals(name))
                    {
                        return RuleBase.RuleInstance04.Matches(t, tb);
                    }
                    if (Config2.ActionKeys.ActionKey107.Equals(name))
                    {
                        return RuleBase.RuleInstance04.Matches(t, tb);
                    }
                    return this.IsAllowed(t, tb);
                }
            case DomTokenKind.EndTag:
               {
                    HtmlToken.EndTagToken endTag = (HtmlToken.EndTagToken)t;
                    NullableText name = endTag.GetName(tb.nameTable);
                    if (Config2.ActionKeys.ActionKey096.Equals(name))
                    {
                        if (tb.CurrentNode().HasName(Config2.ActionKeys.ActionKey097))
                        {
                            // The ActionKey097 current node is popped only when the element just
                            // below it is ActionKey096, so the next check can close that 096 too;
                            // a stack ending 096, 097 loses both and returns true.
                            if (tb.OpenElements().ElementBefore(tb.CurrentNode()).HasName(Config2.ActionKeys.ActionKey096))
                            {
                                tb.PopOpenElement();
                            }
                        }
                        if (tb.CurrentNode().HasName(Config2.ActionKeys.ActionKey096))
                        {
                            tb.PopOpenElement();
                            return true;
                        }
                        // With no matching current node, only a parse error is raised and the
                        // token still returns true.
                        tb.RaiseParseError(this);
                        return true;
                    }
                    if (Config2.ActionKeys.ActionKey097.Equals(name))
                    {
                        if (tb.CurrentNode().HasName(Config2.ActionKeys.ActionKey097))
                        {
                            tb.PopOpenElement();
                            return true;
                        }
                        tb.RaiseParseError(this);
                        return true;
                    }
                    if (Config2.ActionKeys.ActionKey094.Equals(name))
                    {
                        // Without a special scope boundary the end tag raises an error and returns
                        // false; otherwise the mode is reset using the builder's fragment-parsing
                        // flag.
                        if (!tb.HasSpecialScopeBoundary())
                        {
                            tb.RaiseParseError(this);
                            return false;
                        }
                        tb.OpenStackContainsAny(new NullableText[] { name });
                        tb.ResetInsertionMode(tb.IsFragmentParsing());
                        return true;
                    }
                    if (Config2.ActionKeys.ActionKey107.Equals(name))
                    {
                        return RuleBase.RuleInstance04.Matches(t, tb);
                    }
                    return this.IsAllowed(t, tb);
                }
            // Attribute tokens and any other kinds are accepted with true and change nothing.
            case DomTokenKind.Attribute:
                return true;
            default:
                return true;
        }
    }
    /// <summary>
    /// Fallback for both tag branches: records a parse error but still reports the token as
    /// handled.
    /// </summary>
    public override bool IsAllowed(HtmlToken t, HtmlTreeBuilder tb)
    {
        tb.RaiseParseError(this);
        return true;
    }
}
