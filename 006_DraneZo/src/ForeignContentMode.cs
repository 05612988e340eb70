/// <summary>
/// Handles tokens while the tree builder is inside foreign-namespace content, dispatching on token
/// kind in Matches. Start tags named in a fixed list raise a parse error. Outside fragment parsing,
/// those tags are then re-run through builder.ProcessToken. Every other start tag goes to
/// IsPreferred, which adjusts the token for the adjusted current node's namespace and inserts it
/// there. End tags either pop the current element through ProcessScriptEndTag or take the walk over
/// open elements in __n89aeeed1e5f6f185fdfc50ac.
/// </summary>
internal sealed class ForeignContentMode : RuleBase
{
    public override bool Matches(HtmlToken  token, HtmlTreeBuilder  builder)
    {
        switch (token.bdqk())
        {
            case DomTokenKind.EOF:
                // EOF resets the builder and is reported as handled, with nothing inserted.
                builder.Reset();
                return true;
            case DomTokenKind.Character:
                var characterToken = (HtmlToken.CharacterToken)token;
                // A character token for which bdse('\0') holds is a parse error. It is replaced by
                // a token that HtmlToken.bdql builds from U+FFFD in the builder's atom table.
                if (characterToken.bdse('\0'))
                {
                    builder.RaiseParseError(this);
                    builder.InsertComment(HtmlToken.bdql(builder.GetAtomTable(), '�'));
                }
                else if (characterToken.bdsf())
                {
                    builder.InsertComment(characterToken);
                }
                else
                {
                    // Only characters that fail both checks clear the frameset-ok flag. Tokens
                    // passing bdsf() leave the flag as it was.
                    builder.InsertComment(characterToken);
                    builder.SetFramesetOk(false);
                }
                return true;
            case DomTokenKind.Comment:
                builder.InsertCharacter((HtmlToken.CommentToken)token);
                return true;
            case DomTokenKind.Doctype:
                // A doctype here only raises a parse error and is dropped.
                builder.RaiseParseError(this);
                return true;
            case DomTokenKind.StartTag:
                var startTag = (HtmlToken.StartTagToken)token;
                var tagName = startTag.bdrm(builder.nameTable);
                // Tag names are compared after resolving through builder.nameTable. ActionKey111
                // joins the list only when startTag.bdrj.bdrs is true for the array of three
                // decoded strings.
                if (Config2.ActionKeys.ActionKey054.Equals(tagName) ||
                    Config2.ActionKeys.ajch.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey025.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey008.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey065.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey124.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey047.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey031.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey034.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey029.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey030.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey037.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey071.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey013.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey014.Equals(tagName) ||
                    Config2.ActionKeys.aixs.Equals(tagName) ||
                    Config2.ActionKeys.aixt.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey017.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey018.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey002.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey023.Equals(tagName) ||
                    Config2.ActionKeys.aize.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey069.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey028.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey130.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey035.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey006.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey113.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey026.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey022.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey024.Equals(tagName) ||
                    Config2.ActionKeys.aizi.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey040.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey039.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey064.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey038.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey135.Equals(tagName) ||
                    Config2.ActionKeys.aizc.Equals(tagName) ||
                    Config2.ActionKeys.aizd.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey080.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey136.Equals(tagName) ||
                    Config2.ActionKeys.aizg.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey027.Equals(tagName) ||
                    Config2.ActionKeys.ActionKey048.Equals(tagName) ||
                    (Config2.ActionKeys.ActionKey111.Equals(startTag.bdrm(builder.nameTable))
                        && startTag.bdrj.bdrs(new string[] { StringDecoder2.GetString(1580696711), StringDecoder2.GetString(1580669065), StringDecoder2.GetString(1580717151) }))
                    )
                {
                    builder.RaiseParseError(this);
                    // In fragment parsing, a listed tag stays in foreign content and is inserted
                    // like any other start tag.
                    if (builder.IsFragmentParsing())
                    {
                        return IsPreferred(token, builder);
                    }
                    else
                    {
                        // HasForeignElementOpen is called with its result unused. The same token
                        // then goes back to builder.ProcessToken, whose result this method
                        // returns.
                        builder.HasForeignElementOpen();
                        return builder.ProcessToken(token);
                    }
                }
                return IsPreferred(token, builder);
            case DomTokenKind.EndTag:
                var  endTag = (HtmlToken.EndTagToken)token;
                // The element is popped directly only when the end tag and the current node both
                // carry ActionKey105 and the node's namespace matches MarkerKey3. Any other end
                // tag takes the generic walk.
                if (Config2.ActionKeys.ActionKey105.Equals(endTag.bdrm(builder.nameTable)))
                {
                    if (Config2.ActionKeys.ActionKey105.Equals(builder.CurrentNode().GetQualifiedName().Data().axcw) && Config2.MarkerKeys.MarkerKey3.EqualsText(builder.CurrentNode().NamespaceURI))
                    {
                        return ProcessScriptEndTag(token, builder);
                    }
                }
                return __n89aeeed1e5f6f185fdfc50ac(token, builder);

            // Attribute tokens and unknown kinds are consumed with no effect.
            case DomTokenKind.Attribute:
                return true;

            default:
                return true;
        }
    }

