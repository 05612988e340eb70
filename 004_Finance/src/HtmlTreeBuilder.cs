/*
 * Builds the DOM of an InlineXbrlDocument from the tokens of a TextFormat tokenizer, using the
 * insertion-mode state machine of HTML tree construction. Parse pulls one token at a time, and
 * DispatchToken hands it to the Process method for the current insertionMode. Each handler may
 * change the mode, send the same token to another mode, or feed synthesized tokens back through
 * the modes. All handlers share the stack of open elements, the active formatting list (where null
 * entries act as boundaries that searches stop at), the template mode stack, the form pointer and
 * the framesetOk and fosterParenting switches. A prefixed tag whose prefix is found in the
 * document's namespace declarations becomes an XBRL element from the document's factories instead
 * of an HTML element.
 */
using System.Collections.Generic;
using Aspose.Finance.Xbrl.Dom;
using Aspose.Finance.Xbrl.Dom.Html;
using Aspose.Finance.Xbrl.Inline;

/// <summary>
/// Walks the tokenizer output and builds the document DOM tree.
/// Inline XBRL, XBRL instance and linkbase elements are recognized by the namespace declared for their prefix.
/// </summary>
internal sealed class HtmlTreeBuilder
{
    #region Fields
    /// <summary>
    /// Single-bit masks tested against Element.GetFlags(). Each test ANDs the flags with one mask
    /// and compares the result to that mask, so one element can carry several of these bits.
    /// SpecialFlag stops the list-item, definition-item and generic end-tag walks and picks the
    /// furthest block. ScopeBoundaryFlag, ListItemScopeFlag and TableScopeFlag end the scope walks,
    /// while a missing SelectScopeFlag ends the select walk. ImpliedEndTagFlag drives
    /// GenerateImpliedEndTags, MayStayOpenFlag is checked at body end, and RawContentFlag decides
    /// the bool given to tokenizer.abs on each push and pop.
    /// </summary>
    private const int SpecialFlag = 2;
    private const int MayStayOpenFlag = 16;
    private const int ImpliedEndTagFlag = 32;
    private const int ScopeBoundaryFlag = 64;
    private const int RawContentFlag = 256;
    private const int ListItemScopeFlag = 4096;
    private const int SelectScopeFlag = 8192;
    private const int TableScopeFlag = 32768;

    /// <summary>
    /// Created and owned by this builder. Tokens are read from it through mng, and it receives
    /// FillMode values, bool settings and reported errors through its abs overloads.
    /// </summary>
    private readonly TextFormat tokenizer;
    /// <summary>
    /// The target tree. The doctype node, the root and top-level comments are appended straight to
    /// it, and its namespace declarations decide which prefixed tags become XBRL elements.
    /// </summary>
    private readonly InlineXbrlDocument document;

    /// <summary>
    /// List of opened Elements in tree.
    /// </summary>
    private readonly List<Element> openElements;

    /// <summary>
    /// List of Active Formatting Elements.
    /// </summary>
    private readonly List<Element> activeFormattingElements;
    /// <summary>
    /// Follows template nesting. A mode is pushed when a cbn start tag opens an
    /// HTMLTemplateElement, the top is replaced by SwitchTemplateMode, and it is popped by
    /// CloseTemplate. While the stack is non-empty, EndOfFile in body goes to template handling,
    /// and the caj and cak start tags in body leave the root and body attributes alone.
    /// </summary>
    private readonly Stack<ModeKind> templateModes;
    /// <summary>
    /// Set when a ccj start tag creates a form in body or in table, and cleared by the ccj end tag.
    /// While it is non-null, another ccj start tag in body is ignored with NestedForm, and the cck
    /// expansion is skipped.
    /// </summary>
    private HTMLFormElement formElement;
    /// <summary>
    /// Chooses the handler in DispatchToken. It starts at Initial and is changed by the Process
    /// methods, the Close helpers and ResetInsertionMode.
    /// </summary>
    private ModeKind insertionMode;
    /// <summary>
    /// The mode that Text mode returns to on an end tag or end of file. It is saved right before
    /// each switch to Text.
    /// </summary>
    private ModeKind originalInsertionMode;
    /// <summary>
    /// The options passed to Parse. Option1 silences MissingDoctype. Option2 changes how cat in
    /// head and cdl in frameset are inserted. Option3 makes cas a raw-text element.
    /// </summary>
    private FlagSet options;
    /// <summary>
    /// True only while ProcessWithFosterParenting replays one token through ProcessInBody. During
    /// that pass, PushElement and InsertText send content whose current node is in XbrlNames.chw to
    /// FosterParent or FosterParentText.
    /// </summary>
    private bool fosterParenting;
    /// <summary>
    /// Starts true. Content such as non-whitespace text, tables, buttons and void elements clears
    /// it. A cdk start tag in body only replaces the body while it is still true.
    /// </summary>
    private bool framesetOk;
    /// <summary>
    /// The namespace URI and prefix of a root attribute declaration whose value passes
    /// XbrlNames2.IsLabelRole. They are set in RegisterNamespaces, and when several declarations
    /// match, the last one wins.
    /// </summary>
    private string inlineNamespaceUri;
    private string inlinePrefix;
    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="HtmlTreeBuilder"/> class.
    /// </summary>
    /// <param name="document">Document being filled with construction results.</param>
    /// <param name="trace">An optional object which accumulates the trace information.</param>
    public HtmlTreeBuilder(InlineXbrlDocument document, ContextInfo trace)
    {
        // Every stack starts empty and the mode starts at Initial. Parse resets none of this
        // state, so each builder starts from this clean state only once.
        tokenizer = new TextFormat(trace);
        this.document = document;
        openElements = new List<Element>();
        templateModes = new Stack<ModeKind>();
        activeFormattingElements = new List<Element>();
        framesetOk = true;
        insertionMode = ModeKind.Initial;
    }

    #endregion

    /// <summary>
    /// Gets current (top of stack) open element.
    /// </summary>
    public Element CurrentNode()
    {
        return CurrentElement();
    }

    #region Methods

    /// <summary>
    /// Returns the top of openElements, or null when the stack is empty. Callers that read
    /// LocalName on the result straight away assume that at least the root is still open.
    /// </summary>
    public Element CurrentElement()
    {
        if (openElements.Count <= 0)
            return null;
        return openElements[openElements.Count - 1];
    }

    /// <summary>
    /// Builds document DOM tree from tokenizer token stream.
    /// </summary>
    public InlineXbrlDocument Parse(FlagSet tokenizerOptions)
    {
        // Tokenizer options are applied before the first read. Every token this loop reads,
        // including the final EndOfFile, is dispatched exactly once, and the loop ends right after
        // EndOfFile, so the filled document is returned. Tokens that ProcessNextSkippingNewline
        // reads for itself never pass through this loop.
        Token token = null;
        ConfigureTokenizer(tokenizerOptions);
        do
        {
            token = tokenizer.mng();
            ProcessToken(token);
        } while (token.GetKind() != EntryKind2.EndOfFile);
        return document;
    }

