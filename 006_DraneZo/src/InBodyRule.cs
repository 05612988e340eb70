/*
 * Processes tokens in the in-body insertion mode of an HTML tree builder, following the
 * tree-construction algorithm of the HTML standard. Matches switches on the token kind from bdqk.
 * Start and end tags are then tested against chains of Config2.ActionKeys names, and the first
 * chain that matches decides the action. Every action works on state held by the builder: the
 * open-element stack, the active formatting list, the form element pointer, the frameset-ok flag,
 * the tokenizer state and the insertion mode. End tags that no chain claims go to
 * __n89aeeed1e5f6f185fdfc50ac and unclaimed start tags to IsPreferred, while some tags are passed
 * to RuleInstance04 or RuleInstance19.
 */
using System;

internal sealed class InBodyRule : RuleBase
{
    /// <summary>
    /// Returns true for most handled tokens. It returns false on EOF, on the parse-error paths that
    /// drop the token, and wherever a delegated rule or ProcessToken call returns false.
    /// </summary>
    public override bool Matches(HtmlToken token, HtmlTreeBuilder builder)
    {
        switch (token.bdqk())
        {
            // Attribute tokens, and any kind without a case of its own, are accepted with no
            // change to the tree.
            default:
            case DomTokenKind.Attribute:
                return true;
            case DomTokenKind.Comment:
                builder.InsertCharacter((HtmlToken.CommentToken)token);
                return true;
            case DomTokenKind.Doctype:
                // A doctype is only reported as a parse error; nothing is inserted and false is
                // returned.
                builder.RaiseParseError(this);
                return false;
            case DomTokenKind.StartTag:
                {
                    HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)token;
                    // Every start-tag test below compares this name, resolved through
                    // builder.nameTable, against Config2.ActionKeys entries with Equals.
                    NullableText tagName = startTag.bdrm(builder.nameTable);
                    // An aixe start tag creates no element. Its attributes are merged into the
                    // element from OpenElements().First(), adding only names that element lacks,
                    // so existing values win: with a=1 already present and a=2, b=3 on the token,
                    // the result is a=1, b=3. While an ActionKey107 is open the merge is skipped
                    // and false is returned.
                    if (Config2.ActionKeys.aixe.Equals(tagName))
                    {
                        builder.RaiseParseError(this);
                        if (builder.OpenElements().ContainsMatch(Config2.ActionKeys.ActionKey107))
                        {
                            return false;
                        }
                        Element6 htmlElement = builder.OpenElements().First();
                        foreach (HtmlToken.EndTagToken2.PooledStack attribute in startTag.bdrj)
                        {
                            string attributeName = attribute.bdrv.ToString();
                            string attributeValue = attribute.bdrw.ToString();
                            if (!htmlElement.HasAttribute(attributeName))
                            {
                                Element6.AppendAttribute(htmlElement, attributeName, attributeValue);
                            }
                        }
                        return true;
                    }
                    // Start tags named by these eleven keys skip this block; the else at its end
                    // passes them to RuleBase.RuleInstance04.Matches.
                    if (!Config2.ActionKeys.ActionKey004.Equals(tagName) && !Config2.ActionKeys.ActionKey122.Equals(tagName) && !Config2.ActionKeys.ActionKey123.Equals(tagName) && !Config2.ActionKeys.ActionKey125.Equals(tagName) && !Config2.ActionKeys.aixi.Equals(tagName) && !Config2.ActionKeys.ActionKey006.Equals(tagName) && !Config2.ActionKeys.ActionKey110.Equals(tagName) && !Config2.ActionKeys.ActionKey105.Equals(tagName) && !Config2.ActionKeys.ActionKey007.Equals(tagName) && !Config2.ActionKeys.ActionKey107.Equals(tagName) && !Config2.ActionKeys.aixg.Equals(tagName))
                    {
                        // A nested ActionKey008 start tag creates no element; its missing
                        // attributes are copied onto the open element at index 1, using the same
                        // merge rule as for aixe.
                        if (Config2.ActionKeys.ActionKey008.Equals(tagName))
                        {
                            builder.RaiseParseError(this);
                            FrameStack openElements = builder.OpenElements();
                            // The tag is ignored when the stack holds one element, when a stack of
                            // three or more has no ActionKey008 at index 1, or when an
                            // ActionKey107 is open. For example, a count of 1 is ignored, while a
                            // count of 3 with ActionKey008 at index 1 goes on to the merge.
                            if (openElements.GetCount() == 1 || (openElements.GetCount() > 2 && !openElements[1].IsLocalName(Config2.ActionKeys.ActionKey008)) || builder.OpenElements().ContainsMatch(Config2.ActionKeys.ActionKey107))
                            {
                                return false;
                            }
                            // The flag is cleared only once the checks pass; with frameset-ok
                            // false, the ActionKey109 branch below refuses its tag.
                            builder.SetFramesetOk(false);
                            Element6 bodyElement = openElements[1];
                            foreach (HtmlToken.EndTagToken2.PooledStack attribute in startTag.bdrj)
                            {
                                string attributeName = attribute.bdrv.ToString();
                                if (!bodyElement.HasAttribute(attributeName))
                                {
                                    Element6.AppendAttribute(bodyElement, attributeName, attribute.bdrw.ToString());
                                }
                            }
                            return true;
                        }
                        // ActionKey109 replaces the element at index 1 instead of merging into it.
                        // It uses the same depth checks as ActionKey008, without the ActionKey107
                        // test, and is also refused once any earlier branch has cleared
                        // frameset-ok.
                        if (Config2.ActionKeys.ActionKey109.Equals(tagName))
                        {
                            builder.RaiseParseError(this);
                            FrameStack stack = builder.OpenElements();
                            if (stack.GetCount() == 1 || (stack.GetCount() > 2 && !stack[1].IsLocalName(Config2.ActionKeys.ActionKey008)))
                            {
                                return false;
                            }
                            if (!builder.IsFramesetOk())
                            {
                                return false;
                            }
                            Element6 secondElement = stack[1];
                            // Detaching the element from its parent takes its subtree out of the
                            // tree; an element without a parent is left as it is.
                            if (secondElement.ParentNode != null)
                            {
                                secondElement.ParentNode.RemoveChild(secondElement);
                            }
                            // Pops until only one entry remains, so a stack of four loses three.
                            // The new element then goes in with only that entry open, before the
                            // mode switches to RuleInstance20.
                            while (stack.GetCount() > 1)
                            {
                                stack.Pop();
                            }
                            builder.InsertElement(startTag);
                            builder.SetInsertionMode(RuleBase.RuleInstance20);
                            return true;
                        }
                        // Block-style group: when an ActionKey022 is in table scope, a token built
                        // by HtmlToken.bdqp for that name is processed first to close it. Only
                        // then is the new element inserted.
                        if (Config2.ActionKeys.aixy.Equals(tagName) || Config2.ActionKeys.aixm.Equals(tagName) || Config2.ActionKeys.aixp.Equals(tagName) || Config2.ActionKeys.ActionKey025.Equals(tagName) || Config2.ActionKeys.ActionKey124.Equals(tagName) || Config2.ActionKeys.ActionKey126.Equals(tagName) || Config2.ActionKeys.ajck.Equals(tagName) || Config2.ActionKeys.ActionKey127.Equals(tagName) || Config2.ActionKeys.ActionKey034.Equals(tagName) || Config2.ActionKeys.ActionKey029.Equals(tagName) || Config2.ActionKeys.ActionKey103.Equals(tagName) || Config2.ActionKeys.ActionKey033.Equals(tagName) || Config2.ActionKeys.ActionKey032.Equals(tagName) || Config2.ActionKeys.aixx.Equals(tagName) || Config2.ActionKeys.ActionKey019.Equals(tagName) || Config2.ActionKeys.ActionKey129.Equals(tagName) || Config2.ActionKeys.ActionKey035.Equals(tagName) || Config2.ActionKeys.ActionKey132.Equals(tagName) || Config2.ActionKeys.ActionKey011.Equals(tagName) || Config2.ActionKeys.ActionKey026.Equals(tagName) || Config2.ActionKeys.ActionKey022.Equals(tagName) || Config2.ActionKeys.ActionKey010.Equals(tagName) || Config2.ActionKeys.ActionKey133.Equals(tagName) || Config2.ActionKeys.ActionKey027.Equals(tagName))
                        {
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.ProcessToken(HtmlToken.bdqp(builder.GetAtomTable(), Config2.ActionKeys.ActionKey022));
                            }
                            builder.InsertElement(startTag);
                            return true;
                        }
                        // Six-name group: after any ActionKey022 in table scope is closed, a
                        // current node from the same group is popped with a parse error, so two of
                        // these never nest directly. For example, an ActionKey014 start tag while
                        // ActionKey013 is current pops the ActionKey013 first.
                        if (Config2.ActionKeys.ActionKey013.Equals(tagName) || Config2.ActionKeys.ActionKey014.Equals(tagName) || Config2.ActionKeys.aixs.Equals(tagName) || Config2.ActionKeys.aixt.Equals(tagName) || Config2.ActionKeys.ActionKey017.Equals(tagName) || Config2.ActionKeys.ActionKey018.Equals(tagName))
                        {
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.CloseParagraphElement();
                            }
                            NullableText currentName = builder.CurrentNode().GetQualifiedName().eahs().axcw;
                            if (Config2.ActionKeys.ActionKey013.Equals(currentName) || Config2.ActionKeys.ActionKey014.Equals(currentName) || Config2.ActionKeys.aixs.Equals(currentName) || Config2.ActionKeys.aixt.Equals(currentName) || Config2.ActionKeys.ActionKey017.Equals(currentName) || Config2.ActionKeys.ActionKey018.Equals(currentName))
                            {
                                builder.RaiseParseError(this);
                                builder.PopOpenElement();
                            }
                            builder.InsertElement(startTag);
                            return true;
                        }
                        // After insertion the tokenizer's dcly is called with one decoded string
                        // and, only when that returns false, with a second one; the ajax branch
                        // uses the same pair.
                        if (Config2.ActionKeys.ActionKey024.Equals(tagName) || Config2.ActionKeys.ActionKey130.Equals(tagName))
                        {
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.CloseParagraphElement();
                            }
                            builder.InsertElement(startTag);
                            if (!builder.GetTokenizer().dcly(StringDecoder2.GetString(1580694430)))
                            {
                                builder.GetTokenizer().dcly(StringDecoder2.GetString(1580706464));
                            }
                            builder.SetFramesetOk(false);
                            return true;
                        }
                        // A second ajap is refused with a parse error while the form pointer is
                        // set and no ActionKey107 is open.
                        if (Config2.ActionKeys.ajap.Equals(tagName))
                        {
                            if (builder.GetFormElement() != null && !builder.OpenElements().ContainsMatch(Config2.ActionKeys.ActionKey107))
                            {
                                builder.RaiseParseError(this);
                                return false;
                            }
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.CloseParagraphElement();
                            }
                            // InsertElement returns the element it created. Outside ActionKey107
                            // that element becomes the form pointer; inside one the pointer is
                            // left as it was.
                            Element6 formElement = builder.InsertElement(startTag);
                            if (!builder.OpenElements().ContainsMatch(Config2.ActionKeys.ActionKey107))
                            {
                                builder.SetFormElement(formElement);
                            }
                            return true;
                        }
                        // ActionKey028 clears frameset-ok, then walks the stack from the last
                        // index down to 1 looking for an open ActionKey028 to close before
                        // inserting. On a match it generates implied end tags except for that
                        // name, reports a parse error if the current node is not an ActionKey028,
                        // calls OpenStackContainsAny with the name and stops. A special element
                        // other than aixy, ActionKey034 or ActionKey022 ends the walk without
                        // closing anything.
                        if (Config2.ActionKeys.ActionKey028.Equals(tagName))
                        {
                            builder.SetFramesetOk(false);
                            FrameStack listStack = builder.OpenElements();
                            // The condition index > 0 keeps the entry at index 0 out of the
                            // search; a stack of zero or one entries skips the loop entirely.
                            for (int index = listStack.GetCount() - 1; index > 0; index--)
                            {
                                Element6 node = listStack[index];
                                if (node.IsLocalName(Config2.ActionKeys.ActionKey028))
                                {
                                    builder.GenerateImpliedEndTags(tagName);
                                    if (!builder.CurrentNode().IsLocalName(tagName))
                                    {
                                        builder.RaiseParseError(this);
                                    }
                                    builder.OpenStackContainsAny(new NullableText[] { tagName });
                                    break;
                                }
                                if (builder.IsSpecialElement(node) && !node.IsLocalName(Config2.ActionKeys.aixy) && !node.IsLocalName(Config2.ActionKeys.ActionKey034) && !node.IsLocalName(Config2.ActionKeys.ActionKey022))
                                {
                                    break;
                                }
                            }
                            // After the walk and before insertion, an ActionKey022 in table scope
                            // is closed by the same bdqp token as in the block-style group.
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.ProcessToken(HtmlToken.bdqp(builder.GetAtomTable(), Config2.ActionKeys.ActionKey022));
                            }
                            builder.InsertElement(startTag);
                            return true;
                        }
                        // This is the same walk as for ActionKey028, but either ActionKey031 or
                        // ActionKey030 counts as a match. The match is closed by processing a bdqp
                        // token built from that node's own name (field axda). For example, an
                        // ActionKey031 start tag with an ActionKey030 open closes the
                        // ActionKey030.
                        if (Config2.ActionKeys.ActionKey031.Equals(tagName) || Config2.ActionKeys.ActionKey030.Equals(tagName))
                        {
                            builder.SetFramesetOk(false);
                            FrameStack definitionStack = builder.OpenElements();
                            for (int index = definitionStack.GetCount() - 1; index > 0; index--)
                            {
                                Element6 node = definitionStack[index];
                                if (node.IsLocalName(Config2.ActionKeys.ActionKey031) || node.IsLocalName(Config2.ActionKeys.ActionKey030))
                                {
                                    NullableText nodeName = node.GetQualifiedName().eahs().axda;
                                    builder.ProcessToken(HtmlToken.bdqp(builder.GetAtomTable(), nodeName));
                                    break;
                                }
                                if (builder.IsSpecialElement(node) && !node.IsLocalName(Config2.ActionKeys.aixy) && !node.IsLocalName(Config2.ActionKeys.ActionKey034) && !node.IsLocalName(Config2.ActionKeys.ActionKey022))
                                {
                                    break;
                                }
                            }
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.ProcessToken(HtmlToken.bdqp(builder.GetAtomTable(), Config2.ActionKeys.ActionKey022));
                            }
                            builder.InsertElement(startTag);
                            return true;
                        }
                        // After insertion the tokenizer is set to TokenizerState.PlainText; no
                        // branch of this rule sets it back.
                        if (Config2.ActionKeys.ActionKey112.Equals(tagName))
                        {
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.ProcessToken(HtmlToken.bdqp(builder.GetAtomTable(), Config2.ActionKeys.ActionKey022));
                            }
                            builder.InsertElement(startTag);
                            builder.GetTokenizer().dcmg(TokenizerState.PlainText);
                            return true;
                        }
                        // While an ajas is in scope, a new ajas start tag first closes the old
                        // one: a parse error, implied end tags, then OpenStackContainsAny with
                        // ajas. Formatting elements are reconstructed before the insert, so the
                        // new element sits inside them.
                        if (Config2.ActionKeys.ajas.Equals(tagName))
                        {
                            if (builder.HasElementInScope(Config2.ActionKeys.ajas))
                            {
                                builder.RaiseParseError(this);
                                builder.GenerateImpliedEndTags();
                                builder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ajas });
                            }
                            builder.ReconstructActiveFormattingElements();
                            builder.InsertElement(startTag);
                            builder.SetFramesetOk(false);
                            return true;
                        }
                        if (Config2.ActionKeys.ActionKey036.Equals(tagName))
                        {
                            // An ActionKey036 that is still active is closed through the adoption
                            // agency algorithm. It is then removed from the open-element stack and
                            // the active list in case that algorithm left it there.
                            Element6 anchorElement = builder.FindActiveFormattingElement(Config2.ActionKeys.ActionKey036);
                            if (anchorElement != null)
                            {
                                builder.RaiseParseError(this);
                                builder.AdoptionAgencyAlgorithm(Config2.ActionKeys.ActionKey036);
                                builder.OpenElements().Remove(anchorElement);
                                builder.RemoveActiveFormattingElement(anchorElement);
                            }
                            // Reconstruction runs whether or not an old element was found. The new
                            // element then goes on both the open stack and the active formatting
                            // list.
                            builder.ReconstructActiveFormattingElements();
                            anchorElement = builder.InsertElement(startTag);
                            builder.AddActiveFormattingElement(anchorElement);
                            return true;
                        }
                        // Formatting group: reconstruction comes first so the new element is
                        // nested inside formatting elements that are still active. The element is
                        // then added to the active formatting list, where later reconstruction and
                        // AdoptionAgencyAlgorithm calls look for entries.
                        if (Config2.ActionKeys.ActionKey054.Equals(tagName) || Config2.ActionKeys.ajch.Equals(tagName) || Config2.ActionKeys.ActionKey047.Equals(tagName) || Config2.ActionKeys.ActionKey037.Equals(tagName) || Config2.ActionKeys.ActionKey111.Equals(tagName) || Config2.ActionKeys.aize.Equals(tagName) || Config2.ActionKeys.ActionKey040.Equals(tagName) || Config2.ActionKeys.ActionKey039.Equals(tagName) || Config2.ActionKeys.ActionKey135.Equals(tagName) || Config2.ActionKeys.ActionKey038.Equals(tagName) || Config2.ActionKeys.ActionKey136.Equals(tagName) || Config2.ActionKeys.aizg.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            Element6 formattingElement = builder.InsertElement(startTag);
                            builder.AddActiveFormattingElement(formattingElement);
                            return true;
                        }
                        // ActionKey113 reconstructs before the scope test. It reconstructs again
                        // after AdoptionAgencyAlgorithm closes an earlier ActionKey113, because
                        // that algorithm can change the open stack that reconstruction rebuilds
                        // from.
                        if (Config2.ActionKeys.ActionKey113.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            if (builder.HasElementInScope(Config2.ActionKeys.ActionKey113))
                            {
                                builder.RaiseParseError(this);
                                builder.AdoptionAgencyAlgorithm(Config2.ActionKeys.ActionKey113);
                                builder.ReconstructActiveFormattingElements();
                            }
                            Element6 noBreakElement = builder.InsertElement(startTag);
                            builder.AddActiveFormattingElement(noBreakElement);
                            return true;
                        }
                        // The marker inserted after the element bounds the active formatting list.
                        // In the end-tag branch for these three names,
                        // ClearActiveFormattingToMarker removes entries back to that marker.
                        if (Config2.ActionKeys.ActionKey121.Equals(tagName) || Config2.ActionKeys.ajce.Equals(tagName) || Config2.ActionKeys.aizx.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            builder.InsertElement(startTag);
                            builder.InsertFormattingMarker();
                            builder.SetFramesetOk(false);
                            return true;
                        }
                        // ActionKey022 is closed only when GetParent().epvc() is not
                        // DocumentLocator.Quirks; in Quirks the new element can go inside it. The
                        // mode then becomes RuleInstance09.
                        if (Config2.ActionKeys.ActionKey080.Equals(tagName))
                        {
                            if (builder.GetParent().epvc() != DocumentLocator.Quirks && builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.CloseParagraphElement();
                            }
                            builder.InsertElement(startTag);
                            builder.SetFramesetOk(false);
                            builder.SetInsertionMode(RuleBase.RuleInstance09);
                            return true;
                        }
                        if (Config2.ActionKeys.ActionKey079.Equals(tagName) || Config2.ActionKeys.ActionKey065.Equals(tagName) || Config2.ActionKeys.ActionKey071.Equals(tagName) || Config2.ActionKeys.ActionKey069.Equals(tagName) || Config2.ActionKeys.ajay.Equals(tagName) || Config2.ActionKeys.aizr.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            Element6 voidElement = builder.InsertElement(startTag);
                            builder.StackContainsElement(voidElement);
                            builder.FlushPendingText();
                            builder.SetFramesetOk(false);
                            return true;
                        }
                        // ajar is popped right after insertion, so it never holds children.
                        // Frameset-ok stays unchanged only when the attribute named by one decoded
                        // string equals a second decoded string, ignoring case; any other value
                        // clears it.
                        if (Config2.ActionKeys.ajar.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            Element6 inputElement = builder.InsertElement(startTag);
                            builder.PopOpenElement();
                            builder.FlushPendingText();
                            if (StringDecoder2.GetString(1580664456).Equals(inputElement.GetAttribute(StringDecoder2.GetString(1580698809)), System.StringComparison.OrdinalIgnoreCase))
                            {
                                return true;
                            }
                            builder.SetFramesetOk(false);
                            return true;
                        }
                        // These are inserted and popped at once, so they never become a parent.
                        // Unlike ajar, frameset-ok is not touched.
                        if (Config2.ActionKeys.aizy.Equals(tagName) || Config2.ActionKeys.ajab.Equals(tagName) || Config2.ActionKeys.ajac.Equals(tagName))
                        {
                            builder.InsertElement(startTag);
                            builder.PopOpenElement();
                            builder.FlushPendingText();
                            return true;
                        }
                        // This closes any ActionKey022 in table scope, then inserts and pops at
                        // once, so nothing nests inside. It also clears frameset-ok.
                        if (Config2.ActionKeys.ActionKey023.Equals(tagName))
                        {
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.CloseParagraphElement();
                            }
                            builder.InsertElement(startTag);
                            builder.PopOpenElement();
                            builder.FlushPendingText();
                            builder.SetFramesetOk(false);
                            return true;
                        }
                        // ActionKey114 is inserted as it is only while an ActionKey119 is open.
                        // Otherwise bdrl is called on the token with a decoded string, and the
                        // token goes back through builder.ProcessToken, whose result becomes this
                        // call's result.
                        if (Config2.ActionKeys.ActionKey114.Equals(tagName))
                        {
                            if (builder.IsOpenElementNamed(Config2.ActionKeys.ActionKey119))
                            {
                                builder.InsertElement(startTag);
                                return true;
                            }
                            startTag.bdrl(StringDecoder2.GetString(1580669134));
                            return builder.ProcessToken(startTag);
                        }
                        // ActionKey115 is not inserted itself but expanded into a fixed subtree.
                        // That subtree is an ajap element made the form pointer, an ActionKey023,
                        // an ActionKey091 holding a prompt comment and a synthetic ajar, then a
                        // second ActionKey023; the pointer is cleared at the end. The tag is
                        // refused when no ActionKey107 is in scope and a form pointer already
                        // exists.
                        if (Config2.ActionKeys.ActionKey115.Equals(tagName))
                        {
                            builder.RaiseParseError(this);
                            if (!builder.HasElementInScope(Config2.ActionKeys.ActionKey107) && builder.GetFormElement() != null)
                            {
                                return false;
                            }
                            builder.FlushPendingText();
                            builder.SetFramesetOk(false);
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.CloseParagraphElement();
                            }
                            Element6 indexFormElement = builder.InsertElementForTag(Config2.ActionKeys.ajap);
                            builder.SetFormElement(indexFormElement);
                            // One decoded attribute is copied to the new form element only when
                            // the token has it; bdrr tests for a name and bdrt reads its value.
                            if (startTag.bdrj.bdrr(StringDecoder2.GetString(1580462073)))
                            {
                                indexFormElement.SetAttribute(StringDecoder2.GetString(1580462073), startTag.bdrj.bdrt(StringDecoder2.GetString(1580462073)));
                            }
                            builder.InsertElementForTag(Config2.ActionKeys.ActionKey023);
                            builder.PopOpenElement();
                            builder.ReconstructActiveFormattingElements();
                            builder.InsertElementForTag(Config2.ActionKeys.ActionKey091);
                            // The prompt text is another decoded attribute when the token has it,
                            // otherwise a decoded default.
                            string prompt = startTag.bdrj.bdrr(StringDecoder2.GetString(1580440145)) ? startTag.bdrj.bdrt(StringDecoder2.GetString(1580440145)) : StringDecoder2.GetString(1580334468);
                            builder.InsertComment(HtmlToken.bdql(builder.GetAtomTable(), prompt));
                            HtmlToken.StartTagToken inputTag = HtmlToken.bdqo(builder.GetAtomTable(), Config2.ActionKeys.ajar);
                            // Every attribute is copied onto the synthetic ajar except those named
                            // ActionKey138, ActionKey139 or ActionKey140; a fixed decoded name and
                            // value pair is added after the copies.
                            foreach (HtmlToken.EndTagToken2.PooledStack attribute in startTag.bdrj)
                            {
                                NullableText attributeName = attribute.bdry(builder.nameTable);
                                if (!Config2.ActionKeys.ActionKey138.Equals(attributeName) && !Config2.ActionKeys.ActionKey139.Equals(attributeName) && !Config2.ActionKeys.ActionKey140.Equals(attributeName))
                                {
                                    inputTag.bdrq(attributeName.GetText(), attribute.bdrw.ToString());
                                }
                            }
                            inputTag.bdrq(StringDecoder2.GetString(1580696750), StringDecoder2.GetString(1580374345));
                            builder.InsertElement(inputTag);
                            // These two pops close the ajar and then the ActionKey091. After the
                            // second ActionKey023 is inserted, the last two pops close it and then
                            // the ajap.
                            builder.PopOpenElement();
                            builder.PopOpenElement();
                            builder.InsertElementForTag(Config2.ActionKeys.ActionKey023);
                            builder.PopOpenElement();
                            builder.PopOpenElement();
                            builder.SetFormElement(null);
                            return true;
                        }
                        // The tokenizer is switched to Rcdata, and dcly is tried with the same two
                        // decoded strings as in the ActionKey024 branch. SaveInsertionMode keeps
                        // the current mode before the mode becomes RuleInstance08.
                        if (Config2.ActionKeys.ajax.Equals(tagName))
                        {
                            builder.InsertElement(startTag);
                            builder.GetTokenizer().dcmg(TokenizerState.Rcdata);
                            if (!builder.GetTokenizer().dcly(StringDecoder2.GetString(1580694430)))
                            {
                                builder.GetTokenizer().dcly(StringDecoder2.GetString(1580706464));
                            }
                            builder.SaveInsertionMode();
                            builder.SetFramesetOk(false);
                            builder.SetInsertionMode(RuleBase.RuleInstance08);
                            return true;
                        }
                        // No InsertElement call is made here. After closing ActionKey022,
                        // reconstructing and clearing frameset-ok, ReprocessWithState(Rawtext)
                        // takes over the token.
                        if (Config2.ActionKeys.ActionKey116.Equals(tagName))
                        {
                            if (builder.HasElementInTableScope(Config2.ActionKeys.ActionKey022))
                            {
                                builder.CloseParagraphElement();
                            }
                            builder.ReconstructActiveFormattingElements();
                            builder.SetFramesetOk(false);
                            builder.ReprocessWithState(TokenizerState.Rawtext);
                            return true;
                        }
                        // This clears frameset-ok and hands the token to
                        // ReprocessWithState(Rawtext), with no ActionKey022 close and no
                        // reconstruction.
                        if (Config2.ActionKeys.ActionKey070.Equals(tagName))
                        {
                            builder.SetFramesetOk(false);
                            builder.ReprocessWithState(TokenizerState.Rawtext);
                            return true;
                        }
                        // Because && binds tighter than ||, ActionKey106 takes this branch only
                        // when IsUnsecured() returns true; otherwise it falls through to the later
                        // checks.
                        if (Config2.ActionKeys.ActionKey117.Equals(tagName) || Config2.ActionKeys.ActionKey106.Equals(tagName) && builder.IsUnsecured())
                        {
                            builder.ReprocessWithState(TokenizerState.Rawtext);
                            return true;
                        }
                        // ajat picks the next mode from the current one: RuleInstance09, 11, 13,
                        // 14 or 15 lead to RuleInstance17, and any other mode leads to
                        // RuleInstance16. For example, entered while in RuleInstance09, the mode
                        // becomes RuleInstance17.
                        if (Config2.ActionKeys.ajat.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            builder.InsertElement(startTag);
                            builder.SetFramesetOk(false);
                            RuleBase insertionMode = builder.GetInsertionMode();
                            if (insertionMode.Equals(RuleBase.RuleInstance09) || insertionMode.Equals(RuleBase.RuleInstance11) || insertionMode.Equals(RuleBase.RuleInstance13) || insertionMode.Equals(RuleBase.RuleInstance14) || insertionMode.Equals(RuleBase.RuleInstance15))
                            {
                                builder.SetInsertionMode(RuleBase.RuleInstance17);
                                return true;
                            }
                            builder.SetInsertionMode(RuleBase.RuleInstance16);
                            return true;
                        }
                        // A current ActionKey097 is popped first, so these two do not nest
                        // directly. For example, an ActionKey096 arriving with ActionKey097
                        // current pops it, then inserts under the element below.
                        if (Config2.ActionKeys.ActionKey096.Equals(tagName) || Config2.ActionKeys.ActionKey097.Equals(tagName))
                        {
                            if (builder.CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey097))
                            {
                                builder.PopOpenElement();
                            }
                            builder.ReconstructActiveFormattingElements();
                            builder.InsertElement(startTag);
                            return true;
                        }
                        // Without an aixi in scope the tag is accepted and nothing is inserted.
                        // Otherwise all implied end tags are generated, and a parse error is
                        // raised unless the current node is then an aixi.
                        if (Config2.ActionKeys.ActionKey058.Equals(tagName) || Config2.ActionKeys.ActionKey061.Equals(tagName) || Config2.ActionKeys.aizl.Equals(tagName))
                        {
                            if (!builder.HasElementInScope(Config2.ActionKeys.aizi))
                            {
                                return true;
                            }
                            builder.GenerateImpliedEndTags();
                            if (!builder.CurrentNode().IsLocalName(Config2.ActionKeys.aizi))
                            {
                                builder.RaiseParseError(this);
                            }
                            builder.InsertElement(startTag);
                            return true;
                        }
                        // This works as the branch above, but the implied end tags spare ajam, and
                        // a current aixi or aizl is accepted without a parse error.
                        if (Config2.ActionKeys.aizk.Equals(tagName))
                        {
                            if (!builder.HasElementInScope(Config2.ActionKeys.aizi))
                            {
                                return true;
                            }
                            builder.GenerateImpliedEndTags(Config2.ActionKeys.ajam);
                            if (!builder.CurrentNode().IsLocalName(Config2.ActionKeys.aizi) && !builder.CurrentNode().IsLocalName(Config2.ActionKeys.aizl))
                            {
                                builder.RaiseParseError(this);
                            }
                            builder.InsertElement(startTag);
                            return true;
                        }
                        if (Config2.ActionKeys.ActionKey117.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            token = builder.LowerCaseAttributes(token);
                            token = builder.AdjustSvgTagName(token);
                            builder.InsertElementWithNamespace((HtmlToken.StartTagToken)token, Config2.MarkerKeys.MarkerKey2.GetText());
                            if (!startTag.bdri)
                            {
                                return true;
                            }
                            builder.PopOpenElement();
                            builder.FlushPendingText();
                            return true;
                        }
                        // The token goes through LowerCaseAttributes and AdjustSvgTagName, and the
                        // element is created in the namespace given by
                        // Config2.MarkerKeys.MarkerKey3's text. When startTag.bdri is true the
                        // element is popped at once.
                        if (Config2.ActionKeys.ActionKey119.Equals(tagName))
                        {
                            builder.ReconstructActiveFormattingElements();
                            token = builder.LowerCaseAttributes(token);
                            token = builder.AdjustSvgTagName(token);
                            builder.InsertElementWithNamespace((HtmlToken.StartTagToken)token, Config2.MarkerKeys.MarkerKey3.GetText());
                            if (!startTag.bdri)
                            {
                                return true;
                            }
                            builder.PopOpenElement();
                            builder.FlushPendingText();
                            return true;
                        }
                        // These eleven names are refused with a parse error and create nothing.
                        if (Config2.ActionKeys.ajag.Equals(tagName) || Config2.ActionKeys.ActionKey083.Equals(tagName) || Config2.ActionKeys.ActionKey082.Equals(tagName) || Config2.ActionKeys.ActionKey128.Equals(tagName) || Config2.ActionKeys.ActionKey002.Equals(tagName) || Config2.ActionKeys.ActionKey084.Equals(tagName) || Config2.ActionKeys.ajan.Equals(tagName) || Config2.ActionKeys.ajal.Equals(tagName) || Config2.ActionKeys.ActionKey089.Equals(tagName) || Config2.ActionKeys.ajak.Equals(tagName) || Config2.ActionKeys.ajam.Equals(tagName))
                        {
                            builder.RaiseParseError(this);
                            return false;
                        }
                        // Any other start tag is an ordinary element and is handled by
                        // IsPreferred.
                        return IsPreferred(token, builder);
                    }
                    return RuleBase.RuleInstance04.Matches(token, builder);
                }
            case DomTokenKind.EndTag:
                {
                    NullableText endTagName = ((HtmlToken.EndTagToken)token).bdrm(builder.nameTable);
                    // An ActionKey107 end tag is handed to RuleBase.RuleInstance04.Matches.
                    if (Config2.ActionKeys.ActionKey107.Equals(endTagName))
                    {
                        return RuleBase.RuleInstance04.Matches(token, builder);
                    }
                    // Nothing is popped here. With ActionKey008 in scope the mode switches to
                    // RuleInstance19; otherwise there is a parse error and false is returned.
                    if (Config2.ActionKeys.ActionKey008.Equals(endTagName))
                    {
                        if (!builder.HasElementInScope(Config2.ActionKeys.ActionKey008))
                        {
                            builder.RaiseParseError(this);
                            return false;
                        }
                        builder.SetInsertionMode(RuleBase.RuleInstance19);
                        return true;
                    }
                    // aixe checks scope for ActionKey008, not for aixe. It then lets
                    // RuleInstance19 handle this token directly, without setting the insertion
                    // mode.
                    if (Config2.ActionKeys.aixe.Equals(endTagName))
                    {
                        if (!builder.HasElementInScope(Config2.ActionKeys.ActionKey008))
                        {
                            builder.RaiseParseError(this);
                            return false;
                        }
                        return RuleBase.RuleInstance19.Matches(token, builder);
                    }
                    // The 24 names listed here skip this block and are closed by the generic steps
                    // after it.
                    if (!Config2.ActionKeys.aixy.Equals(endTagName) && !Config2.ActionKeys.aixm.Equals(endTagName) && !Config2.ActionKeys.aixp.Equals(endTagName) && !Config2.ActionKeys.ActionKey025.Equals(endTagName) && !Config2.ActionKeys.ajas.Equals(endTagName) && !Config2.ActionKeys.ActionKey124.Equals(endTagName) && !Config2.ActionKeys.ActionKey126.Equals(endTagName) && !Config2.ActionKeys.ActionKey127.Equals(endTagName) && !Config2.ActionKeys.ActionKey034.Equals(endTagName) && !Config2.ActionKeys.ActionKey029.Equals(endTagName) && !Config2.ActionKeys.ActionKey103.Equals(endTagName) && !Config2.ActionKeys.ActionKey033.Equals(endTagName) && !Config2.ActionKeys.ActionKey032.Equals(endTagName) && !Config2.ActionKeys.aixx.Equals(endTagName) && !Config2.ActionKeys.ActionKey019.Equals(endTagName) && !Config2.ActionKeys.ActionKey129.Equals(endTagName) && !Config2.ActionKeys.ActionKey130.Equals(endTagName) && !Config2.ActionKeys.ActionKey132.Equals(endTagName) && !Config2.ActionKeys.ActionKey011.Equals(endTagName) && !Config2.ActionKeys.ActionKey026.Equals(endTagName) && !Config2.ActionKeys.ActionKey024.Equals(endTagName) && !Config2.ActionKeys.ActionKey010.Equals(endTagName) && !Config2.ActionKeys.ActionKey133.Equals(endTagName) && !Config2.ActionKeys.ActionKey027.Equals(endTagName))
                    {
                        // Outside ActionKey107 the form pointer is cleared before any check, so
                        // even a refused end tag leaves it null. Only the pointed-to element is
                        // removed from the stack, wherever it is, without popping the elements
                        // above it. Inside ActionKey107 the pointer is not used and the stack is
                        // handled by name.
                        if (Config2.ActionKeys.ajap.Equals(endTagName))
                        {
                            if (!builder.OpenElements().ContainsMatch(Config2.ActionKeys.ActionKey107))
                            {
                                Element6 formElement = builder.GetFormElement();
                                builder.SetFormElement(null);
                                if (formElement == null || !builder.HasElementInScope(endTagName))
                                {
                                    builder.RaiseParseError(this);
                                    return false;
                                }
                                builder.GenerateImpliedEndTags();
                                if (!builder.CurrentNode().IsLocalName(endTagName))
                                {
                                    builder.RaiseParseError(this);
                                }
                                builder.OpenElements().Remove(formElement);
                                return true;
                            }
                            if (!builder.HasElementInScope(Config2.ActionKeys.ajap))
                            {
                                builder.RaiseParseError(this);
                                return false;
                            }
                            builder.GenerateImpliedEndTags();
                            if (!builder.CurrentNode().IsLocalName(Config2.ActionKeys.ajap))
                            {
                                builder.RaiseParseError(this);
                            }
                            builder.OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ajap });
                            return true;
                        }
                        // Without an ActionKey022 in table scope, a start tag of the same name
                        // built by bdqo (as for the ajar tag) is processed first, so
                        // CloseParagraphElement has an element to close.
                        if (Config2.ActionKeys.ActionKey022.Equals(endTagName))
                        {
                            if (!builder.HasElementInTableScope(endTagName))
                            {
                                builder.RaiseParseError(this);
                                builder.ProcessToken(HtmlToken.bdqo(builder.GetAtomTable(), endTagName));
                            }
                            builder.CloseParagraphElement();
                            return true;
                        }
                        // Unlike most names here, ActionKey028 is checked in button scope. It then
                        // closes with implied end tags that spare its own name.
                        if (Config2.ActionKeys.ActionKey028.Equals(endTagName))
                        {
                            if (!builder.HasElementInButtonScope(endTagName))
                            {
                                builder.RaiseParseError(this);
                                return false;
                            }
                            builder.GenerateImpliedEndTags(endTagName);
                            if (!builder.CurrentNode().IsLocalName(endTagName))
                            {
                                builder.RaiseParseError(this);
                            }
                            builder.OpenStackContainsAny(new NullableText[] { endTagName });
                            return true;
                        }
                        // ActionKey031 and ActionKey030 each close only an element of their own
                        // name. The start-tag branch, by contrast, closes whichever of the two is
                        // open.
                        if (Config2.ActionKeys.ActionKey031.Equals(endTagName) || Config2.ActionKeys.ActionKey030.Equals(endTagName))
                        {
                            if (!builder.HasElementInScope(endTagName))
                            {
                                builder.RaiseParseError(this);
                                return false;
                            }
                            builder.GenerateImpliedEndTags(endTagName);
                            if (!builder.CurrentNode().IsLocalName(endTagName))
                            {
                                builder.RaiseParseError(this);
                            }
                            builder.OpenStackContainsAny(new NullableText[] { endTagName });
                            return true;
                        }
                        // An end tag from the six-name group closes when HasSelectScope returns
                        // true. The whole StyleSets.StyleSetDefaults.PrimaryStyles set is then
                        // passed to OpenStackContainsAny, not just this name.
                        if (Config2.ActionKeys.ActionKey013.Equals(endTagName) || Config2.ActionKeys.ActionKey014.Equals(endTagName) || Config2.ActionKeys.aixs.Equals(endTagName) || Config2.ActionKeys.aixt.Equals(endTagName) || Config2.ActionKeys.ActionKey017.Equals(endTagName) || Config2.ActionKeys.ActionKey018.Equals(endTagName))
                        {
                            if (!builder.HasSelectScope())
                            {
                                builder.RaiseParseError(this);
                                return false;
                            }
                            builder.GenerateImpliedEndTags();
                            if (!builder.CurrentNode().IsLocalName(endTagName))
                            {
                                builder.RaiseParseError(this);
                            }
                            builder.OpenStackContainsAny(StyleSets.StyleSetDefaults.PrimaryStyles);
                            return true;
                        }
                        // ActionKey120 goes straight to the generic end-tag handling in
                        // __n89aeeed1e5f6f185fdfc50ac.
                        if (Config2.ActionKeys.ActionKey120.Equals(endTagName))
                        {
                            return __n89aeeed1e5f6f185fdfc50ac(token, builder);
                        }
                        // Formatting end tags are resolved by AdoptionAgencyAlgorithm, and its
                        // result is returned.
                        if (Config2.ActionKeys.ActionKey036.Equals(endTagName) || Config2.ActionKeys.ActionKey054.Equals(endTagName) || Config2.ActionKeys.ajch.Equals(endTagName) || Config2.ActionKeys.ActionKey047.Equals(endTagName) || Config2.ActionKeys.ActionKey037.Equals(endTagName) || Config2.ActionKeys.ActionKey111.Equals(endTagName) || Config2.ActionKeys.aize.Equals(endTagName) || Config2.ActionKeys.ActionKey113.Equals(endTagName) || Config2.ActionKeys.ActionKey040.Equals(endTagName) || Config2.ActionKeys.ActionKey039.Equals(endTagName) || Config2.ActionKeys.ActionKey135.Equals(endTagName) || Config2.ActionKeys.ActionKey038.Equals(endTagName) || Config2.ActionKeys.ActionKey136.Equals(endTagName) || Config2.ActionKeys.aizg.Equals(endTagName))
                        {
                            return builder.AdoptionAgencyAlgorithm(endTagName);
                        }
                        // These close like the generic case. ClearActiveFormattingToMarker then
                        // removes active formatting entries back to the marker that the start-tag
                        // branch for these names inserted.
                        if (Config2.ActionKeys.ActionKey121.Equals(endTagName) || Config2.ActionKeys.ajce.Equals(endTagName) || Config2.ActionKeys.aizx.Equals(endTagName))
                        {
                            if (!builder.HasElementInScope(endTagName))
                            {
                                builder.RaiseParseError(this);
                                return false;
                            }
                            builder.GenerateImpliedEndTags();
                            if (!builder.CurrentNode().IsLocalName(endTagName))
                            {
                                builder.RaiseParseError(this);
                            }
                            builder.OpenStackContainsAny(new NullableText[] { endTagName });
                            builder.ClearActiveFormattingToMarker();
                            return true;
                        }
                        // An ActionKey065 end tag is reported as a parse error and a start tag of
                        // the same name is processed. False is returned whatever that call
                        // returned.
                        if (Config2.ActionKeys.ActionKey065.Equals(endTagName))
                        {
                            builder.RaiseParseError(this);
                            builder.ProcessToken(HtmlToken.bdqo(builder.GetAtomTable(), endTagName));
                            return false;
                        }
                        return __n89aeeed1e5f6f185fdfc50ac(token, builder);
                    }
                    // Generic close for the listed names: the tag is refused when not in scope.
                    // Otherwise implied end tags are generated, a parse error is raised if the
                    // current node has another name, and OpenStackContainsAny is called with this
                    // name.
                    if (!builder.HasElementInScope(endTagName))
                    {
                        builder.RaiseParseError(this);
                        return false;
                    }
                    builder.GenerateImpliedEndTags();
                    if (!builder.CurrentNode().IsLocalName(endTagName))
                    {
                        builder.RaiseParseError(this);
                    }
                    builder.OpenStackContainsAny(new NullableText[] { endTagName });
                    return true;
                }
            case DomTokenKind.EOF:
                {
                    // A null template-mode stack counts as empty. With pending template modes the
                    // EOF goes to RuleInstance18; otherwise builder.Reset() runs. Both paths
                    // return false.
                    if (builder.TemplateInsertionModes() != null && builder.TemplateInsertionModes().Count != 0)
                    {
                        RuleBase.RuleInstance18.Matches(token, builder);
                    }
                    else
                    {
                        builder.Reset();
                    }
                    return false;
                }
            case DomTokenKind.Character:
                {
                    // A character token for which bdse('\0') is true is rejected with a parse
                    // error and not inserted.
                    HtmlToken.CharacterToken characterToken = (HtmlToken.CharacterToken)token;
                    if (characterToken.bdse('\0'))
                    {
                        builder.RaiseParseError(this);
                        return false;
                    }
                    // Both paths reconstruct and pass the token to InsertComment; frameset-ok is
                    // also cleared only when bdsf() is false.
                    if (characterToken.bdsf())
                    {
                        builder.ReconstructActiveFormattingElements();
                        builder.InsertComment(characterToken);
                        return true;
                    }
                    builder.ReconstructActiveFormattingElements();
                    builder.InsertComment(characterToken);
                    builder.SetFramesetOk(false);
                    return true;
                }
        }
    }

    /// <summary>
    /// Generic end-tag close: walks OpenElements() in its enumeration order. The first node with
    /// the tag's name gets implied end tags that spare that name, a parse error unless it is the
    /// current node, then StackContainsElement with it, and true is returned. A special element met
    /// first stops the walk with a parse error and false. If neither is found, the tag is accepted
    /// with no change.
    /// </summary>
    public override bool __n89aeeed1e5f6f185fdfc50ac(HtmlToken token, HtmlTreeBuilder builder)
    {
        NullableText endTagName = ((HtmlToken.EndTagToken2)token).bdrm(builder.nameTable);
        foreach (Element6 node in builder.OpenElements())
        {
            if (node.IsLocalName(endTagName))
            {
                builder.GenerateImpliedEndTags(endTagName);
                if (!node.Equals(builder.CurrentNode()))
                {
                    builder.RaiseParseError(this);
                }
                builder.StackContainsElement(node);
                return true;
            }
            if (builder.IsSpecialElement(node))
            {
                builder.RaiseParseError(this);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Handles ordinary start tags by reconstructing active formatting elements, then inserting,
    /// and always returns true. The cast needs a StartTagToken; any other token type throws
    /// InvalidCastException.
    /// </summary>
    public override bool IsPreferred(HtmlToken token, HtmlTreeBuilder builder)
    {
        HtmlTreeBuilder treeBuilder = builder;
        treeBuilder.ReconstructActiveFormattingElements();
        builder.InsertElement((HtmlToken.StartTagToken)token);
        return true;
    }
}