    /// <summary>
    /// Foreign attributes are adjusted only under MarkerKey2, and names are lower-cased only under
    /// MarkerKey3. AdjustSvgTagName runs for every namespace before the element is inserted.
    /// </summary>
    public override bool IsPreferred(HtmlToken  token, HtmlTreeBuilder  builder)
    {
        Element6 adjustedNode = builder.AdjustedCurrentNode();
        if (Config2.MarkerKeys.MarkerKey2.EqualsText(adjustedNode.NamespaceURI))
        {
            token = builder.AdjustForeignAttributes(token);
        }
        if (Config2.MarkerKeys.MarkerKey3.EqualsText(adjustedNode.NamespaceURI))
        {
            token = builder.LowerCaseTagName(token);
            token = builder.LowerCaseAttributes(token);
        }

        token = builder.AdjustSvgTagName(token);

        builder.InsertElementWithNamespace((HtmlToken.StartTagToken)token, adjustedNode.NamespaceURI);

        var startTag = (HtmlToken.StartTagToken)token;
        // When bdri is set, the new element is closed at once. ActionKey105 flushes pending text
        // and then pops through ProcessScriptEndTag; any other tag pops first and flushes after.
        if (startTag.bdri)
        {
            if (Config2.ActionKeys.ActionKey105.Equals(startTag.bdrm(builder.nameTable)))
            {
                builder.FlushPendingText();
                return ProcessScriptEndTag(token, builder);
            }

            builder.PopOpenElement();
            builder.FlushPendingText();
        }

        return true;
    }

    private bool ProcessScriptEndTag(HtmlToken  token, HtmlTreeBuilder  builder)
    {
        builder.PopOpenElement();
        return true;
    }

    /// <summary>
    /// Raises a parse error if the current node's axda name differs from the end tag. It then steps
    /// through nodes via gnxq until a node with that name is found and passed to
    /// StackContainsElement, or until a MarkerKey1-namespace node hands the token to the insertion
    /// mode.
    /// </summary>
    public override bool __n89aeeed1e5f6f185fdfc50ac(HtmlToken  token, HtmlTreeBuilder  builder)
    {
        Element6  node = builder.CurrentNode();

        NullableText  tagName = ((HtmlToken.EndTagToken2)token).bdrm(builder.nameTable);

        if (!node.GetQualifiedName().Data().axda.Equals(tagName))
        {
            builder.RaiseParseError(this);
        }

        // The walk ends when gnxl() returns the node being examined. If that is the current node
        // from the start, nothing is checked and true is returned.
        while (builder.OpenElements().gnxl() != node)
        {
            if (node.GetQualifiedName().Data().axda.Equals(tagName))
            {
                builder.StackContainsElement(node);
                return true;
            }

            node = builder.OpenElements().gnxq(node);

            // A MarkerKey1 node stops the walk, and the current insertion mode's result becomes
            // this method's result.
            if (Config2.MarkerKeys.MarkerKey1.EqualsText(node.NamespaceURI))
            {
                return builder.GetInsertionMode().Matches(token, builder);
            }
        }

        return true;
    }
}