    /// <summary>
    /// Walks the open elements from top to bottom and asks DomHelper.ClassifyElement for a mode for
    /// each one, passing the template mode stack. The first non-null answer wins. Only the bottom
    /// entry is flagged as the last iteration, which lets the helper fall back on it. If no entry
    /// yields a mode, insertionMode is left as it was.
    /// </summary>
    private void ResetInsertionMode()
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            bool isLastIteration = i == 0;
            ModeKind? newMode = DomHelper.ClassifyElement(node, isLastIteration, templateModes);
            if (newMode.HasValue)
            {
                insertionMode = newMode.Value;
                return;
            }
        }
    }

    /// <summary>
    /// The entry point used by Parse and by the EndOfFile replay in ProcessText. It adds nothing to
    /// DispatchToken.
    /// </summary>
    private void ProcessToken(Token token)
    {
        DispatchToken(token);
    }

    /// <summary>
    /// Options 4, 5 and 7 go to the tokenizer through abu, abv and abt before any token is read.
    /// The whole FlagSet is kept for the tree-building checks in the handlers.
    /// </summary>
    private void ConfigureTokenizer(FlagSet tokenizerOptions)
    {
        tokenizer.abu(tokenizerOptions.Option4());
        tokenizer.abv(tokenizerOptions.Option5());
        tokenizer.abt(tokenizerOptions.Option7());
        options = tokenizerOptions;
    }

    #region Processing tokens depending on current insertion mode.

    /// <summary>
    /// The mode is read at the moment of the call. So a handler that changes insertionMode and then
    /// calls DispatchToken again processes the same token under the new mode. An unknown mode value
    /// drops the token silently.
    /// </summary>
    private void DispatchToken(Token token)
    {
        switch (insertionMode)
        {
            case ModeKind.Initial:
                ProcessInitial(token);
                return;
            case ModeKind.BeforeHtml:
                ProcessBeforeHtml(token);
                return;
            case ModeKind.BeforeHead:
                ProcessBeforeHead(token);
                return;
            case ModeKind.InHead:
                ProcessInHead(token);
                return;
            case ModeKind.InHeadNoscript:
                ProcessInHeadNoscript(token);
                return;
            case ModeKind.AfterHead:
                ProcessAfterHead(token);
                return;
            case ModeKind.InBody:
                ProcessInBody(token);
                return;
            case ModeKind.Text:
                ProcessText(token);
                return;
            case ModeKind.InTable:
                ProcessInTable(token);
                return;
            case ModeKind.InCaption:
                ProcessInCaption(token);
                return;
            case ModeKind.InColumnGroup:
                ProcessInColumnGroup(token);
                return;
            case ModeKind.InTableBody:
                ProcessInTableBody(token);
                return;
            case ModeKind.InRow:
                ProcessInRow(token);
                return;
            case ModeKind.InCell:
                ProcessInCell(token);
                return;
            case ModeKind.InSelect:
                ProcessInSelect(token);
                return;
            case ModeKind.InSelectInTable:
                ProcessInSelectInTable(token);
                return;
            case ModeKind.InTemplate:
                ProcessInTemplate(token);
                return;
            case ModeKind.AfterBody:
                ProcessAfterBody(token);
                return;
            case ModeKind.InFrameset:
                ProcessInFrameset(token);
                return;
            case ModeKind.AfterFrameset:
                ProcessAfterFrameset(token);
                return;
            case ModeKind.AfterAfterBody:
                ProcessAfterAfterBody(token);
                return;
            case ModeKind.AfterAfterFrameset:
                ProcessAfterAfterFrameset(token);
                return;
            default:
                return;
        }
    }

    private void ProcessInitial(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Doctype:
                // A doctype becomes an XbrlElementNode on the document, using the doctype's text
                // (empty when null), namespace and prefix, and the mode moves to BeforeHtml. When
                // edq() is false, WrongDoctype is reported but the node is still added.
                DoctypeToken doctype = (DoctypeToken) token;
                if (!doctype.edq())
                    ReportError(ParseErrorCode.WrongDoctype, token);

                XbrlElementNode doctypeNode = new XbrlElementNode(document, doctype.GetText() ?? string.Empty);
                doctypeNode.SetNamespaceUri(doctype.nim());
                doctypeNode.SetPrefix(doctype.nil());
                document.AppendChildInternal(doctypeNode);
                insertionMode = ModeKind.BeforeHtml;
                return;

            // The leading part that ReadLeadingSpace takes off is discarded here. Only a non-empty
            // remainder falls through to the missing-doctype path.
            case EntryKind2.Character:
                token.ReadLeadingSpace();
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                DomHelper.AddCommentOrPi(document, token);
                return;
        }

        // Any other token means no doctype came first. The error is reported unless Option1 is
        // set, and the same token is then handled by BeforeHtml.
        if (!options.Option1())
            ReportError(ParseErrorCode.MissingDoctype, token);

        insertionMode = ModeKind.BeforeHtml;
        ProcessBeforeHtml(token);
    }

    private void ProcessBeforeHtml(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                token.ReadLeadingSpace();
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                DomHelper.AddCommentOrPi(document, token);
                return;

            case EntryKind2.StartTag:
                // Only a caj start tag creates the root from the token's own attributes. Any other
                // start tag falls through to an implied root.
                if (token.GetText().Equals(XbrlNames.caj))
                {
                    InsertRootElement(token.AsInterface());
                    insertionMode = ModeKind.BeforeHead;
                    return;
                }
                break;

            case EntryKind2.EndTag:
                // End tags outside XbrlNames.cgy are dropped with an error. Those in cgy fall
                // through and cause an implied root.
                if (!XbrlNames.cgy.Contains(token.GetText()))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    return;
                }
                break;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;
        }

        // Fallback: a synthesized caj start tag from CreateTypeOne is run through this same mode,
        // which takes the StartTag branch, inserts an attribute-less root and enters BeforeHead.
        // The original token then goes to BeforeHead. For example, a first text token that has
        // content after ReadLeadingSpace ends up under an implied root and head.
        ProcessBeforeHtml(ValueSpec.CreateTypeOne(XbrlNames.caj));
        ProcessBeforeHead(token);
    }

    private void ProcessBeforeHead(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                token.ReadLeadingSpace();
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    // A repeated caj start tag follows the in-body rules: it reports
                    // HtmlStartTagInBody and passes its attributes to
                    // DomHelper.RemoveAttributesNamed with the root.
                    ProcessInBody(token);
                    return;
                }

                if (tag.Equals(XbrlNames.cal))
                {
                    // A cal start tag creates an HTMLHeadElement under the root, pushes it, and
                    // enters InHead.
                    InsertElement(new HTMLHeadElement(document, null), token.AsInterface(), false);
                    insertionMode = ModeKind.InHead;
                    return;
                }
                break;

            case EntryKind2.EndTag:
                if (!XbrlNames.cgy.Contains(token.GetText()))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    return;
                }
                break;

            case EntryKind2.Comment:
                // In this mode only the root is open, so comments become its children.
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;
        }

        // Fallback, mirroring BeforeHtml: a synthesized cal start tag opens a head element, then
        // the original token is replayed in InHead. That mode usually pops the head again and
        // carries on in AfterHead.
        ProcessBeforeHead(ValueSpec.CreateTypeOne(XbrlNames.cal));
        ProcessInHead(token);
    }

    private void ProcessInHead(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                // The part ReadLeadingSpace returns is appended as text to the current node. A
                // remaining non-empty part falls through to the bottom, which ends the head
                // section.
                string text = token.ReadLeadingSpace();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                if (tag.Equals(XbrlNames.cam))
                {
                    // cam elements and the names in XbrlNames.chc are inserted as void elements
                    // and popped at once, so they never stay on the stack.
                    InsertElement(new HTMLMetaElement(document, null), token.AsInterface(), true);
                    PopElement();
                    return;
                }

                if (XbrlNames.chc.Contains(tag))
                {
                    InsertElementForToken(token.AsInterface(), true);
                    PopElement();
                    return;
                }

                if (tag.Equals(XbrlNames.can))
                {
                    // A can element carrying the self-closing flag is popped at once. Otherwise
                    // the mode switches to Text and InHead is saved for the return. Unlike the
                    // raw-text path, no FillMode is sent to the tokenizer here.
                    InsertElementForToken(token.AsInterface(), false);
                    if (token.AsInterface().IsFlagged2())
                    {
                        PopElement();
                        return;
                    }

                    originalInsertionMode = insertionMode;
                    insertionMode = ModeKind.Text;
                    return;
                }

                // caq always, and cas when Option3 is set, become raw-text elements.
                // InsertRawTextElement enters Text mode and gives the tokenizer FillMode.RawText.
                if (tag.Equals(XbrlNames.caq))
                {
                    InsertRawTextElement(token.AsInterface());
                    return;
                }

                if (options.Option3() && tag.Equals(XbrlNames.cas))
                {
                    InsertRawTextElement(token.AsInterface());
                    return;
                }

                // With Option2, cat is inserted as an ordinary element and the mode jumps directly
                // to InBody. Otherwise cat is read as raw text.
                if (tag.Equals(XbrlNames.cat))
                {
                    if (options.Option2())
                    {
                        InsertElementForToken(token.AsInterface(), false);
                        insertionMode = ModeKind.InBody;
                        return;
                    }

                    InsertRawTextElement(token.AsInterface());
                    return;
                }

                // A cas that reaches this point arrived without Option3, because the earlier check
                // took the Option3 case. It opens a normal element and enters InHeadNoscript.
                if (tag.Equals(XbrlNames.cas))
                {
                    InsertElementForToken(token.AsInterface(), false);
                    insertionMode = ModeKind.InHeadNoscript;
                    return;
                }

                if (tag.Equals(XbrlNames.cap))
                {
                    // The tokenizer gets FillMode.Script. Text mode returns to InHead when the
                    // matching end tag arrives.
                    InsertElement(new HTMLScriptElement(document, null), token.AsInterface(), false);
                    tokenizer.abs(FillMode.Script);
                    originalInsertionMode = insertionMode;
                    insertionMode = ModeKind.Text;
                    return;
                }

                if (tag.Equals(XbrlNames.cal))
                {
                    ReportError(ParseErrorCode.HeadStartTag, token);
                    return;
                }

                // Opening a template pushes a formatting boundary, so reconstruction inside it
                // ignores earlier formatting entries. It also clears framesetOk, and InTemplate
                // becomes both the current mode and the new top of templateModes.
                if (tag.Equals(XbrlNames.cbn))
                {
                    InsertElement(new HTMLTemplateElement(document, null), token.AsInterface(), false);
                    DomHelper.PushBoundary(activeFormattingElements);
                    framesetOk = false;
                    insertionMode = ModeKind.InTemplate;
                    templateModes.Push(ModeKind.InTemplate);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                // A cal end tag pops the top element without comparing names and moves to
                // AfterHead.
                if (closingTag.Equals(XbrlNames.cal))
                {
                    PopElement();
                    insertionMode = ModeKind.AfterHead;
                    return;
                }

                if (closingTag.Equals(XbrlNames.can))
                {
                    // When can is in scope, implied end tags are closed, a wrong current node is
                    // reported, and the stack is popped down to and including can. Without can in
                    // scope the end tag is ignored with an error.
                    if (IsInScope(XbrlNames.can))
                    {
                        GenerateImpliedEndTags();
                        if (!CurrentElement().LocalName.Equals(closingTag))
                            ReportError(ParseErrorCode.CurrentNodeMismatch, token.AsInterface());
                        ClearStackBackTo(XbrlNames.can);
                        PopElement();
                    }
                    else
                        ReportError(ParseErrorCode.EndTagWithoutOpenElement, token.AsInterface());
                    return;
                }
                else
                {
                    if (closingTag.Equals(XbrlNames.cbn))
                    {
                        // IsOnStack ignores scope boundaries, so any open cbn qualifies.
                        // CloseTemplate pops through it and recomputes the mode.
                        if (IsOnStack(XbrlNames.cbn))
                        {
                            GenerateImpliedEndTags();
                            if (!CurrentElement().LocalName.Equals(XbrlNames.cbn))
                                ReportError(ParseErrorCode.TemplateNotCurrentNode, token);
                            CloseTemplate();
                            return;
                        }

                        ReportError(ParseErrorCode.IgnoredTag, token);
                        return;
                    }

                    // Only caj, cak and cek end tags fall through to end the head. Every other end
                    // tag is dropped with UnexpectedEndTag.
                    if (!StringUtil.EqualsAny(closingTag, XbrlNames.caj, XbrlNames.cak, XbrlNames.cek))
                    {
                        ReportError(ParseErrorCode.UnexpectedEndTag, token);
                        return;
                    }
                }
                break;
        }

        // Leaving the head: the current node is popped, and the token is replayed in AfterHead.
        PopElement();
        insertionMode = ModeKind.AfterHead;
        ProcessAfterHead(token);
    }

    private void ProcessInHeadNoscript(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                string text = token.ReadLeadingSpace();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                // Comments use the InHead rules, which attach them to the current node.
                ProcessInHead(token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                // Tags in XbrlNames.chf are handled by the InHead rules while the element opened
                // for this mode stays on the stack.
                if (XbrlNames.chf.Contains(tag))
                {
                    ProcessInHead(token);
                    return;
                }

                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                // A nested cal or cas start tag is ignored.
                if (StringUtil.EqualsEither(tag, XbrlNames.cal, XbrlNames.cas))
                {
                    ReportError(ParseErrorCode.IgnoredTag, token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                // A cas end tag pops the current element and returns to InHead.
                if (closingTag.Equals(XbrlNames.cas))
                {
                    PopElement();
                    insertionMode = ModeKind.InHead;
                    return;
                }

                // Every end tag other than cek is dropped. cek falls through to the fallback.
                if (!closingTag.Equals(XbrlNames.cek))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    return;
                }
                break;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;
        }

        // Fallback: UnexpectedToken is reported, the current element (the one opened when this
        // mode began) is popped, and the token is replayed in InHead.
        ReportError(ParseErrorCode.UnexpectedToken, token);
        PopElement();
        insertionMode = ModeKind.InHead;
        ProcessInHead(token);
    }

    private void ProcessAfterHead(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                string text = token.ReadLeadingSpace();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                if (tag.Equals(XbrlNames.cak))
                {
                    // The body takes the token's attributes. InsertBody clears framesetOk and
                    // enters InBody.
                    InsertBody(token.AsInterface());
                    return;
                }

                if (tag.Equals(XbrlNames.cdk))
                {
                    // A cdk start tag opens an HTMLFrameSetElement where a body would otherwise
                    // go.
                    InsertElement(new HTMLFrameSetElement(document, null), token.AsInterface(), false);
                    insertionMode = ModeKind.InFrameset;
                    return;
                }

                // Tags in XbrlNames.chb arriving after the head closed: the element from
                // document.obv() is pushed back onto the stack so that InHead inserts into it. It
                // is then removed from the stack wherever it sits, leaving the elements InHead
                // created in place.
                if (XbrlNames.chb.Contains(tag))
                {
                    ReportError(ParseErrorCode.HeadContentAfterHead, token);
                    Element head = document.obv();
                    openElements.Add(head);
                    ProcessInHead(token);
                    RemoveFromStack(head);
                    return;
                }

                if (tag.Equals(XbrlNames.cal))
                {
                    ReportError(ParseErrorCode.HeadStartTag, token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                if (!StringUtil.EqualsAny(token.GetText(), XbrlNames.caj, XbrlNames.cak, XbrlNames.cek))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    return;
                }
                break;
        }

        // Fallback: an implied body is created from a synthesized cak start tag. framesetOk is
        // turned back on after InsertBody cleared it, so a later cdk start tag can still replace
        // an implied body. The token is then redispatched in InBody.
        InsertBody(ValueSpec.CreateTypeOne(XbrlNames.cak));
        framesetOk = true;
        DispatchToken(token);
    }

    private void ProcessStartTagInBody(ValueSpec token)
    {
        // Branches are tested in a fixed order and the first match wins. A name that appears in
        // several of the XbrlNames sets is handled by the earliest branch.
        string tag = token.GetText();
        // Before a cdx element is inserted, an open ccc in button scope is closed, so the new
        // element is its sibling rather than its child.
        if (tag.Equals(XbrlNames.cdx))
        {
            if (IsParagraphInButtonScope())
                CloseParagraph(token);
            InsertElementForToken(token, false);
            return;
        }

        if (tag.Equals(XbrlNames.ced))
        {
            // The search only looks at formatting entries after the last boundary. An older ced
            // found there is closed through the adoption agency with a synthesized end tag, and
            // then removed from both lists in case that run left it behind.
            for (int i = activeFormattingElements.Count - 1; i >= 0 && activeFormattingElements[i] != null; i--)
            {
                if (activeFormattingElements[i].LocalName.Equals(XbrlNames.ced))
                {
                    Element anchor = activeFormattingElements[i];
                    ReportError(ParseErrorCode.NestedAnchor, token);
                    RunAdoptionAgency(ValueSpec.CreateTypeTwo(XbrlNames.ced));
                    RemoveFromStack(anchor);
                    activeFormattingElements.Remove(anchor);
                    break;
                }
            }

            // The new HTMLAnchorElement is inserted after reconstruction and recorded in the
            // formatting list, so later misnested end tags can find it.
            ReconstructActiveFormattingElements();
            HTMLAnchorElement anchorElement = new HTMLAnchorElement(document, null);
            InsertElement(anchorElement, token, false);
            DomHelper.PushElement(activeFormattingElements, anchorElement);
            return;
        }

        // ccd is inserted after reconstruction but is not recorded as a formatting element.
        if (tag.Equals(XbrlNames.ccd))
        {
            ReconstructActiveFormattingElements();
            InsertElementForToken(token, false);
            return;
        }

        if (tag.Equals(XbrlNames.ccr))
        {
            ProcessListItemStart(token);
            return;
        }

        // ceq is a void element: it is reconstructed, inserted, popped, and clears framesetOk.
        if (tag.Equals(XbrlNames.ceq))
        {
            InsertVoidElement(token);
            return;
        }

        if (StringUtil.EqualsEither(tag, XbrlNames.ccp, XbrlNames.ccc))
        {
            if (IsParagraphInButtonScope())
                CloseParagraph(token);
            InsertElementForToken(token, false);
            return;
        }

        // Names in XbrlNames.chm are recorded in the formatting list right after insertion, so
        // they are cloned again when reconstruction runs.
        if (XbrlNames.chm.Contains(tag))
        {
            ReconstructActiveFormattingElements();
            DomHelper.PushElement(activeFormattingElements, InsertElementForToken(token, false));
            return;
        }

        if (tag.Equals(XbrlNames.cap))
        {
            ProcessInHead(token);
            return;
        }

        // A heading start closes an open ccc in button scope first.
        if (XbrlNames.chg.Contains(tag))
        {
            if (IsParagraphInButtonScope())
                CloseParagraph(token);
            // When the current node is itself a heading from chg, it is popped with NestedHeading,
            // so headings do not nest directly. HTMLHeadingElement receives the tag as its name.
            if (XbrlNames.chg.Contains(CurrentElement().LocalName))
            {
                ReportError(ParseErrorCode.NestedHeading, token);
                PopElement();
            }

            InsertElement(new HTMLHeadingElement(document, tag, null), token, false);
            return;
        }

        // The input is inserted as void and popped at once.
        if (tag.Equals(XbrlNames.cbz))
        {
            ReconstructActiveFormattingElements();
            InsertElement(new HTMLInputElement(document, null), token, true);
            PopElement();
            // framesetOk survives only when the Literal017 attribute equals Literal061, ignoring
            // case. Every other value, including a missing one, clears it.
            if (!StringUtil.EqualsIgnoreCaseText(token.FindValue(StringTable.Literal017), StringTable.Literal061))
                framesetOk = false;
            return;
        }

        // Only one form can be tracked through formElement. While one is set, another ccj start
        // tag is ignored with NestedForm and creates nothing.
        if (tag.Equals(XbrlNames.ccj))
        {
            if (formElement == null)
            {
                if (IsParagraphInButtonScope())
                    CloseParagraph(token);
                formElement = new HTMLFormElement(document, null);
                InsertElement(formElement, token, false);
                return;
            }

            ReportError(ParseErrorCode.NestedForm, token);
            return;
        }

        // Names in XbrlNames.chi close an open ccc in button scope and are then inserted as
        // ordinary elements.
        if (XbrlNames.chi.Contains(tag))
        {
            if (IsParagraphInButtonScope())
                CloseParagraph(token);
            InsertElementForToken(token, false);
            return;
        }

        // Names in XbrlNames.chn follow the same path as chm: reconstruct, insert, then record in
        // the formatting list.
        if (XbrlNames.chn.Contains(tag))
        {
            ReconstructActiveFormattingElements();
            DomHelper.PushElement(activeFormattingElements, InsertElementForToken(token, false));
            return;
        }

        // Names in XbrlNames.cha are handed to the InHead rules even inside the body.
        if (XbrlNames.cha.Contains(tag))
        {
            ProcessInHead(token);
            return;
        }

        // After ccl or cep is inserted, the next token is read here, and a newline at its start is
        // dropped before dispatch.
        if (StringUtil.EqualsEither(tag, XbrlNames.ccl, XbrlNames.cep))
        {
            if (IsParagraphInButtonScope())
                CloseParagraph(token);
            InsertElementForToken(token, false);
            framesetOk = false;
            ProcessNextSkippingNewline();
            return;
        }

        // A cef already in scope is closed first, and the same start tag is reprocessed, so the
        // new element becomes a sibling of the old one rather than its child.
        if (tag.Equals(XbrlNames.cef))
        {
            if (IsInScope(XbrlNames.cef))
            {
                ReportError(ParseErrorCode.NestedButton, token);
                CloseBlockElement(token);
                ProcessInBody(token);
                return;
            }

            ReconstructActiveFormattingElements();
            InsertElement(new HTMLButtonElement(document, null), token, false);
            framesetOk = false;
            return;
        }

        // A cbs start tag opens an HTMLTableElement, clears framesetOk and enters InTable.
        if (tag.Equals(XbrlNames.cbs))
        {
            InsertElement(new HTMLTableElement(document, null), token, false);
            framesetOk = false;
            insertionMode = ModeKind.InTable;
            return;
        }

        // Names in XbrlNames.chd use the void path, which reconstructs formatting and clears
        // framesetOk.
        if (XbrlNames.chd.Contains(tag))
        {
            InsertVoidElement(token);
            return;
        }

        // Names in XbrlNames.che are inserted as void and popped, without reconstruction and
        // without touching framesetOk.
        if (XbrlNames.che.Contains(tag))
        {
            InsertElementForToken(token, true);
            PopElement();
            return;
        }

        // cem closes an open ccc in button scope, is inserted as a void HTMLHRElement and popped,
        // and clears framesetOk.
        if (tag.Equals(XbrlNames.cem))
        {
            if (IsParagraphInButtonScope())
                CloseParagraph(token);
            InsertElement(new HTMLHRElement(document, null), token, true);
            PopElement();
            framesetOk = false;
            return;
        }

        // The textarea gets FillMode.Normal and Text mode. The token right after it has a leading
        // newline removed.
        if (tag.Equals(XbrlNames.ccb))
        {
            InsertElement(new HTMLTextAreaElement(document, null), token, false);
            tokenizer.abs(FillMode.Normal);
            originalInsertionMode = insertionMode;
            framesetOk = false;
            insertionMode = ModeKind.Text;
            ProcessNextSkippingNewline();
            return;
        }

        // The mode after a select depends on where it was opened. Inside any of the five
        // table-related modes it becomes InSelectInTable, so table tags can end the select. In
        // every other mode it becomes InSelect.
        if (tag.Equals(XbrlNames.cdg))
        {
            ReconstructActiveFormattingElements();
            InsertElement(new HTMLSelectElement(document, null), token, false);
            framesetOk = false;
            switch (insertionMode)
            {
                case ModeKind.InTable:
                case ModeKind.InCaption:
                case ModeKind.InTableBody:
                case ModeKind.InRow:
                case ModeKind.InCell:
                    insertionMode = ModeKind.InSelectInTable;
                    return;
                default:
                    insertionMode = ModeKind.InSelect;
                    return;
            }
        }

        // A current cdh element is closed through the generic end-tag path before a new cdi or cdh
        // is inserted, so these elements do not nest directly.
        if (StringUtil.EqualsEither(tag, XbrlNames.cdi, XbrlNames.cdh))
        {
            if (CurrentElement().LocalName.Equals(XbrlNames.cdh))
                ProcessAnyOtherEndTag(ValueSpec.CreateTypeTwo(XbrlNames.cdh));
            ReconstructActiveFormattingElements();
            InsertElementForToken(token, false);
            return;
        }

        // ccs and cct share one start routine that closes an open ccs or cct first.
        if (StringUtil.EqualsEither(tag, XbrlNames.ccs, XbrlNames.cct))
        {
            ProcessDefinitionItemStart(token);
            return;
        }

        // cdm clears framesetOk and is read as raw text.
        if (tag.Equals(XbrlNames.cdm))
        {
            framesetOk = false;
            InsertRawTextElement(token);
            return;
        }

        // The boundary is pushed after the element is inserted. Formatting entries from before it
        // are therefore not cloned inside it until PopToBoundary runs on the matching cbe, cbg or
        // cbi end tag.
        if (XbrlNames.chj.Contains(tag))
        {
            ReconstructActiveFormattingElements();
            InsertElementForToken(token, false);
            DomHelper.PushBoundary(activeFormattingElements);
            framesetOk = false;
            return;
        }

        // cer is reported, renamed to ceq on the token itself, and inserted as that void element.
        if (tag.Equals(XbrlNames.cer))
        {
            ReportError(ParseErrorCode.ImageTag, token);
            token.SetText(XbrlNames.ceq);
            InsertVoidElement(token);
            return;
        }

        // When a cdf is already in scope, the adoption agency runs with this start token (it only
        // compares names) to close the old one, and formatting is reconstructed again before the
        // new cdf is inserted and recorded.
        if (tag.Equals(XbrlNames.cdf))
        {
            ReconstructActiveFormattingElements();
            if (IsInScope(XbrlNames.cdf))
            {
                ReportError(ParseErrorCode.NestedNobr, token);
                RunAdoptionAgency(token);
                ReconstructActiveFormattingElements();
            }

            DomHelper.PushElement(activeFormattingElements, InsertElementForToken(token, false));
            return;
        }

        // cej closes an open ccc, reconstructs formatting, clears framesetOk, and is read as raw
        // text.
        if (tag.Equals(XbrlNames.cej))
        {
            if (IsParagraphInButtonScope())
                CloseParagraph(token);
            ReconstructActiveFormattingElements();
            framesetOk = false;
            InsertRawTextElement(token);
            return;
        }

        // When cax is in scope, all implied end tags are closed first. A current node other than
        // cax is only reported, and the element is inserted in any case.
        if (StringUtil.EqualsEither(tag, XbrlNames.cbc, XbrlNames.cbd))
        {
            if (IsInScope(XbrlNames.cax))
            {
                GenerateImpliedEndTags();
                if (!CurrentElement().LocalName.Equals(XbrlNames.cax))
                    ReportError(ParseErrorCode.CurrentNodeMismatch, token);
            }

            InsertElementForToken(token, false);
            return;
        }

        // Same as the previous branch, except that GenerateImpliedEndTags stops at a cbd, and
        // either cax or cbd as the current node counts as a match.
        if (StringUtil.EqualsEither(tag, XbrlNames.cba, XbrlNames.cbb))
        {
            if (IsInScope(XbrlNames.cax))
            {
                GenerateImpliedEndTags(XbrlNames.cbd);
                if (!StringUtil.EqualsEither(CurrentElement().LocalName, XbrlNames.cax, XbrlNames.cbd))
                    ReportError(ParseErrorCode.CurrentNodeMismatch, token);
            }

            InsertElementForToken(token, false);
            return;
        }

        // car is always read as raw text.
        if (tag.Equals(XbrlNames.car))
        {
            InsertRawTextElement(token);
            return;
        }

        // With Option3, cas is raw text. Without it, cas is an ordinary element inserted after
        // reconstruction.
        if (tag.Equals(XbrlNames.cas))
        {
            if (options.Option3())
            {
                InsertRawTextElement(token);
                return;
            }

            ReconstructActiveFormattingElements();
            InsertElementForToken(token, false);
            return;
        }

        // Prefixed tags are split at the first occurrence of the separator from StringTable2.fmp.
        // The part before is the prefix, and the part after is the local name given to the
        // factory. For example, a seven-character tag with the separator at index 2 gives a
        // two-character prefix and a four-character local name. Only the IsFactTag kind also gets
        // the prefix's namespace URI as its base URI.
        if (IsFactTag(tag))
        {
            int separator = tag.IndexOf(StringTable2.fmp(1901543926));
            string prefix = tag.Substring(0, separator);
            Element element = document.CreateInlineXbrlElement(tag.Substring(separator + 1), prefix);
            element.SetBaseUri(document.GetNamespaceDeclarations()[prefix]);
            InsertXbrlElement(element, token);
        }
        else if (IsContextTag(tag))
        {
            int separator = tag.IndexOf(StringTable2.fmp(1901543926));
            string prefix = tag.Substring(0, separator);
            Element element = document.CreateXbrlInstanceElement(tag.Substring(separator + 1), prefix);
            InsertXbrlElement(element, token);
        }
        else if (IsUnitTag(tag))
        {
            int separator = tag.IndexOf(StringTable2.fmp(1901543926));
            string prefix = tag.Substring(0, separator);
            Element element = document.CreateXbrlLinkbaseElement(tag.Substring(separator + 1), prefix);
            InsertXbrlElement(element, token);
        }
        else if (tag.Equals(XbrlNames.cdk))
        {
            ReportError(ParseErrorCode.FramesetInBody, token);
            if (openElements.Count != 1 && openElements[1].LocalName.Equals(XbrlNames.cak) && framesetOk)
            {
                DomHelper.RemoveFromParent(openElements[1]);
                while (openElements.Count > 1)
                    PopElement();
                InsertElement(new HTMLFrameSetElement(document, null), token, false);
                insertionMode = ModeKind.InFrameset;
            }
        }
        else if (tag.Equals(XbrlNames.caj))
        {
            ReportError(ParseErrorCode.HtmlStartTagInBody, token);
            if (templateModes.Count == 0)
                DomHelper.RemoveAttributesNamed(openElements[0], token.GetEntries());
        }
        else if (tag.Equals(XbrlNames.cak))
        {
            ReportError(ParseErrorCode.BodyStartTagInBody, token);
            if (templateModes.Count == 0 && openElements.Count > 1 && openElements[1].LocalName.Equals(XbrlNames.cak))
            {
                framesetOk = false;
                DomHelper.RemoveAttributesNamed(openElements[1], token.GetEntries());
            }
        }
        else if (tag.Equals(XbrlNames.cck))
        {
            ReportError(ParseErrorCode.IgnoredTag, token);
            if (formElement == null)
            {
                ProcessInBody(ValueSpec.CreateTypeOne(XbrlNames.ccj));
                if (token.FindValue(StringTable.Literal008).Length > 0)
                    formElement.SetAttribute(StringTable.Literal008, token.FindValue(StringTable.Literal008));
                ProcessInBody(ValueSpec.CreateTypeOne(XbrlNames.cem));
                ProcessInBody(ValueSpec.CreateTypeOne(XbrlNames.cch));
                if (token.FindValue(StringTable.Literal009).Length > 0)
                    InsertText(token.FindValue(StringTable.Literal009));
                else
                    InsertText(StringTable2.fmp(1901494661));

                ValueSpec input = ValueSpec.CreateTypeOne(XbrlNames.cbz);
                input.AddEntry(StringTable.Literal001, XbrlNames.cck);
                for (int i = 0; i < token.GetEntries().Count; i++)
                {
                    NamedBinding attribute = token.GetEntries()[i];
                    if (!StringUtil.EqualsAny(attribute.Label(), StringTable.Literal001, StringTable.Literal008, StringTable.Literal009))
                        input.AddEntry(attribute.Label(), attribute.Target());
                }

                ProcessInBody(input);
                ProcessInBody(ValueSpec.CreateTypeTwo(XbrlNames.cch));
                ProcessInBody(ValueSpec.CreateTypeOne(XbrlNames.cem));
                ProcessInBody(ValueSpec.CreateTypeTwo(XbrlNames.ccj));
            }
        }
        else
        {
            // Any other start tag: names in XbrlNames.chp are ignored with an error, and all the
            // rest become ordinary HTML elements after reconstruction.
            if (XbrlNames.chp.Contains(tag))
            {
                ReportError(ParseErrorCode.UnexpectedStartTag, token);
                return;
            }

            ReconstructActiveFormattingElements();
            InsertElementForToken(token, false);
        }
    }

    /// <summary>
    /// Mirrors an ordinary insertion, but with an element that already came from the document's
    /// XBRL factories. Formatting is reconstructed, the attributes are copied (a self-closing flag
    /// is reported, since isVoid is false), the element is pushed, and it is then taken off the
    /// stack at once when the token was self-closed, leaving it empty in the tree.
    /// </summary>
    private void InsertXbrlElement(Element element, ValueSpec token)
    {
        ReconstructActiveFormattingElements();
        ApplyAttributes(element, token, false);
        PushElement(element);
        if (token.IsFlagged2())
            RemoveFromStack(element);
    }

    /// <summary>
    /// True only when the tag contains the separator, the text before its first occurrence is a
    /// declared prefix, and that prefix's URI passes XbrlNames2.IsLabelRole. A tag without the
    /// separator gives false.
    /// </summary>
    internal bool IsFactTag(string localname)
    {
        bool result = false;
        int i = localname.IndexOf(StringTable2.fmp(1901543926));
        if (i != -1)
        {
            string prefix = localname.Substring(0, i);
            if (document.GetNamespaceDeclarations().ContainsKey(prefix) && XbrlNames2.IsLabelRole(document.GetNamespaceDeclarations()[prefix]))
                result = true;
        }
        return result;
    }

    /// <summary>
    /// Same split as IsFactTag, but the prefix's URI must equal XbrlNames2.XbrlToken01 exactly,
    /// using ordinal string comparison.
    /// </summary>
    internal bool IsContextTag(string localname)
    {
        bool result = false;
        int i = localname.IndexOf(StringTable2.fmp(1901543926));
        if (i != -1)
        {
            string prefix = localname.Substring(0, i);
            if (document.GetNamespaceDeclarations().ContainsKey(prefix) && document.GetNamespaceDeclarations()[prefix].Equals(XbrlNames2.XbrlToken01))
                result = true;
        }
        return result;
    }

    /// <summary>
    /// Same split again. Here the prefix's URI must equal XbrlNames2.LinkbaseNamespaceUri exactly.
    /// </summary>
    internal bool IsUnitTag(string localname)
    {
        bool result = false;
        int i = localname.IndexOf(StringTable2.fmp(1901543926));
        if (i != -1)
        {
            string prefix = localname.Substring(0, i);
            if (document.GetNamespaceDeclarations().ContainsKey(prefix) && document.GetNamespaceDeclarations()[prefix].Equals(XbrlNames2.LinkbaseNamespaceUri))
                result = true;
        }
        return result;
    }

    private void ProcessEndTagInBody(ValueSpec token)
    {
        string tag = token.GetText();
        // End tags are matched in a fixed order like start tags. cdx uses the generic scoped close
        // in CloseBlockElement.
        if (tag.Equals(XbrlNames.cdx))
        {
            CloseBlockElement(token);
            return;
        }

        // A ced end tag goes to the adoption agency, which falls back to the generic end-tag path
        // when no ced is in the formatting list.
        if (tag.Equals(XbrlNames.ced))
        {
            RunAdoptionAgency(token);
            return;
        }

        // List-item scope is used here, and a ccr is excepted from the implied end tags, so only
        // elements above it are closed first.
        if (tag.Equals(XbrlNames.ccr))
        {
            if (IsListItemInScope())
            {
                GenerateImpliedEndTags(tag);
                if (!CurrentElement().LocalName.Equals(XbrlNames.ccr))
                    ReportError(ParseErrorCode.CurrentNodeMismatch, token);
                ClearStackBackTo(XbrlNames.ccr);
                PopElement();
                return;
            }

            ReportError(ParseErrorCode.ListItemNotInScope, token);
            return;
        }

        // CloseParagraph closes an open ccc. When none is in button scope, it creates an empty ccc
        // and closes it.
        if (tag.Equals(XbrlNames.ccc))
        {
            CloseParagraph(token);
            return;
        }

        // Names in XbrlNames.chh close like block elements through CloseBlockElement.
        if (XbrlNames.chh.Contains(tag))
        {
            CloseBlockElement(token);
            return;
        }

        // Names in XbrlNames.cho are formatting end tags and go through the adoption agency.
        if (XbrlNames.cho.Contains(tag))
        {
            RunAdoptionAgency(token);
            return;
        }

        // formElement is cleared before the scope check, so even a failed ccj end tag forgets the
        // form. On success only the form itself is removed from the stack, wherever it is, and the
        // elements above it stay open.
        if (tag.Equals(XbrlNames.ccj))
        {
            HTMLFormElement form = formElement;
            formElement = null;
            if (form != null && IsInScope(form.LocalName))
            {
                GenerateImpliedEndTags();
                if (CurrentElement() != form)
                    ReportError(ParseErrorCode.FormNotCurrentNode, token);
                RemoveFromStack(form);
                return;
            }

            ReportError(ParseErrorCode.FormNotInScope, token);
            return;
        }

        // A cek end tag is reported and then treated as a cek start tag, inserting an empty void
        // element.
        if (tag.Equals(XbrlNames.cek))
        {
            ReportError(ParseErrorCode.UnexpectedEndTag, token);
            InsertVoidElement(ValueSpec.CreateTypeOne(XbrlNames.cek));
            return;
        }

        // Any heading from chg that is in scope satisfies a heading end tag. The stack is popped
        // to the nearest heading, which may carry a different name than the end tag; a mismatch is
        // only reported.
        if (XbrlNames.chg.Contains(tag))
        {
            if (IsAnyInScope(XbrlNames.chg))
            {
                GenerateImpliedEndTags();
                if (!CurrentElement().LocalName.Equals(tag))
                    ReportError(ParseErrorCode.CurrentNodeMismatch, token);
                ClearStackBackTo(XbrlNames.chg);
                PopElement();
                return;
            }

            ReportError(ParseErrorCode.HeadingNotInScope, token);
            return;
        }

        // ccs and cct are looked up in default scope by their own name, and the implied end tags
        // stop at that name.
        if (StringUtil.EqualsEither(tag, XbrlNames.ccs, XbrlNames.cct))
        {
            if (IsInScope(tag))
            {
                GenerateImpliedEndTags(tag);
                if (!CurrentElement().LocalName.Equals(tag))
                    ReportError(ParseErrorCode.CurrentNodeMismatch, token);
                ClearStackBackTo(tag);
                PopElement();
                return;
            }

            ReportError(ParseErrorCode.ListItemNotInScope, token);
            return;
        }

        // Prefixed end tags are matched on the part after the separator, because the elements were
        // created with that local name. A prefix-plus-name end tag therefore closes the nearest
        // in-scope element with the same local name, whatever its prefix.
        if (IsFactTag(tag) || IsContextTag(tag) || IsUnitTag(tag))
        {
            int separator = tag.IndexOf(StringTable2.fmp(1901543926));
            string localName = tag.Substring(separator + 1);
            if (IsInScope(localName))
            {
                GenerateImpliedEndTags(localName);
                if (!CurrentElement().LocalName.Equals(localName))
                    ReportError(ParseErrorCode.CurrentNodeMismatch, token);
                ClearStackBackTo(localName);
                PopElement();
                return;
            }

            ReportError(ParseErrorCode.ElementNotInScope, token);
            return;
        }

        // cbe, cbg and cbi pop both the stack and the formatting entries back to the boundary
        // pushed when the element opened.
        if (StringUtil.EqualsAny(tag, XbrlNames.cbe, XbrlNames.cbg, XbrlNames.cbi))
        {
            if (IsInScope(tag))
            {
                GenerateImpliedEndTags();
                if (!CurrentElement().LocalName.Equals(tag))
                    ReportError(ParseErrorCode.CurrentNodeMismatch, token);
                ClearStackBackTo(tag);
                PopElement();
                DomHelper.PopToBoundary(activeFormattingElements);
                return;
            }

            ReportError(ParseErrorCode.ContainerNotInScope, token);
            return;
        }

        // A cak end tag changes the mode without popping the body.
        if (tag.Equals(XbrlNames.cak))
        {
            CloseBody(token);
            return;
        }

        // After the body is closed, the same caj end tag is replayed in AfterBody, which moves on
        // to AfterAfterBody.
        if (tag.Equals(XbrlNames.caj))
        {
            if (CloseBody(token))
                ProcessAfterBody(token);
            return;
        }

        // A cbn end tag is handled by the InHead rules, which pop through the template.
        if (tag.Equals(XbrlNames.cbn))
        {
            ProcessInHead(token);
            return;
        }

        // Every remaining end tag uses the generic walk in ProcessAnyOtherEndTag.
        ProcessAnyOtherEndTag(token);
    }

    private void ProcessInBody(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                // Formatting is reconstructed before text is inserted, so the text lands inside
                // any reopened formatting elements.
                ReconstructActiveFormattingElements();
                InsertText(token.GetTextValue());
                // framesetOk stays true only while every character token seen in body has been
                // whitespace.
                framesetOk = !token.HasNonWhitespace() && framesetOk;
                return;

            case EntryKind2.StartTag:
                ProcessStartTagInBody(token.AsInterface());
                return;

            case EntryKind2.EndTag:
                ProcessEndTagInBody(token.AsInterface());
                return;

            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            // At most one UnclosedElements error is reported. An open template sends EndOfFile to
            // the template rules; otherwise the whole stack is emptied.
            case EntryKind2.EndOfFile:
                CheckUnclosedElements(token);
                if (templateModes.Count != 0)
                {
                    ProcessInTemplate(token);
                    return;
                }

                PopAll();
                return;

            default:
                return;
        }
    }

    /// <summary>
    /// Text mode holds one raw-text or RCDATA-like element. Text goes into it unchanged, and any
    /// end tag pops it without comparing names and restores the saved mode. On EndOfFile the
    /// element is popped and the token is replayed in the restored mode, so that mode finishes the
    /// document. Other token kinds are ignored.
    /// </summary>
    private void ProcessText(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                InsertText(token.GetTextValue());
                return;

            case EntryKind2.EndTag:
                PopElement();
                insertionMode = originalInsertionMode;
                return;

            case EntryKind2.EndOfFile:
                ReportError(ParseErrorCode.UnexpectedEndOfFile, token);
                PopElement();
                insertionMode = originalInsertionMode;
                ProcessToken(token);
                return;

            default:
                return;
        }
    }

    private void ProcessInTable(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                // The stack is cleared back to cbs (or caj or cbn). A boundary is pushed so that
                // formatting opened in the caption stays local to it, and the caption is inserted.
                if (tag.Equals(XbrlNames.cbp))
                {
                    ClearStackBackTo(XbrlNames.cbs);
                    DomHelper.PushBoundary(activeFormattingElements);
                    InsertElement(new HTMLTableCaptionElement(document, null), token.AsInterface(), false);
                    insertionMode = ModeKind.InCaption;
                    return;
                }

                // A cbr column group is opened directly under the table after clearing back to
                // cbs.
                if (tag.Equals(XbrlNames.cbr))
                {
                    ClearStackBackTo(XbrlNames.cbs);
                    InsertElement(new HTMLTableColGroupElement(document, null), token.AsInterface(), false);
                    insertionMode = ModeKind.InColumnGroup;
                    return;
                }

                // A bare cbq start tag first opens an implied cbr group, then is processed in
                // column-group mode.
                if (tag.Equals(XbrlNames.cbq))
                {
                    ProcessInTable(ValueSpec.CreateTypeOne(XbrlNames.cbr));
                    ProcessInColumnGroup(token);
                    return;
                }

                // Sections in XbrlNames.chv are inserted under the table as
                // HTMLTableSectionElement, using the tag as the name.
                if (XbrlNames.chv.Contains(tag))
                {
                    ClearStackBackTo(XbrlNames.cbs);
                    InsertElement(new HTMLTableSectionElement(document, tag, null), token.AsInterface(), false);
                    insertionMode = ModeKind.InTableBody;
                    return;
                }

                // Tags in XbrlNames.cic first open an implied cbu section and are then reprocessed
                // in InTableBody.
                if (XbrlNames.cic.Contains(tag))
                {
                    ProcessInTable(ValueSpec.CreateTypeOne(XbrlNames.cbu));
                    ProcessInTableBody(token);
                    return;
                }

                // A nested table start tag is reported. If the open table can be closed, the new
                // tag is redispatched under the mode that ResetInsertionMode chose.
                if (tag.Equals(XbrlNames.cbs))
                {
                    ReportError(ParseErrorCode.TableTagInTable, token);
                    if (CloseTable(token))
                        DispatchToken(token);
                    return;
                }

                // An input stays inside the table only when Literal017 equals Literal061, ignoring
                // case. Every other input is foster-parented like stray content.
                if (tag.Equals(XbrlNames.cbz))
                {
                    ValueSpec input = token.AsInterface();
                    if (StringUtil.EqualsIgnoreCaseText(input.FindValue(StringTable.Literal017), StringTable.Literal061))
                    {
                        ReportError(ParseErrorCode.HiddenInputInTable, token);
                        InsertElement(new HTMLInputElement(document, null), input, true);
                        PopElement();
                        return;
                    }

                    ReportError(ParseErrorCode.UnexpectedToken, token);
                    ProcessWithFosterParenting(token);
                    return;
                }

                // A form in a table is created only when none is tracked, and it is popped at
                // once, so it stays empty while formElement still points at it.
                if (tag.Equals(XbrlNames.ccj))
                {
                    ReportError(ParseErrorCode.FormInTable, token);
                    if (formElement == null)
                    {
                        formElement = new HTMLFormElement(document, null);
                        InsertElement(formElement, token.AsInterface(), false);
                        PopElement();
                    }
                    return;
                }

                // Names in XbrlNames.cid are handled by the InHead rules.
                if (XbrlNames.cid.Contains(tag))
                {
                    ProcessInHead(token);
                    return;
                }

                // Any other start tag is reported and run through the body rules with foster
                // parenting switched on.
                ReportError(ParseErrorCode.FosterParentedContent, token);
                ProcessWithFosterParenting(token);
                return;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                if (closingTag.Equals(XbrlNames.cbs))
                {
                    CloseTable(token);
                    return;
                }

                if (closingTag.Equals(XbrlNames.cbn))
                {
                    ProcessInHead(token);
                    return;
                }

                // End tags in chx or chz are ignored in table mode.
                if (XbrlNames.chx.Contains(closingTag) || XbrlNames.chz.Contains(closingTag))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    return;
                }

                ReportError(ParseErrorCode.FosterParentedContent, token);
                ProcessWithFosterParenting(token);
                return;

            // EndOfFile uses the body rules, which check unclosed elements and empty the stack.
            case EntryKind2.EndOfFile:
                ProcessInBody(token);
                return;

            case EntryKind2.Character:
                // Text goes through the table-text rules only while the current node is in chw.
                // Otherwise it falls to foster parenting.
                if (XbrlNames.chw.Contains(CurrentElement().LocalName))
                {
                    ProcessInTableText(token);
                    return;
                }
                break;
        }

        ReportError(ParseErrorCode.UnexpectedToken, token);
        ProcessWithFosterParenting(token);
    }

    /// <summary>
    /// A whitespace-only token stays in the current table node. A token with any other character is
    /// foster-parented as a whole, including its whitespace. For example, a token of two spaces is
    /// appended in place, while a space followed by a letter is moved out.
    /// </summary>
    private void ProcessInTableText(Token token)
    {
        if (token.HasNonWhitespace())
        {
            ReportError(ParseErrorCode.UnexpectedToken, token);
            ProcessWithFosterParenting(token);
            return;
        }

        InsertText(token.GetTextValue());
    }

    private void ProcessInCaption(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                // A cbp end tag closes the caption and returns to InTable.
                if (closingTag.Equals(XbrlNames.cbp))
                {
                    CloseCaption(token);
                    return;
                }

                // End tags in XbrlNames.chr are ignored inside a caption.
                if (XbrlNames.chr.Contains(closingTag))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    return;
                }

                // A cbs end tag closes the caption first, then is replayed in InTable, where it
                // closes the table.
                if (closingTag.Equals(XbrlNames.cbs))
                {
                    ReportError(ParseErrorCode.TableTagInTable, token);
                    if (CloseCaption(token))
                        ProcessInTable(token);
                    return;
                }
                break;

            case EntryKind2.StartTag:
                // Start tags in XbrlNames.chq end the caption and are reprocessed in InTable, but
                // only when the caption could be closed.
                if (XbrlNames.chq.Contains(token.GetText()))
                {
                    ReportError(ParseErrorCode.UnexpectedStartTag, token);
                    if (CloseCaption(token))
                        ProcessInTable(token);
                    return;
                }
                break;
        }

        // Everything else in a caption follows the body rules.
        ProcessInBody(token);
    }

    private void ProcessInColumnGroup(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                // The leading part is inserted into the column group. A non-empty remainder ends
                // the group through the fallback.
                string text = token.ReadLeadingSpace();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                // cbq is inserted as a void HTMLTableColElement and popped.
                if (tag.Equals(XbrlNames.cbq))
                {
                    InsertElement(new HTMLTableColElement(document, null), token.AsInterface(), true);
                    PopElement();
                    return;
                }

                if (tag.Equals(XbrlNames.cbn))
                {
                    ProcessInHead(token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                // A cbr end tag closes the group when it is the current node.
                if (closingTag.Equals(XbrlNames.cbr))
                {
                    CloseColumnGroup(token);
                    return;
                }

                // A cbq end tag is ignored, because cbq elements are never left open.
                if (closingTag.Equals(XbrlNames.cbq))
                {
                    ReportError(ParseErrorCode.MisnestedEndTag, token);
                    return;
                }

                if (closingTag.Equals(XbrlNames.cbn))
                {
                    ProcessInHead(token);
                    return;
                }
                break;

            case EntryKind2.EndOfFile:
                ProcessInBody(token);
                return;
        }

        // Anything else closes the group and is replayed in InTable. When the current node is not
        // cbr, the error is reported and the token is dropped.
        if (CloseColumnGroup(token))
            ProcessInTable(token);
    }

    private void ProcessInTableBody(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.StartTag:
                string tag = token.GetText();
                // A new row clears the stack back to the nearest section from chv (or caj or cbn)
                // before it is inserted.
                if (tag.Equals(XbrlNames.cby))
                {
                    ClearStackBackTo(XbrlNames.chv);
                    InsertElement(new HTMLTableRowElement(document, null), token.AsInterface(), false);
                    insertionMode = ModeKind.InRow;
                    return;
                }

                // A cell tag without an open row first opens an implied cby row, then is handled
                // in InRow.
                if (XbrlNames.cib.Contains(tag))
                {
                    ProcessInTableBody(ValueSpec.CreateTypeOne(XbrlNames.cby));
                    ProcessInRow(token);
                    return;
                }

                // Start tags in XbrlNames.chu close the current section and are reprocessed in
                // InTable.
                if (XbrlNames.chu.Contains(tag))
                {
                    CloseTableSection(token.AsInterface());
                    return;
                }
                break;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                // A section end tag only acts when that section is in table scope. It then pops
                // back to the section and returns to InTable.
                if (XbrlNames.chv.Contains(closingTag))
                {
                    if (IsInTableScope(closingTag))
                    {
                        ClearStackBackTo(XbrlNames.chv);
                        PopElement();
                        insertionMode = ModeKind.InTable;
                        return;
                    }

                    ReportError(ParseErrorCode.TableSectionNotInScope, token);
                    return;
                }

                // cby and chx end tags are ignored here.
                if (closingTag.Equals(XbrlNames.cby) || XbrlNames.chx.Contains(closingTag))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    return;
                }

                // A cbs end tag closes the section and is then replayed in InTable, which closes
                // the table.
                if (closingTag.Equals(XbrlNames.cbs))
                {
                    CloseTableSection(token.AsInterface());
                    return;
                }
                break;
        }

        // All remaining tokens follow the InTable rules.
        ProcessInTable(token);
    }

    private void ProcessInRow(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.StartTag:
                string tag = token.GetText();
                // A cell start tag clears the stack back to the row, inserts the cell, enters
                // InCell, and pushes a formatting boundary after the cell.
                if (XbrlNames.cib.Contains(tag))
                {
                    ClearStackBackTo(XbrlNames.cby);
                    InsertElementForToken(token.AsInterface(), false);
                    insertionMode = ModeKind.InCell;
                    DomHelper.PushBoundary(activeFormattingElements);
                    return;
                }

                // A new row or a tag from chu implicitly closes the current row, then is
                // reprocessed in InTableBody.
                if (tag.Equals(XbrlNames.cby) || XbrlNames.chu.Contains(tag))
                {
                    if (CloseRow(token))
                        ProcessInTableBody(token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                if (closingTag.Equals(XbrlNames.cby))
                {
                    CloseRow(token);
                    return;
                }

                if (closingTag.Equals(XbrlNames.cbs))
                {
                    if (CloseRow(token))
                        ProcessInTableBody(token);
                    return;
                }

                // A section end tag first closes the row, then the same tag closes the section in
                // InTableBody.
                if (XbrlNames.chv.Contains(closingTag))
                {
                    if (IsInTableScope(closingTag))
                    {
                        CloseRow(token);
                        ProcessInTableBody(token);
                        return;
                    }

                    ReportError(ParseErrorCode.TableSectionNotInScope, token);
                    return;
                }

                // End tags in chx are ignored. Any other end tag falls through to the InTable
                // rules.
                if (!XbrlNames.chx.Contains(closingTag))
                    break;

                ReportError(ParseErrorCode.UnexpectedEndTag, token);
                return;
        }

        ProcessInTable(token);
    }

    private void ProcessInCell(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.StartTag:
                string tag = token.GetText();
                // A cic or chu start tag inside a cell closes the cell and is redispatched in
                // InRow, which CloseCell sets. Without any cell in table scope, the tag is
                // ignored.
                if (XbrlNames.cic.Contains(tag) || XbrlNames.chu.Contains(tag))
                {
                    if (IsAnyInTableScope(XbrlNames.cib))
                    {
                        CloseCell(token);
                        DispatchToken(token);
                        return;
                    }

                    ReportError(ParseErrorCode.CellNotInScope, token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                // A cell end tag goes straight to CloseCell, which accepts any cell name from cib
                // in table scope, not only the name in the tag.
                if (XbrlNames.cib.Contains(closingTag))
                {
                    CloseCell(token);
                    return;
                }

                // End tags in chy close the cell and are redispatched only when an element of that
                // name is in table scope.
                if (XbrlNames.chy.Contains(closingTag))
                {
                    if (IsInTableScope(closingTag))
                    {
                        CloseCell(token);
                        DispatchToken(token);
                        return;
                    }

                    ReportError(ParseErrorCode.ElementNotInTableScope, token);
                    return;
                }

                // chx end tags are ignored. Every other end tag follows the body rules.
                if (!XbrlNames.chx.Contains(closingTag))
                {
                    ProcessInBody(token);
                    return;
                }

                ReportError(ParseErrorCode.UnexpectedEndTag, token);
                return;
        }

        ProcessInBody(token);
    }

    private void ProcessInSelect(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                // All characters, whitespace included, go into the current node unchanged.
                InsertText(token.GetTextValue());
                return;

            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                // A current cdh is popped before a new one is inserted, so cdh elements follow
                // each other as siblings.
                if (tag.Equals(XbrlNames.cdh))
                {
                    if (CurrentElement().LocalName.Equals(XbrlNames.cdh))
                        CloseOption(token);
                    InsertElement(new HTMLOptionElement(document, null), token.AsInterface(), false);
                    return;
                }

                // An open cdh is popped first and then an open cdi, so a new cdi never nests in
                // the previous one.
                if (tag.Equals(XbrlNames.cdi))
                {
                    if (CurrentElement().LocalName.Equals(XbrlNames.cdh))
                        CloseOption(token);
                    if (CurrentElement().LocalName.Equals(XbrlNames.cdi))
                        CloseOptGroup(token);
                    InsertElement(new HTMLOptGroupElement(document, null), token.AsInterface(), false);
                    return;
                }

                // A nested cdg start tag is reported and only closes the open select. The new
                // element is not inserted.
                if (tag.Equals(XbrlNames.cdg))
                {
                    ReportError(ParseErrorCode.NestedSelect, token);
                    CloseSelect();
                    return;
                }

                // Tags in XbrlNames.chk are reported. When a cdg is in select scope, the select is
                // closed and the token redispatched in the restored mode.
                if (XbrlNames.chk.Contains(tag))
                {
                    ReportError(ParseErrorCode.UnexpectedTagInSelect, token);
                    if (IsInSelectScope(XbrlNames.cdg))
                    {
                        CloseSelect();
                        DispatchToken(token);
                    }
                    return;
                }

                // cbn and cap start tags are handled by the InHead rules even inside a select.
                if (StringUtil.EqualsEither(tag, XbrlNames.cbn, XbrlNames.cap))
                {
                    ProcessInHead(token);
                    return;
                }

                // Every other start tag is ignored inside a select.
                ReportError(ParseErrorCode.UnexpectedTagInSelect, token);
                return;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                if (closingTag.Equals(XbrlNames.cbn))
                {
                    ProcessInHead(token);
                    return;
                }

                // CloseOptGroup handles both a bare cdi and a cdi with an open cdh directly above
                // it.
                if (closingTag.Equals(XbrlNames.cdi))
                {
                    CloseOptGroup(token);
                    return;
                }

                if (closingTag.Equals(XbrlNames.cdh))
                {
                    CloseOption(token);
                    return;
                }

                // A cdg end tag closes the select only when cdg is in select scope. Otherwise it
                // is reported and ignored.
                if (closingTag.Equals(XbrlNames.cdg) && IsInSelectScope(XbrlNames.cdg))
                {
                    CloseSelect();
                    return;
                }

                if (closingTag.Equals(XbrlNames.cdg))
                {
                    ReportError(ParseErrorCode.SelectNotInScope, token);
                    return;
                }

                ReportError(ParseErrorCode.UnexpectedEndTag, token);
                return;

            case EntryKind2.EndOfFile:
                ProcessInBody(token);
                return;

            // Any remaining token kind is reported and dropped.
            default:
                ReportError(ParseErrorCode.UnexpectedToken, token);
                return;
        }
    }

    /// <summary>
    /// For names in XbrlNames.cia, a start tag always closes the select and is redispatched. An end
    /// tag is always reported, but it closes the select and is redispatched only when an element of
    /// that name is in table scope. All other tokens use the InSelect rules.
    /// </summary>
    private void ProcessInSelectInTable(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.StartTag:
                if (XbrlNames.cia.Contains(token.GetText()))
                {
                    ReportError(ParseErrorCode.UnexpectedTagInSelect, token);
                    CloseSelect();
                    DispatchToken(token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                string closingTag = token.GetText();
                if (XbrlNames.cia.Contains(closingTag))
                {
                    ReportError(ParseErrorCode.UnexpectedEndTag, token);
                    if (IsInTableScope(closingTag))
                    {
                        CloseSelect();
                        DispatchToken(token);
                    }
                    return;
                }
                break;
        }

        ProcessInSelect(token);
    }

    private void ProcessInTemplate(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.StartTag:
                string tag = token.GetText();
                // cap and the names in cha inside a template are handled by the InHead rules.
                if (tag.Equals(XbrlNames.cap) || XbrlNames.cha.Contains(tag))
                {
                    ProcessInHead(token);
                    return;
                }

                // Other start tags choose the mode that would hold them, replacing the template's
                // top mode before redispatch: cht uses InTable, cbq uses InColumnGroup, cby uses
                // InTableBody, cib uses InRow, and anything else uses InBody.
                if (XbrlNames.cht.Contains(tag))
                {
                    SwitchTemplateMode(token, ModeKind.InTable);
                    return;
                }

                if (tag.Equals(XbrlNames.cbq))
                {
                    SwitchTemplateMode(token, ModeKind.InColumnGroup);
                    return;
                }

                if (tag.Equals(XbrlNames.cby))
                {
                    SwitchTemplateMode(token, ModeKind.InTableBody);
                    return;
                }

                if (XbrlNames.cib.Contains(tag))
                {
                    SwitchTemplateMode(token, ModeKind.InRow);
                    return;
                }

                SwitchTemplateMode(token, ModeKind.InBody);
                return;

            case EntryKind2.EndTag:
                // End tags other than cbn are ignored in a template.
                if (token.GetText().Equals(XbrlNames.cbn))
                {
                    ProcessInHead(token);
                    return;
                }

                ReportError(ParseErrorCode.UnexpectedEndTag, token);
                return;

            case EntryKind2.EndOfFile:
                // While a cbn is still open, each pass closes one template, which resets the mode,
                // and redispatches EndOfFile. Nested templates therefore unwind one level at a
                // time before the stack is emptied.
                if (IsOnStack(XbrlNames.cbn))
                {
                    ReportError(ParseErrorCode.UnexpectedEndOfFile, token);
                    CloseTemplate();
                    DispatchToken(token);
                    return;
                }

                PopAll();
                return;

            default:
                // Characters, comments and doctypes inside a template follow the body rules.
                ProcessInBody(token);
                return;
        }
    }

    private void ProcessAfterBody(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                // The leading part is inserted after reconstruction. A non-empty remainder falls
                // to the fallback, which resumes body parsing.
                string text = token.ReadLeadingSpace();
                ReconstructActiveFormattingElements();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                // Comments after the body are attached to the bottom of the stack, not to the
                // current node.
                DomHelper.AppendCommentOrPi(openElements[0], token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                if (token.GetText().Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                // A caj end tag only changes the mode. Nothing is popped until EndOfFile.
                if (token.GetText().Equals(XbrlNames.caj))
                {
                    insertionMode = ModeKind.AfterAfterBody;
                    return;
                }
                break;

            case EntryKind2.EndOfFile:
                PopAll();
                return;
        }

        // Fallback: UnexpectedToken is reported, and the token is processed again in InBody, which
        // resumes body parsing.
        ReportError(ParseErrorCode.UnexpectedToken, token);
        insertionMode = ModeKind.InBody;
        ProcessInBody(token);
    }

    private void ProcessInFrameset(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                string text = token.ReadLeadingSpace();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                // Frameset elements may nest, so each cdk start tag is pushed under the current
                // one.
                if (tag.Equals(XbrlNames.cdk))
                {
                    InsertElement(new HTMLFrameSetElement(document, null), token.AsInterface(), false);
                    return;
                }

                // With Option2, cdl becomes an HTMLUnknownElement inserted as non-void. Otherwise
                // it becomes a void HTMLFrameElement. Either way it is popped at once.
                if (tag.Equals(XbrlNames.cdl))
                {
                    if (options.Option2())
                        InsertElement(new HTMLUnknownElement(document, tag, null), token.AsInterface(), false);
                    else
                        InsertElement(new HTMLFrameElement(document, null), token.AsInterface(), true);

                    PopElement();
                    return;
                }

                if (tag.Equals(XbrlNames.cat))
                {
                    ProcessInHead(token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                // The root can never be popped here. After a pop, if the new current node is not
                // another cdk, the mode becomes AfterFrameset.
                if (token.GetText().Equals(XbrlNames.cdk))
                {
                    if (CurrentElement() != openElements[0])
                    {
                        PopElement();
                        if (!CurrentElement().LocalName.Equals(XbrlNames.cdk))
                            insertionMode = ModeKind.AfterFrameset;
                    }
                    else
                        ReportError(ParseErrorCode.ProhibitedFramesetClosingTag, token);
                    return;
                }
                break;

            case EntryKind2.EndOfFile:
                // Reaching the end with anything but the document element on top is reported
                // before the stack is emptied.
                if (CurrentElement() != document.DocumentElement)
                    ReportError(ParseErrorCode.AbruptlyTerminatedFrameset, token);

                PopAll();
                return;
        }

        // Any other token in a frameset is reported and dropped.
        ReportError(ParseErrorCode.UnexpectedToken, token);
    }

    /// <summary>
    /// Accepts only the leading part of text, comments, caj and cat start tags, and the caj end
    /// tag. Everything else is reported and dropped, and this mode never returns to InFrameset or
    /// InBody.
    /// </summary>
    private void ProcessAfterFrameset(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                string text = token.ReadLeadingSpace();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Comment:
                DomHelper.AppendCommentOrPi(CurrentElement(), token);
                return;

            case EntryKind2.Doctype:
                ReportError(ParseErrorCode.UnexpectedDoctype, token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                if (tag.Equals(XbrlNames.cat))
                {
                    ProcessInHead(token);
                    return;
                }
                break;

            case EntryKind2.EndTag:
                if (token.GetText().Equals(XbrlNames.caj))
                {
                    insertionMode = ModeKind.AfterAfterFrameset;
                    return;
                }
                break;

            case EntryKind2.EndOfFile:
                PopAll();
                return;
        }

        ReportError(ParseErrorCode.UnexpectedToken, token);
    }

    private void ProcessAfterAfterBody(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Character:
                string text = token.ReadLeadingSpace();
                ReconstructActiveFormattingElements();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.EndOfFile:
                PopAll();
                return;

            case EntryKind2.Comment:
                // Comments at this point are attached to the document itself, after the root.
                DomHelper.AddCommentOrPi(document, token);
                return;

            case EntryKind2.Doctype:
                // A doctype here is handled by the body rules, which report and ignore it.
                ProcessInBody(token);
                return;

            case EntryKind2.StartTag:
                if (token.GetText().Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }
                break;
        }

        // Any other token reopens body parsing: InBody becomes the mode and processes the token.
        ReportError(ParseErrorCode.UnexpectedToken, token);
        insertionMode = ModeKind.InBody;
        ProcessInBody(token);
    }

    /// <summary>
    /// Like AfterAfterBody, but unexpected tokens are only reported and dropped, without returning
    /// to InBody. Only a cat start tag is still handled, by the InHead rules.
    /// </summary>
    private void ProcessAfterAfterFrameset(Token token)
    {
        switch (token.GetKind())
        {
            case EntryKind2.Comment:
                DomHelper.AddCommentOrPi(document, token);
                return;

            case EntryKind2.Character:
                string text = token.ReadLeadingSpace();
                ReconstructActiveFormattingElements();
                InsertText(text);
                if (token.IsEmpty())
                    return;
                break;

            case EntryKind2.Doctype:
                ProcessInBody(token);
                return;

            case EntryKind2.StartTag:
                string tag = token.GetText();
                if (tag.Equals(XbrlNames.caj))
                {
                    ProcessInBody(token);
                    return;
                }

                if (tag.Equals(XbrlNames.cat))
                {
                    ProcessInHead(token);
                    return;
                }
                break;

            case EntryKind2.EndOfFile:
                PopAll();
                return;
        }

        ReportError(ParseErrorCode.UnexpectedToken, token);
    }

    #endregion

    /// <summary>
    /// Replaces the top of templateModes instead of pushing, so the stack depth is unchanged. The
    /// token is then reprocessed in the new mode.
    /// </summary>
    private void SwitchTemplateMode(Token token, ModeKind mode)
    {
        templateModes.Pop();
        templateModes.Push(mode);
        insertionMode = mode;
        DispatchToken(token);
    }

    /// <summary>
    /// Pops elements up to and including the nearest cbn, or empties the stack if there is none. It
    /// then drops formatting entries back to the template's boundary, removes the template's mode,
    /// and recomputes insertionMode from what remains.
    /// </summary>
    private void CloseTemplate()
    {
        while (openElements.Count > 0)
        {
            Element node = CurrentElement();
            PopElement();
            if (node.LocalName.Equals(XbrlNames.cbn))
                break;
        }

        DomHelper.PopToBoundary(activeFormattingElements);
        templateModes.Pop();
        ResetInsertionMode();
    }

    /// <summary>
    /// Closes whichever section from chv is in table scope, then reprocesses the token in InTable.
    /// Callers pass either a chu start tag or a cbs end tag.
    /// </summary>
    private void CloseTableSection(ValueSpec token)
    {
        if (IsAnyInTableScope(XbrlNames.chv))
        {
            ClearStackBackTo(XbrlNames.chv);
            PopElement();
            insertionMode = ModeKind.InTable;
            ProcessInTable(token);
            return;
        }

        ReportError(ParseErrorCode.TableSectionNotInScope, token);
    }

    /// <summary>
    /// Pops only when the current node is cdh. Otherwise the mismatch is reported and nothing
    /// changes.
    /// </summary>
    private void CloseOption(Token token)
    {
        if (CurrentElement().LocalName.Equals(XbrlNames.cdh))
        {
            PopElement();
            return;
        }

        ReportError(ParseErrorCode.CurrentNodeMismatch, token);
    }

    /// <summary>
    /// A cdh directly above a cdi is popped first, so a cdi end tag still works with an option
    /// open. For example, a stack ending with cdi and then cdh pops both, while one ending with
    /// cdi, another element and cdh pops nothing and reports a mismatch.
    /// </summary>
    private void CloseOptGroup(Token token)
    {
        if (openElements.Count > 1 && openElements[openElements.Count - 1].LocalName.Equals(XbrlNames.cdh) && openElements[openElements.Count - 2].LocalName.Equals(XbrlNames.cdi))
            PopElement();

        if (CurrentElement().LocalName.Equals(XbrlNames.cdi))
        {
            PopElement();
            return;
        }

        ReportError(ParseErrorCode.CurrentNodeMismatch, token);
    }

    /// <summary>
    /// Returns true only when the current node was cbr and has been popped. Callers reprocess the
    /// token in InTable only in that case.
    /// </summary>
    private bool CloseColumnGroup(Token token)
    {
        if (CurrentElement().LocalName.Equals(XbrlNames.cbr))
        {
            PopElement();
            insertionMode = ModeKind.InTable;
            return true;
        }

        ReportError(ParseErrorCode.CurrentNodeMismatch, token);
        return false;
    }

    /// <summary>
    /// Creates the body from the given token's attributes, clears framesetOk and enters InBody.
    /// AfterHead sets framesetOk back to true afterwards for implied bodies.
    /// </summary>
    private void InsertBody(ValueSpec token)
    {
        InsertElement(new HTMLBodyElement(document, null), token, false);
        framesetOk = false;
        insertionMode = ModeKind.InBody;
    }

    /// <summary>
    /// The element is pushed first, so the bool that PushElement sends to the tokenizer is followed
    /// by FillMode.RawText. The mode in effect before the switch is saved for ProcessText to
    /// restore.
    /// </summary>
    private void InsertRawTextElement(ValueSpec token)
    {
        InsertElementForToken(token, false);
        originalInsertionMode = insertionMode;
        insertionMode = ModeKind.Text;
        tokenizer.abs(FillMode.RawText);
    }

    /// <summary>
    /// Walks down from the top of the stack. An open ccr is closed through a synthesized end tag,
    /// and the walk gives up at the first special element not listed in chl. For example, with a
    /// stack ending in ccr followed by a non-special element, the walk passes that element, closes
    /// the ccr together with it, and the new item becomes a sibling. Finally an open ccc is closed
    /// and the item is inserted.
    /// </summary>
    private void ProcessListItemStart(ValueSpec token)
    {
        int index = openElements.Count - 1;
        Element node = openElements[index];
        framesetOk = false;
        while (true)
        {
            if (node.LocalName.Equals(XbrlNames.ccr))
            {
                ProcessInBody(ValueSpec.CreateTypeTwo(node.LocalName));
                break;
            }

            if ((node.GetFlags() & SpecialFlag) == SpecialFlag && !XbrlNames.chl.Contains(node.LocalName))
                break;

            node = openElements[--index];
        }

        if (IsParagraphInButtonScope())
            CloseParagraph(token);
        InsertElementForToken(token, false);
    }

    /// <summary>
    /// Same walk as ProcessListItemStart, but either ccs or cct stops it. A new cct therefore also
    /// closes an open ccs, and the reverse.
    /// </summary>
    private void ProcessDefinitionItemStart(ValueSpec token)
    {
        framesetOk = false;
        int index = openElements.Count - 1;
        Element node = openElements[index];
        while (true)
        {
            if (StringUtil.EqualsEither(node.LocalName, XbrlNames.ccs, XbrlNames.cct))
            {
                ProcessInBody(ValueSpec.CreateTypeTwo(node.LocalName));
                break;
            }

            if ((node.GetFlags() & SpecialFlag) == SpecialFlag && !XbrlNames.chl.Contains(node.LocalName))
                break;

            node = openElements[--index];
        }

        if (IsParagraphInButtonScope())
            CloseParagraph(token);
        InsertElementForToken(token, false);
    }

    /// <summary>
    /// Closes by the token's name within default scope. All implied end tags are closed, a mismatch
    /// is only reported, and the stack is popped to and including the named element (stopping at
    /// caj or cbn). Returns false and leaves the stack unchanged when the name is not in scope.
    /// </summary>
    private bool CloseBlockElement(ValueSpec token)
    {
        if (IsInScope(token.GetText()))
        {
            GenerateImpliedEndTags();
            if (!CurrentElement().LocalName.Equals(token.GetText()))
                ReportError(ParseErrorCode.CurrentNodeMismatch, token);
            ClearStackBackTo(token.GetText());
            PopElement();
            return true;
        }

        ReportError(ParseErrorCode.ElementNotInScope, token);
        return false;
    }

    /// <summary>
    /// Closes a formatting element using the adoption agency algorithm of the HTML parsing specification.
    /// </summary>
    private void RunAdoptionAgency(ValueSpec token)
    {
        Element furthestBlock;
        Element formattingElement;
        Element node;
        Element lastNode;
        int outerLoop = 0;
        int innerLoop = 0;
        int bookmark = 0;
        int nodeIndex = 0;
        // At most eight outer passes. For example, with the stack ending in A, F, P, where F is a
        // formatting entry and P a special element: the first pass moves P under A, puts a clone
        // F2 inside P holding P's old children, and replaces F with F2 in both lists. The second
        // pass finds F2 on top with no furthest block and pops it, leaving F with only its earlier
        // content.
        while (outerLoop < 8)
        {
            formattingElement = null;
            furthestBlock = null;
            outerLoop++;
            nodeIndex = 0;
            innerLoop = 0;
            // The formatting element is the last entry with the token's name after the last
            // boundary. nodeIndex keeps its list position, which becomes the first bookmark.
            for (int i = activeFormattingElements.Count - 1; i >= 0 && activeFormattingElements[i] != null; i--)
            {
                if (activeFormattingElements[i].LocalName.Equals(token.GetText()))
                {
                    nodeIndex = i;
                    formattingElement = activeFormattingElements[i];
                    break;
                }
            }

            // With no matching formatting entry, the tag goes through the generic end-tag walk.
            if (formattingElement == null)
            {
                ProcessAnyOtherEndTag(token);
                return;
            }

            // An entry that is in the list but no longer open is dropped from the list and nothing
            // else changes.
            int formattingIndex = openElements.IndexOf(formattingElement);
            if (formattingIndex == -1)
            {
                ReportError(ParseErrorCode.FormattingElementNotOpen, token);
                activeFormattingElements.Remove(formattingElement);
                return;
            }

            // An open formatting element that is out of scope leaves everything unchanged.
            if (!IsInScope(formattingElement.LocalName))
            {
                ReportError(ParseErrorCode.EndTagWithoutOpenElement, token);
                return;
            }

            if (formattingIndex != openElements.Count - 1)
                ReportError(ParseErrorCode.MisnestedEndTag, token);

            bookmark = nodeIndex;
            // The furthest block is the first element above the formatting element that carries
            // SpecialFlag. From here on, nodeIndex holds its index in openElements, not a list
            // position.
            for (int i = formattingIndex + 1; i < openElements.Count; i++)
            {
                if ((openElements[i].GetFlags() & SpecialFlag) == SpecialFlag)
                {
                    nodeIndex = i;
                    furthestBlock = openElements[i];
                    break;
                }
            }

            // Without a furthest block, everything down to and including the formatting element is
            // popped and the entry is removed. This is the common case of a formatting element
            // with no special element opened inside it.
            if (furthestBlock == null)
            {
                do
                {
                    furthestBlock = CurrentElement();
                    PopElement();
                } while (furthestBlock != formattingElement);

                activeFormattingElements.Remove(formattingElement);
                return;
            }

            // The element directly below the formatting element receives the rebuilt chain. The
            // formatting element is never at index 0, because the root is below it.
            Element commonAncestor = openElements[formattingIndex - 1];
            node = furthestBlock;
            lastNode = furthestBlock;
            // The inner walk moves from the furthest block down toward the formatting element.
            // Each node met is either removed from the stack (when not a formatting entry) or
            // replaced by a shallow clone that adopts lastNode, so the chain between the common
            // ancestor and the furthest block is rebuilt from clones.
            while (true)
            {
                innerLoop++;
                node = openElements[--nodeIndex];
                if (node == formattingElement)
                    break;

                // From the fourth inner step on, nodes are dropped from the formatting list, which
                // then makes them leave the stack as well.
                if (innerLoop > 3 && activeFormattingElements.Contains(node))
                    activeFormattingElements.Remove(node);

                if (!activeFormattingElements.Contains(node))
                {
                    RemoveFromStack(node);
                }
                else
                {
                    // The clone takes the old node's place on the stack and in the list. It is
                    // first appended under the common ancestor, and is moved again later when a
                    // higher clone adopts it.
                    Element clone = CloneElement(node);
                    commonAncestor.AppendChildInternal(clone);
                    openElements[nodeIndex] = clone;
                    for (int j = 0; j != activeFormattingElements.Count; j++)
                    {
                        if (activeFormattingElements[j] == node)
                        {
                            activeFormattingElements[j] = clone;
                            break;
                        }
                    }

                    node = clone;
                    // When the first clone is made, the bookmark advances by one, so the new
                    // formatting element ends up after that clone in the list.
                    if (lastNode == furthestBlock)
                        bookmark++;

                    if (lastNode.ParentNode != null)
                        lastNode.ParentNode.RemoveChild(lastNode);

                    node.AppendChildInternal(lastNode);
                    lastNode = node;
                }
            }

            // lastNode, the top of the rebuilt chain, is moved under the common ancestor, or
            // foster-parented when the common ancestor is in chw.
            if (lastNode.ParentNode != null)
                lastNode.ParentNode.RemoveChild(lastNode);

            if (!XbrlNames.chw.Contains(commonAncestor.LocalName))
                commonAncestor.AppendChildInternal(lastNode);
            else
                FosterParent(lastNode);

            // A shallow clone of the formatting element takes all of the furthest block's children
            // in order and becomes its only child.
            Element newElement = CloneElement(formattingElement);
            while (furthestBlock.ChildNodes.Length > 0)
            {
                Node child = furthestBlock.ChildNodes[0];
                furthestBlock.RemoveChildAt(0, child);
                newElement.AppendChildInternal(child);
            }

            furthestBlock.AppendChildInternal(newElement);
            activeFormattingElements.Remove(formattingElement);
            // The old entry is removed from the list before the new one is inserted at the
            // bookmark. On the stack, the new element goes directly above the furthest block.
            activeFormattingElements.Insert(bookmark, newElement);
            RemoveFromStack(formattingElement);
            openElements.Insert(openElements.IndexOf(furthestBlock) + 1, newElement);
        }
    }

    /// <summary>
    /// CloneNode(false) makes a shallow copy, so children are not carried over. Reconstruction and
    /// the adoption agency rely on this to create empty copies of formatting elements.
    /// </summary>
    private Element CloneElement(Element element)
    {
        return (Element) element.CloneNode(false);
    }

    /// <summary>
    /// The flag is on only during this single body pass. Every insertion made during it is
    /// redirected while the current node is in chw.
    /// </summary>
    private void ProcessWithFosterParenting(Token token)
    {
        fosterParenting = true;
        ProcessInBody(token);
        fosterParenting = false;
    }

    /// <summary>
    /// Walks down from the top. The first element with the tag's name is closed together with
    /// everything above it, after implied end tags other than that name. Meeting a special element
    /// first means the tag is ignored. For example, if the stack ends with a matching element m and
    /// a plain element n above it, both are popped and MisnestedEndTag is reported.
    /// </summary>
    private void ProcessAnyOtherEndTag(ValueSpec token)
    {
        int index = openElements.Count - 1;
        Element node = CurrentElement();
        while (node != null)
        {
            if (node.LocalName.Equals(token.GetText()))
            {
                GenerateImpliedEndTags(token.GetText());
                if (node != CurrentElement())
                    ReportError(ParseErrorCode.MisnestedEndTag, token);

                PopAbove(index);
                return;
            }

            if ((node.GetFlags() & SpecialFlag) == SpecialFlag)
            {
                ReportError(ParseErrorCode.MisnestedEndTag, token);
                return;
            }

            node = openElements[--index];
        }
    }

    /// <summary>
    /// Only checks scope and changes the mode to AfterBody. The body and everything above it stay
    /// on the stack until EndOfFile pops them.
    /// </summary>
    private bool CloseBody(Token token)
    {
        if (IsInScope(XbrlNames.cak))
        {
            CheckUnclosedElements(token);
            insertionMode = ModeKind.AfterBody;
            return true;
        }

        ReportError(ParseErrorCode.BodyNotInScope, token);
        return false;
    }

    /// <summary>
    /// Used for void starts and for the cek end tag. It reconstructs formatting, inserts as void,
    /// pops at once and clears framesetOk.
    /// </summary>
    private void InsertVoidElement(ValueSpec token)
    {
        ReconstructActiveFormattingElements();
        InsertElementForToken(token, true);
        PopElement();
        framesetOk = false;
    }

    /// <summary>
    /// When no ccc is in button scope, an empty ccc is inserted through a synthesized start tag,
    /// and this method calls itself. The second call finds the new ccc in scope and closes it.
    /// Returns true only when a ccc was already open.
    /// </summary>
    private bool CloseParagraph(Token token)
    {
        if (IsParagraphInButtonScope())
        {
            GenerateImpliedEndTags(XbrlNames.ccc);
            if (!CurrentElement().LocalName.Equals(XbrlNames.ccc))
                ReportError(ParseErrorCode.CurrentNodeMismatch, token);
            ClearStackBackTo(XbrlNames.ccc);
            PopElement();
            return true;
        }

        ReportError(ParseErrorCode.ParagraphNotInScope, token);
        ProcessInBody(ValueSpec.CreateTypeOne(XbrlNames.ccc));
        CloseParagraph(token);
        return false;
    }

    /// <summary>
    /// Pops back to and including cbs, then derives the next mode from the remaining stack. Returns
    /// false, leaving the stack unchanged, when no cbs is in table scope.
    /// </summary>
    private bool CloseTable(Token token)
    {
        if (IsInTableScope(XbrlNames.cbs))
        {
            ClearStackBackTo(XbrlNames.cbs);
            PopElement();
            ResetInsertionMode();
            return true;
        }

        ReportError(ParseErrorCode.ElementNotInTableScope, token);
        return false;
    }

    /// <summary>
    /// Pops back to and including cby and moves to InTableBody. Returns false when no row is in
    /// table scope.
    /// </summary>
    private bool CloseRow(Token token)
    {
        if (IsInTableScope(XbrlNames.cby))
        {
            ClearStackBackTo(XbrlNames.cby);
            PopElement();
            insertionMode = ModeKind.InTableBody;
            return true;
        }

        ReportError(ParseErrorCode.RowNotInScope, token);
        return false;
    }

    /// <summary>
    /// No scope check is made here, so callers check first where it matters. The mode afterwards
    /// comes from the remaining stack.
    /// </summary>
    private void CloseSelect()
    {
        ClearStackBackTo(XbrlNames.cdg);
        PopElement();
        ResetInsertionMode();
    }

    /// <summary>
    /// Besides popping the caption, this also drops formatting entries back to the boundary pushed
    /// when the caption opened, then returns to InTable.
    /// </summary>
    private bool CloseCaption(Token token)
    {
        if (IsInTableScope(XbrlNames.cbp))
        {
            GenerateImpliedEndTags();
            if (!CurrentElement().LocalName.Equals(XbrlNames.cbp))
                ReportError(ParseErrorCode.CurrentNodeMismatch, token);
            ClearStackBackTo(XbrlNames.cbp);
            PopElement();
            DomHelper.PopToBoundary(activeFormattingElements);
            insertionMode = ModeKind.InTable;
            return true;
        }

        ReportError(ParseErrorCode.CaptionNotInScope, token);
        return false;
    }

    /// <summary>
    /// Closes whichever cell name from cib is in table scope. After implied end tags it reports
    /// when the current node is not a cell, then pops the formatting entries added inside the cell
    /// and returns to InRow.
    /// </summary>
    private bool CloseCell(Token token)
    {
        if (IsAnyInTableScope(XbrlNames.cib))
        {
            GenerateImpliedEndTags();
            if (!XbrlNames.cib.Contains(CurrentElement().LocalName))
                ReportError(ParseErrorCode.CurrentNodeMismatch, token);
            ClearStackBackTo(XbrlNames.cib);
            PopElement();
            DomHelper.PopToBoundary(activeFormattingElements);
            insertionMode = ModeKind.InRow;
            return true;
        }

        ReportError(ParseErrorCode.CellNotInScope, token);
        return false;
    }

    /// <summary>
    /// Searches from the top down. The name counts only when found before any element with
    /// ScopeBoundaryFlag. Because the name is checked first, a boundary element can still match
    /// itself.
    /// </summary>
    private bool IsInScope(string localTagName)
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            if (node.LocalName.Equals(localTagName))
                return true;

            if ((node.GetFlags() & ScopeBoundaryFlag) == ScopeBoundaryFlag)
                return false;
        }

        return false;
    }

    /// <summary>
    /// Same walk as IsInScope, but any of the given names counts as a match.
    /// </summary>
    private bool IsAnyInScope(List<string> localTagNames)
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            if (localTagNames.Contains(node.LocalName))
                return true;

            if ((node.GetFlags() & ScopeBoundaryFlag) == ScopeBoundaryFlag)
                return false;
        }

        return false;
    }

    /// <summary>
    /// Same top-down walk, but ListItemScopeFlag ends it instead of ScopeBoundaryFlag.
    /// </summary>
    private bool IsListItemInScope()
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            if (node.LocalName.Equals(XbrlNames.ccr))
                return true;

            if ((node.GetFlags() & ListItemScopeFlag) == ListItemScopeFlag)
                return false;
        }

        return false;
    }

    /// <summary>
    /// Default scope with one more stop: a cef element also ends the search.
    /// </summary>
    private bool IsParagraphInButtonScope()
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            if (node.LocalName.Equals(XbrlNames.ccc))
                return true;

            if ((node.GetFlags() & ScopeBoundaryFlag) == ScopeBoundaryFlag || node.LocalName.Equals(XbrlNames.cef))
                return false;
        }

        return false;
    }

    /// <summary>
    /// Any of the given names counts, and only TableScopeFlag ends the walk.
    /// </summary>
    private bool IsAnyInTableScope(List<string> localTagNames)
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            if (localTagNames.Contains(node.LocalName))
                return true;

            if ((node.GetFlags() & TableScopeFlag) == TableScopeFlag)
                return false;
        }

        return false;
    }

    /// <summary>
    /// Single-name version of the table-scope walk.
    /// </summary>
    private bool IsInTableScope(string localTagName)
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            if (node.LocalName.Equals(localTagName))
                return true;

            if ((node.GetFlags() & TableScopeFlag) == TableScopeFlag)
                return false;
        }

        return false;
    }

    /// <summary>
    /// The condition is reversed compared with the other scope walks. Every element above the
    /// target must carry SelectScopeFlag, and the first one without it ends the search with false.
    /// </summary>
    private bool IsInSelectScope(string localTagName)
    {
        for (int i = openElements.Count - 1; i >= 0; i--)
        {
            Element node = openElements[i];
            if (node.LocalName.Equals(localTagName))
                return true;

            if ((node.GetFlags() & SelectScopeFlag) != SelectScopeFlag)
                return false;
        }

        return false;
    }

    /// <summary>
    /// Scans from the bottom and reports one error at most, at the first element without
    /// MayStayOpenFlag, however many others follow.
    /// </summary>
    private void CheckUnclosedElements(Token token)
    {
        for (int i = 0; i < openElements.Count; i++)
        {
            if ((openElements[i].GetFlags() & MayStayOpenFlag) != MayStayOpenFlag)
            {
                ReportError(ParseErrorCode.UnclosedElements, token);
                return;
            }
        }
    }

    /// <summary>
    /// Ignores scope boundaries, so an element with the name counts at any depth.
    /// </summary>
    private bool IsOnStack(string localTagName)
    {
        for (int i = 0; i < openElements.Count; i++)
        {
            if (openElements[i].LocalName.Equals(localTagName))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reads the next token here instead of in Parse. Only a character token has its leading
    /// newline removed, and the token is dispatched in whatever mode is current, so Parse never
    /// sees it.
    /// </summary>
    private void ProcessNextSkippingNewline()
    {
        Token token = tokenizer.mng();
        if (token.GetKind() == EntryKind2.Character)
            token.SkipNewline();
        DispatchToken(token);
    }

    /// <summary>
    /// Pops through PopElement so the tokenizer state is updated on every step. The last pop passes
    /// false because no node remains.
    /// </summary>
    private void PopAll()
    {
        while (openElements.Count != 0)
            PopElement();
    }

    /// <summary>
    /// Creates the root element of the document and registers the namespaces declared on it.
    /// </summary>
    private void InsertRootElement(ValueSpec token)
    {
        // The root is appended to the document before its attributes are copied. Its namespace
        // declarations are registered before any child tag arrives, so every later prefixed tag
        // can be matched against them. The tokenizer is then passed false.
        HTMLHtmlElement root = new HTMLHtmlElement(document, null);
        document.AppendChildInternal(root);
        ApplyAttributes(root, token, false);
        RegisterNamespaces(root.Attributes);
        openElements.Add(root);
        tokenizer.abs(false);
    }

    /// <summary>
    /// An attribute whose whole name equals the StringTable2.fmp(1901549226) string stores its
    /// value under XbrlNames2.NamespacePrefix. An attribute whose prefix equals that same string
    /// stores its value under its local name. Declarations that pass IsLabelRole also update
    /// inlineNamespaceUri and inlinePrefix.
    /// </summary>
    private void RegisterNamespaces(NamedNodeMap attributes)
    {
        foreach (Attr attribute in attributes)
        {
            if (attribute.Name.Equals(StringTable2.fmp(1901549226)))
                document.GetNamespaceDeclarations().Add(XbrlNames2.NamespacePrefix, attribute.Value);
            else if (attribute.Prefix == StringTable2.fmp(1901549226))
            {
                document.GetNamespaceDeclarations().Add(attribute.LocalName, attribute.Value);
                if (XbrlNames2.IsLabelRole(attribute.Value))
                {
                    inlineNamespaceUri = attribute.Value;
                    inlinePrefix = attribute.LocalName;
                }
            }
        }
    }

    /// <summary>
    /// Removes the first matching entry at any depth, without the tokenizer update that PopElement
    /// makes.
    /// </summary>
    private void RemoveFromStack(Element node)
    {
        openElements.Remove(node);
    }

    /// <summary>
    /// Entries above the index are removed directly, then the entry at the index is popped through
    /// PopElement, so the tokenizer setting is computed once for the new top. For example, with
    /// five entries and index 2, entries 4 and 3 are removed, then PopElement removes entry 2.
    /// </summary>
    private void PopAbove(int index)
    {
        for (int i = openElements.Count - 1; i > index; i--)
            openElements.RemoveAt(i);

        PopElement();
    }

    /// <summary>
    /// After the removal, the new top decides what the tokenizer receives: true when a node remains
    /// and lacks RawContentFlag, otherwise false. On an empty stack nothing happens.
    /// </summary>
    private void PopElement()
    {
        if (openElements.Count > 0)
        {
            int index = openElements.Count - 1;
            openElements.RemoveAt(index);
            Element node = CurrentNode();
            tokenizer.abs(node != null && !((node.GetFlags() & RawContentFlag) == RawContentFlag));
        }
    }

    /// <summary>
    /// A self-closing flag on an element that is not inserted as void is only reported. The token's
    /// attributes are copied either way.
    /// </summary>
    private void ApplyAttributes(Element element, ValueSpec token, bool isVoid)
    {
        if (token.IsFlagged2() && !isVoid)
            ReportError(ParseErrorCode.SelfClosingNonVoidTag, token);

        DomHelper.AddAttributes(element, token.GetEntries());
    }

    /// <summary>
    /// Creates element from local tag name and inserts it at the top of stack.
    /// </summary>
    private Element InsertElementForToken(ValueSpec token, bool isVoid)
    {
        // The returned element lets callers record it in the active formatting list.
        HTMLElement element = document.CreateHtmlElement(token.GetText(), null);
        ApplyAttributes(element, token, isVoid);
        PushElement(element);
        return element;
    }

    /// <summary>
    /// For callers that build a specific element class themselves. It takes the same steps as
    /// InsertElementForToken.
    /// </summary>
    private void InsertElement(Element element, ValueSpec token, bool isVoid)
    {
        ApplyAttributes(element, token, isVoid);
        PushElement(element);
    }

    /// <summary>
    /// Inserts element at the top of stack.
    /// </summary>
    private void PushElement(Element insertion)
    {
        // The parent is normally the current node. While fosterParenting is on and the current
        // node is in chw, FosterParent places the element instead. Either way the element is
        // pushed, and the tokenizer is passed true unless the element carries RawContentFlag. The
        // stack must not be empty here.
        Element node = CurrentElement();
        if (fosterParenting && XbrlNames.chw.Contains(node.LocalName))
            FosterParent(insertion);
        else
            node.AppendChildInternal(insertion);

        openElements.Add(insertion);
        tokenizer.abs(!((insertion.GetFlags() & RawContentFlag) == RawContentFlag));
    }

    /// <summary>
    /// Walks down the stack but never checks index 0. A cbn found first receives the node as its
    /// last child. Otherwise the nearest cbs is the anchor, and the node is inserted just before it
    /// in the table's parent.
    /// </summary>
    private void FosterParent(Element node)
    {
        bool inTable = false;
        int i = openElements.Count;

        while (--i != 0)
        {
            if (openElements[i].LocalName.Equals(XbrlNames.cbn))
            {
                openElements[i].AppendChildInternal(node);
                return;
            }

            if (openElements[i].LocalName.Equals(XbrlNames.cbs))
            {
                inTable = true;
                break;
            }
        }

        // Without a table, the walk ends at index 0 and the parent of the bottom entry is used. A
        // table with no parent falls back to the element directly above it on the stack, which
        // then gets the node appended.
        Node parent = openElements[i].ParentNode ?? openElements[i + 1];

        if (inTable && openElements[i].ParentNode != null)
        {
            for (int j = 0; j < parent.ChildNodes.Length; j++)
            {
                if (parent.ChildNodes[j] == openElements[i])
                {
                    parent.InsertChildAt(j, node);
                    return;
                }
            }

            return;
        }

        parent.AppendChildInternal(node);
    }

    /// <summary>
    /// Null or empty text is ignored, so callers can pass the result of ReadLeadingSpace without
    /// checking it. Otherwise the text goes to the current node, or is foster-parented under the
    /// same rule as PushElement.
    /// </summary>
    private void InsertText(string text)
    {
        if (!string.IsNullOrEmpty(text))
        {
            Element node = CurrentElement();
            if (fosterParenting && XbrlNames.chw.Contains(node.LocalName))
            {
                FosterParentText(text);
                return;
            }

            node.AppendText(text);
        }
    }

    /// <summary>
    /// Same placement as FosterParent, but for text. When a table with a parent is found,
    /// parent.InsertText places the text at the table's child index.
    /// </summary>
    private void FosterParentText(string text)
    {
        bool inTable = false;
        int i = openElements.Count;

        while (--i != 0)
        {
            if (openElements[i].LocalName.Equals(XbrlNames.cbn))
            {
                openElements[i].AppendText(text);
                return;
            }

            if (openElements[i].LocalName.Equals(XbrlNames.cbs))
            {
                inTable = true;
                break;
            }
        }

        Node parent = openElements[i].ParentNode ?? openElements[i + 1];

        if (inTable && openElements[i].ParentNode != null)
        {
            for (int j = 0; j < parent.ChildNodes.Length; j++)
            {
                if (parent.ChildNodes[j] == openElements[i])
                {
                    parent.InsertText(j, text);
                    return;
                }
            }

            return;
        }

        parent.AppendText(text);
    }

    /// <summary>
    /// Pops elements until the current element has the given local name or is html or template.
    /// </summary>
    private void ClearStackBackTo(string localTagName)
    {
        // Also stops at caj or cbn, so table resets never pop the root or a template. It relies on
        // one of those names being on the stack, because CurrentElement is read without a null
        // check.
        for (Element node = CurrentElement(); !StringUtil.EqualsAny(node.LocalName, localTagName, XbrlNames.caj, XbrlNames.cbn); node = CurrentElement())
            PopElement();
    }

    /// <summary>
    /// List version: stops at any of the given names, or at caj or cbn.
    /// </summary>
    private void ClearStackBackTo(List<string> localTagNames)
    {
        for (Element node = CurrentElement(); !localTagNames.Contains(node.LocalName) && !StringUtil.EqualsEither(node.LocalName, XbrlNames.caj, XbrlNames.cbn); node = CurrentElement())
            PopElement();
    }

    /// <summary>
    /// Pops while the top carries ImpliedEndTagFlag, stopping early at an element named exception.
    /// For example, if the top two entries both carry the flag and the lower one has the excepted
    /// name, only the upper one is popped.
    /// </summary>
    private void GenerateImpliedEndTags(string exception)
    {
        for (Element node = CurrentElement(); (node.GetFlags() & ImpliedEndTagFlag) == ImpliedEndTagFlag && !node.LocalName.Equals(exception); node = CurrentElement())
            PopElement();
    }

    /// <summary>
    /// The version with no exception: pops every consecutive flagged element from the top.
    /// </summary>
    private void GenerateImpliedEndTags()
    {
        while ((CurrentElement().GetFlags() & ImpliedEndTagFlag) == ImpliedEndTagFlag)
            PopElement();
    }

    /// <summary>
    /// Nothing happens when the list is empty or its last entry is a boundary or still open.
    /// Otherwise it steps back to just after the last boundary or open entry, then clones every
    /// entry from there to the end, pushes each clone and puts it in the list in place of the old
    /// entry. For example, with a list F1, boundary, F2, F3 where F2 and F3 are closed, the scan
    /// stops at the boundary and clones of F2 then F3 are pushed.
    /// </summary>
    private void ReconstructActiveFormattingElements()
    {
        if (activeFormattingElements.Count == 0)
            return;

        int i = activeFormattingElements.Count - 1;
        Element entry = activeFormattingElements[i];

        if (entry == null || openElements.Contains(entry))
            return;

        while (i > 0)
        {
            entry = activeFormattingElements[--i];
            if (entry == null || openElements.Contains(entry))
            {
                i++;
                break;
            }
        }

        for (; i < activeFormattingElements.Count; i++)
        {
            Element element = CloneElement(activeFormattingElements[i]);
            PushElement(element);
            activeFormattingElements[i] = element;
        }
    }

    /// <summary>
    /// Each error goes to tokenizer.abs together with the token's owner. No error stops the parse,
    /// so every handler continues after reporting.
    /// </summary>
    private void ReportError(ParseErrorCode error, Token token)
    {
        tokenizer.abs(error, token.GetOwner());
    }

    #endregion
}
