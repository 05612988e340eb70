/*
 * Builds a DOM tree from tokens read from an HtmlTokenizer, either as a whole document through
 * Open or as a list of fragment nodes through Enumerate. Both entry points reset the parse state,
 * then loop: they read one token at a time and pass it to ProcessToken, which hands it to the
 * current insertion-mode rule object or, when the adjusted current node is outside the MarkerKey1
 * namespace, to RuleBase.RuleInstance24. Those rule objects call back into the public helpers
 * here. The helpers create and insert nodes, push and pop the stack of open elements, keep the
 * list of active formatting elements (null entries act as markers), test scopes and switch
 * insertion modes. The loop stops when Reset clears the running flag, or in Open when cancellation
 * throws, and the tokenizer's reader is released afterward.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

internal sealed class HtmlTreeBuilder : ReportingBase
{
    /// <summary>
    /// Three-way answer from a classifier passed to SearchScope: None keeps walking the open
    /// elements, True ends the search as found, and Stop ends it as not found.
    /// </summary>
    private enum TriState
    {
        None = 0,
        True = 1,
        Stop = 2
    }

    /// <summary>
    /// Replaced with a new tokenizer on each Open and Enumerate call; Reset leaves it alone.
    /// </summary>
    private HtmlTokenizer tokenizer;
    private Element6 headElement;
    private Element6 formElement;
    /// <summary>
    /// Set at the start of every ProcessToken call, so RaiseParseError, ReprocessWithState and the
    /// fallback in AdoptionAgencyAlgorithm all refer to the token now being handled.
    /// </summary>
    private HtmlToken currentToken;
    /// <summary>
    /// Rule object whose Matches handles each token while the adjusted current node is null or in
    /// the MarkerKey1 namespace.
    /// </summary>
    private RuleBase insertionMode;
    /// <summary>
    /// A single slot: a second SaveInsertionMode overwrites the first, so only one level of saved
    /// mode can be restored.
    /// </summary>
    private RuleBase originalInsertionMode;
    private bool framesetOk;
    /// <summary>
    /// Stack of open elements; InsertNode and PushOpenElement push onto it, and its Peek result is
    /// the current node that insertion locations start from.
    /// </summary>
    private FrameStack openElements;
    private TemplateModeStack templateModes;
    /// <summary>
    /// Null entries are markers. AddActiveFormattingElement and FindActiveFormattingElement stop at
    /// the first one, and ClearActiveFormattingToMarker removes entries up to and including it.
    /// </summary>
    private ActiveFormattingList activeFormattingElements;
    /// <summary>
    /// Replaced by a fresh buffer on each CreatePendingTableText call; rule objects read it back
    /// through PendingTableText.
    /// </summary>
    private PendingTextBuffer pendingTableText;
    /// <summary>
    /// When true, GetInsertionLocationFor redirects insertions aimed at any of five element names
    /// away from that target.
    /// </summary>
    private bool fosterParenting;
    /// <summary>
    /// Set only by Enumerate; AdjustedCurrentNode and ResetInsertionMode(true) use it in place of
    /// the fragment root.
    /// </summary>
    private Element6 contextElement;
    private bool fragmentParsing;
    /// <summary>
    /// Loop flag for Open and Enumerate; Reset clears it, and the loop then ends after the token
    /// being processed.
    /// </summary>
    private bool running;
    private readonly ObjectPools atomTable;
    /// <summary>
    /// Name table through which element names, attribute names and attribute values are created, so
    /// equal names share entries.
    /// </summary>
    internal readonly NameTable5 nameTable;

    /// <summary>
    /// Names that end every general scope search as not found; HasElementInScope checks them after
    /// the target test.
    /// </summary>
    private readonly Func<NullableText, bool> scopeBoundaryTest = (NullableText name) =>
    {
        return Config2.ActionKeys.aixe.Equals(name) || Config2.ActionKeys.ActionKey080.Equals(name) || Config2.ActionKeys.ActionKey107.Equals(name);
    };

    /// <summary>
    /// Extra boundary name added for table scope on top of scopeBoundaryTest.
    /// </summary>
    private readonly Func<NullableText, bool> tableScopeTest = (NullableText name) =>
    {
        return Config2.ActionKeys.ajas.Equals(name);
    };

    /// <summary>
    /// Two extra boundary names added for button scope on top of scopeBoundaryTest.
    /// </summary>
    private readonly Func<NullableText, bool> buttonScopeTest = (NullableText name) =>
    {
        return Config2.ActionKeys.ActionKey026.Equals(name) || Config2.ActionKeys.ActionKey027.Equals(name);
    };

    /// <summary>
    /// Boundary used by the IsElementNameInScope family; it holds the same three names as
    /// scopeBoundaryTest.
    /// </summary>
    private readonly Func<NullableText, bool> nameScopeBoundaryTest = (NullableText name) =>
    {
        return Config2.ActionKeys.aixe.Equals(name) || Config2.ActionKeys.ActionKey080.Equals(name) || Config2.ActionKeys.ActionKey107.Equals(name);
    };

    /// <summary>
    /// Target test, not a boundary: HasListItemScope reports true when any of these three names is
    /// reached before a boundary.
    /// </summary>
    private readonly Func<NullableText, bool> listItemScopeTest = (NullableText name) =>
    {
        return Config2.ActionKeys.ActionKey084.Equals(name) || Config2.ActionKeys.ajak.Equals(name) || Config2.ActionKeys.ajal.Equals(name);
    };

    /// <summary>
    /// Target test for HasDefaultScope, which looks for either of two names.
    /// </summary>
    private readonly Func<NullableText, bool> defaultScopeTest = (NullableText name) =>
    {
        return Config2.ActionKeys.ajan.Equals(name) || Config2.ActionKeys.ActionKey089.Equals(name);
    };

    /// <summary>
    /// Target test for HasSelectScope, which looks for any of six names.
    /// </summary>
    private readonly Func<NullableText, bool> selectScopeTest = (NullableText name) =>
    {
        return Config2.ActionKeys.ActionKey013.Equals(name) || Config2.ActionKeys.ActionKey014.Equals(name) || Config2.ActionKeys.aixs.Equals(name) || Config2.ActionKeys.aixt.Equals(name) || Config2.ActionKeys.ActionKey017.Equals(name) || Config2.ActionKeys.ActionKey018.Equals(name);
    };

    /// <summary>
    /// Whole-document parse. The open stack, template mode stack and formatting list are replaced
    /// and the mode is set to RuleInstance01. The head and form elements, frameset flag and saved
    /// mode are not reset here.
    /// </summary>
    public override DomDocument Open(ITextSource source, CancellationToken cancellationToken)
    {
        LoggerExtensions.LogBegin(Context.dzpi());
        openElements = new FrameStack();
        templateModes = new TemplateModeStack();
        activeFormattingElements = new ActiveFormattingList();
        insertionMode = RuleBase.RuleInstance01;
        tokenizer = new HtmlTokenizer(source, GetAtomTable(), GetLogger());
        running = true;
        // For the two content types ajle and Token11, a token built from ActionKey024 is processed
        // before any input and the tokenizer is switched to PlainText, so the rest of the source
        // is read as plain text.
        if (Config2.Tokens.ajle.Equals((MediaType)Context.ActiveDocument.ContentType) || Config2.Tokens.Token11.Equals((MediaType)Context.ActiveDocument.ContentType))
        {
            ProcessToken(HtmlToken.bdqo(GetAtomTable(), Config2.ActionKeys.ActionKey024));
            GetTokenizer().SetState(TokenizerState.PlainText);
        }
        try
        {
            while (running)
            {
                // Cancellation is checked once per token, before the next token is read. Before the
                // exception is thrown, the history queue is put into draining, the selection state is
                // updated, and the queue is cleared and resumed, so the session is left usable. On
                // this path LogEnd is never reached.
                if (cancellationToken.IsCancellationRequested)
                {
                    LoggerExtensions.LogReset(Context.dzpi());
                    WorkQueue2 queue = Context.GetHistoryManager();
                    queue.StartDraining();
                    Context.GetSelectionState().gmyb();
                    queue.ClearQueue();
                    queue.Resume();
                    cancellationToken.ThrowIfCancellationRequested();
                }
                // The token is read and handled in one step. A rule that calls Reset during
                // ProcessToken makes this the last iteration.
                HtmlToken token = tokenizer.NextToken();
                ProcessToken(token);
            }
            // Reached only on normal exit; an exception from a rule or from cancellation skips it.
            LoggerExtensions.LogEnd(Context.dzpi());
        }
        finally
        {
            // Runs on normal exit, cancellation and any exception, so the reader never stays held
            // after Open returns or throws.
            tokenizer.ReleaseReader();
        }
        // Returns the document built in feta.
        return feta;
    }

    /// <summary>
    /// Fragment parse. It builds into a new document that takes the current document's URI, source,
    /// locator and content type. Nodes are returned as a list of the fragment root's children, or
    /// of the document's children when there is no context element.
    /// </summary>
    public override IEnumerable<Node4> Enumerate(ITextSource source, Element6 context)
    {
        // feta is replaced by the new document, so every node created during this parse belongs to
        // it, and feta still points to it after the method returns.
        DomDocument document = feta.Implementation.__na19871dbac444ed719caf361(feta.DocumentURI, null, null);
        document.SetSource(feta.GetSource());
        if (context != null && context.cthe != null)
        {
            document.SetLocator(context.cthe.GetLocator());
        }
        document.ContentType = feta.ContentType;
        feta = document;
        openElements = new FrameStack();
        activeFormattingElements = new ActiveFormattingList();
        insertionMode = RuleBase.RuleInstance01;
        fragmentParsing = true;
        contextElement = context;
        running = true;
        tokenizer = new HtmlTokenizer(source, atomTable, GetLogger());
        Element6 root = null;
        if (context != null)
        {
            // The context's local name picks the tokenizer's starting state. Two names start in
            // Rcdata and five in Rawtext. ActionKey105 starts in ScriptData, and ActionKey106 does
            // too but only when IsUnsecured is true (Data otherwise). ActionKey112 starts in
            // PlainText, and any other name in Data.
            NullableText localName = context.GetQualifiedName().Data().axcw;
            if (Config2.ActionKeys.aixg.Equals(localName) || Config2.ActionKeys.ajax.Equals(localName))
            {
                tokenizer.SetState(TokenizerState.Rcdata);
            }
            else if (Config2.ActionKeys.ActionKey070.Equals(localName) || Config2.ActionKeys.ActionKey117.Equals(localName) || Config2.ActionKeys.ActionKey110.Equals(localName) || Config2.ActionKeys.ActionKey007.Equals(localName) || Config2.ActionKeys.ActionKey116.Equals(localName))
            {
                tokenizer.SetState(TokenizerState.Rawtext);
            }
            else if (Config2.ActionKeys.ActionKey105.Equals(localName))
            {
                tokenizer.SetState(TokenizerState.ScriptData);
            }
            else if (Config2.ActionKeys.ActionKey106.Equals(localName))
            {
                tokenizer.SetState(IsUnsecured() ? TokenizerState.ScriptData : TokenizerState.Data);
            }
            else if (Config2.ActionKeys.ActionKey112.Equals(localName))
            {
                tokenizer.SetState(TokenizerState.PlainText);
            }
            else
            {
                tokenizer.SetState(TokenizerState.Data);
            }
            // The fragment root is an aixe element in the context's namespace. It is appended to
            // the new document and becomes the only open element, so AdjustedCurrentNode reports
            // the context element for as long as just this root is open.
            root = feta.CreateElementNS(context.NamespaceURI, Config2.ActionKeys.aixe.GetText());
            feta.AppendChild(root);
            openElements.Push(root);
            // A context implementing IContentHolder starts the template mode stack with
            // RuleInstance18, which ResetInsertionMode can then pick up through
            // GetTemplateInsertionMode.
            if (context is IContentHolder)
            {
                TemplateInsertionModes().Push(RuleBase.RuleInstance18);
            }
            // Passing true makes ResetInsertionMode examine the context element where it would
            // otherwise look at the fragment root.
            ResetInsertionMode(true);
            // Walks from the context up through its Element6 ancestors. The first IElementHost
            // found becomes the form element, and the walk stops at the first parent that is not
            // an Element6.
            for (Element6 element = context; element != null; element = element.ParentNode as Element6)
            {
                if (element is IElementHost)
                {
                    SetFormElement(element);
                    break;
                }
            }
        }
        // Unlike Open, this loop has no cancellation check and no finally, so the reader is
        // released only when the loop ends normally.
        while (running)
        {
            HtmlToken token = tokenizer.NextToken();
            ProcessToken(token);
        }
        tokenizer.ReleaseReader();
        // ToList takes a snapshot of the child list at this moment.
        return Node4.NodeAccess.GetChildNodeList(context != null ? root : feta).ToList<Node4>();
    }

    /// <summary>
    /// Dispatches one token. It returns whatever the chosen rule's Matches returns. A null adjusted
    /// current node, or one in the MarkerKey1 namespace, goes to the current insertion mode. Any
    /// other namespace goes to RuleInstance24, whatever the insertion mode is.
    /// </summary>
    public bool ProcessToken(HtmlToken token)
    {
        currentToken = token;
        Element6 adjustedCurrent = AdjustedCurrentNode();
        if (adjustedCurrent == null || Config2.MarkerKeys.MarkerKey1.EqualsText(adjustedCurrent.NamespaceURI))
        {
            return insertionMode.Matches(token, this);
        }
        return RuleBase.RuleInstance24.Matches(token, this);
    }

    /// <summary>
    /// Creates an attribute-less element in the MarkerKey1 namespace, attaches it at the current
    /// insertion location and makes it the current node.
    /// </summary>
    public Element6 CreateAndInsertElement(string name)
    {
        Element6 element = CreateHtmlElement(name);
        InsertNode(element);
        return element;
    }

    /// <summary>
    /// No prefix is given, and the namespace is the text of MarkerKey1; the DOM factory of feta
    /// builds the element.
    /// </summary>
    private Element6 CreateHtmlElement(string name)
    {
        QualifiedName qualifiedName = QualifiedName.Create(name, null, Config2.MarkerKeys.MarkerKey1.GetText(), nameTable);
        return feta.GetDomFactory().__nc8cbd8daa12c0249944d955f(qualifiedName, feta);
    }

    public Element6 InsertElementForTag(NullableText name)
    {
        return CreateAndInsertElement(name.GetText());
    }

    /// <summary>
    /// Creates a comment node from the token's bdsk text, copies the token's bdsi flag onto it, and
    /// places it at the current insertion location, honoring foster parenting. Unlike InsertNode,
    /// it is not pushed onto the open stack.
    /// </summary>
    public Node4 InsertCharacter(HtmlToken.CommentToken token)
    {
        CommentNode2 comment = feta.CreateComment(token.bdsk());
        comment.SetFlagged(token.bdsi);
        NodePair5 location = GetInsertionLocation();
        if (location.GetSecond() == null)
        {
            location.GetFirst().AppendChild(comment);
        }
        else
        {
            location.GetFirst().InsertBefore(comment, location.GetSecond());
        }
        return comment;
    }

    /// <summary>
    /// Appends directly under the given parent, skipping GetInsertionLocation and therefore foster
    /// parenting.
    /// </summary>
    public Node4 InsertCharacterUnder(HtmlToken.CommentToken token, Node4 parent)
    {
        CommentNode2 comment = feta.CreateComment(token.bdsk());
        comment.SetFlagged(token.bdsi);
        parent.AppendChild(comment);
        return comment;
    }

    /// <summary>
    /// Appends the comment as a child of the document node itself.
    /// </summary>
    public Node4 AppendCharacter(HtmlToken.CommentToken token)
    {
        CommentNode2 comment = feta.CreateComment(token.bdsk());
        comment.SetFlagged(token.bdsi);
        feta.AppendChild(comment);
        return comment;
    }

    /// <summary>
    /// Nothing is inserted when the location is the document node (nodeType 9). When appending at
    /// the end, text merges into the parent's last child when that child is a text node (nodeType
    /// 3). Otherwise a new text node is created.
    /// </summary>
    public void InsertComment(HtmlToken.CharacterToken token)
    {
        // The location is computed once, so the document-node check and the merge test both use
        // the same parent.
        NodePair5 location = GetInsertionLocation();
        if (location.GetFirst().NodeType == 9)
        {
            return;
        }
        if (location.GetSecond() == null && location.GetFirst().LastChild != null && location.GetFirst().LastChild.NodeType == 3)
        {
            ((TextNode5)location.GetFirst().LastChild).__n1d4f4ca3a95a71eedb6125e5(token.bdsd());
            return;
        }
        // When the location has a reference child, a new text node is always made and inserted
        // before that child, even if the node just before it is text.
        CharacterDataNode text = feta.CreateTextNode(token.bdsd());
        if (location.GetSecond() == null)
        {
            location.GetFirst().AppendChild(text);
        }
        else
        {
            location.GetFirst().InsertBefore(text, location.GetSecond());
        }
    }

    /// <summary>
    /// Builds an element in the given namespace from a start tag. Each attribute name and value is
    /// copied out of the token's buffers into qualified names and keys. The keys are grouped into
    /// an ItemSet5 that becomes the element's attribute list, and then one change notification is
    /// sent per attribute.
    /// </summary>
    public Element6 CreateElementWithNamespace(HtmlToken.StartTagToken token, string namespaceUri)
    {
        QualifiedName qualifiedName = QualifiedName.Create(token.bdrk(), null, namespaceUri, nameTable);
        Element6 element = feta.GetDomFactory().__nc8cbd8daa12c0249944d955f(qualifiedName, feta);
        // Pooled list used only while the attribute set is built; ReturnList hands it back just
        // before the element is returned.
        List<LookupKey2> attributes = ListPool.RentList();
        foreach (HtmlToken.EndTagToken2.PooledStack attribute in token.bdrj)
        {
            qualifiedName = QualifiedName.Create(attribute.bdrv.ToString(), nameTable);
            // The value buffer is converted to a string and passed through nameTable.crit before
            // it goes into the key.
            NullableText value = nameTable.crit(attribute.bdrw.ToString());
            LookupKey2 key = LookupKey2.Create(qualifiedName, value, nameTable);
            attributes.Add(key);
        }
        // The set's Value is used whether or not HasValue is set. HasValue only chooses which
        // ChangeContext (3 or 2) the notifications carry.
        OptionalValue2<ItemSet5> created = ItemSet5.Create(attributes, nameTable);
        ItemSet5 attributeSet = created.Value;
        element.SetAttributeList(attributeSet);
        int count = attributes.Count;
        if (count != 0)
        {
            // Notifications happen only when there is at least one attribute. Each one reads the
            // item back from the built set by index and reports null as the previous value.
            ChangeContext changeContext = (ChangeContext)(created.HasValue ? 3 : 2);
            for (int i = 0; i < count; i++)
            {
                LookupKey2 item = attributeSet.GetItem(i);
                Element6.NotifyAttributeChange(element, item, null, item.GetQualifier(), changeContext);
            }
        }
        ListPool.ReturnList(attributes);
        return element;
    }

    /// <summary>
    /// Same attribute handling as CreateElementWithNamespace, but the element is always made
    /// through CreateHtmlElement in the MarkerKey1 namespace; a change to one copy of this logic
    /// should be made in both.
    /// </summary>
    public Element6 CreateElement(HtmlToken.StartTagToken token)
    {
        Element6 element = CreateHtmlElement(token.bdrk());
        List<LookupKey2> attributes = ListPool.RentList();
        foreach (HtmlToken.EndTagToken2.PooledStack attribute in token.bdrj)
        {
            QualifiedName qualifiedName = QualifiedName.Create(attribute.bdrv.ToString(), nameTable);
            NullableText value = nameTable.crit(attribute.bdrw.ToString());
            LookupKey2 key = LookupKey2.Create(qualifiedName, value, nameTable);
            attributes.Add(key);
        }
        OptionalValue2<ItemSet5> created = ItemSet5.Create(attributes, nameTable);
        ItemSet5 attributeSet = created.Value;
        element.SetAttributeList(attributeSet);
        int count = attributes.Count;
        if (count != 0)
        {
            ChangeContext changeContext = (ChangeContext)(created.HasValue ? 3 : 2);
            for (int i = 0; i < count; i++)
            {
                LookupKey2 item = attributeSet.GetItem(i);
                Element6.NotifyAttributeChange(element, item, null, item.GetQualifier(), changeContext);
            }
        }
        ListPool.ReturnList(attributes);
        return element;
    }

    public Element6 InsertElement(HtmlToken.StartTagToken token)
    {
        Element6 element = CreateElement(token);
        InsertNode(element);
        return element;
    }

    public Element6 InsertElementWithNamespace(HtmlToken.StartTagToken token, string namespaceUri)
    {
        Element6 element = CreateElementWithNamespace(token, namespaceUri);
        InsertNode(element);
        return element;
    }

    /// <summary>
    /// The insertion location is found before the push. Pushing first would make the new element
    /// the current node and the target of its own insertion.
    /// </summary>
    public Element6 InsertNode(Element6 element)
    {
        NodePair5 location = GetInsertionLocation();
        if (location.GetSecond() == null)
        {
            location.GetFirst().AppendChild(element);
        }
        else
        {
            location.GetFirst().InsertBefore(element, location.GetSecond());
        }
        openElements.Push(element);
        return element;
    }

    public void PushOpenElement(Element6 element)
    {
        openElements.Push(element);
    }

    public Element6 PopOpenElement()
    {
        return openElements.Pop();
    }

    internal FrameStack OpenElements()
    {
        return openElements;
    }

    /// <summary>
    /// Pops elements one by one until it pops one whose local name is in names. That element is
    /// popped as well, and the result is true. Example: with open elements A, B, C (C on top) and
    /// names {A}, it pops C, B and A. With no match it empties the stack and returns false.
    /// </summary>
    public bool OpenStackContainsAny(NullableText[] names)
    {
        while (openElements.GetCount() > 0)
        {
            NullableText name = openElements.Pop().GetQualifiedName().Data().axcw;
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i].Equals(name))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Pops until the given element itself, compared by reference, has been popped; it empties the
    /// stack and returns false when the element is not open.
    /// </summary>
    public bool StackContainsElement(Element6 element)
    {
        while (openElements.GetCount() > 0)
        {
            Element6 popped = openElements.Pop();
            if (popped == element)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Pops until the top element's local name is in names. It leaves that element in place and
    /// returns true, or empties the stack and returns false.
    /// </summary>
    public bool PopUntilNamed(NullableText[] names)
    {
        while (openElements.GetCount() > 0)
        {
            NullableText name = openElements.Peek().GetQualifiedName().Data().axcw;
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i].Equals(name))
                {
                    return true;
                }
            }
            openElements.Pop();
        }
        return false;
    }

    /// <summary>
    /// Pops until the top element is in the MarkerKey1 namespace. It leaves that element on the
    /// stack and returns true, or empties the stack and returns false.
    /// </summary>
    public bool HasForeignElementOpen()
    {
        while (openElements.GetCount() > 0)
        {
            Element6 element = openElements.Peek();
            if (Config2.MarkerKeys.MarkerKey1.EqualsText(element.NamespaceURI))
            {
                return true;
            }
            openElements.Pop();
        }
        return false;
    }

    internal Element6 CurrentNode()
    {
        return openElements.Peek();
    }

    /// <summary>
    /// During a fragment parse with only the fragment root open, the context element stands in for
    /// the current node. This makes ProcessToken choose its rule by the context's namespace.
    /// </summary>
    internal Element6 AdjustedCurrentNode()
    {
        if (OpenElements().GetCount() == 1 && IsFragmentParsing())
        {
            return contextElement;
        }
        return CurrentNode();
    }

    internal HtmlTokenizer GetTokenizer()
    {
        return tokenizer;
    }

    public void SetInsertionMode(RuleBase mode)
    {
        insertionMode = mode;
    }

    /// <summary>
    /// Paired with RestoreInsertionMode; ReprocessWithState saves before switching to
    /// RuleInstance08 so the earlier mode can be restored afterward.
    /// </summary>
    public void SaveInsertionMode()
    {
        originalInsertionMode = insertionMode;
    }

    public void RestoreInsertionMode()
    {
        insertionMode = originalInsertionMode;
    }

    internal bool IsFramesetOk()
    {
        return framesetOk;
    }

    internal void SetFramesetOk(bool value)
    {
        framesetOk = value;
    }

    internal Element6 GetHeadElement()
    {
        return headElement;
    }

    internal void SetHeadElement(Element6 element)
    {
        headElement = element;
    }

    internal Element6 GetFormElement()
    {
        return formElement;
    }

    internal void SetFormElement(Element6 element)
    {
        formElement = element;
    }

    internal RuleBase GetInsertionMode()
    {
        return insertionMode;
    }

    public bool HasElementInScope(NullableText tagName)
    {
        // The tag name is compared with each open element's local name, and scopeBoundaryTest
        // stops the search.
        return HasElementInScope((NullableText name) => tagName.Equals(name));
    }

    private bool HasElementInScope(Func<NullableText, bool> target)
    {
        return SearchScope((NullableText name) => target(name) ? TriState.True : scopeBoundaryTest(name) ? TriState.Stop : TriState.None);
    }

    /// <summary>
    /// The target test runs first, so a name that is both target and boundary counts as found.
    /// Example: if the open elements are searched for ajas in table scope, reaching ajas yields
    /// True before tableScopeTest can yield Stop.
    /// </summary>
    private bool HasElementInScope(Func<NullableText, bool> target, Func<NullableText, bool> boundary)
    {
        return SearchScope((NullableText name) => target(name) ? TriState.True : scopeBoundaryTest(name) ? TriState.Stop : boundary(name) ? TriState.Stop : TriState.None);
    }

    public bool HasElementInTableScope(NullableText tagName)
    {
        return HasElementInScope((NullableText name) => tagName.Equals(name), tableScopeTest);
    }

    /// <summary>
    /// True when any of the three list-item names is open before a name from nameScopeBoundaryTest
    /// is reached.
    /// </summary>
    public bool HasListItemScope()
    {
        return IsElementNameInScope(listItemScopeTest);
    }

    public bool HasSelectScope()
    {
        return IsElementNameInScope(selectScopeTest);
    }

    public bool HasDefaultScope()
    {
        return IsElementNameInScope(defaultScopeTest);
    }

    public bool IsElementNameInScope(NullableText tagName)
    {
        return IsElementNameInScope((NullableText name) => tagName.Equals(name));
    }

    private bool IsElementNameInScope(Func<NullableText, bool> target)
    {
        return SearchScope((NullableText name) => target(name) ? TriState.True : nameScopeBoundaryTest(name) ? TriState.Stop : TriState.None);
    }

    public bool HasElementInButtonScope(NullableText tagName)
    {
        return HasElementInScope((NullableText name) => tagName.Equals(name), buttonScopeTest);
    }

    /// <summary>
    /// True when any open element is named ajat; no boundary ends this search early.
    /// </summary>
    public bool HasSpecialScopeBoundary()
    {
        return SearchScope((NullableText name) => Config2.ActionKeys.ajat.Equals(name) ? TriState.True : TriState.None);
    }

    /// <summary>
    /// Walks the open elements in FrameStack's enumeration order, and the first non-None answer
    /// decides. An empty stack, or one where every name answers None, gives false.
    /// </summary>
    private bool SearchScope(Func<NullableText, TriState> classify)
    {
        foreach (Element6 item in OpenElements())
        {
            TriState state = classify(item.GetQualifiedName().Data().axcw);
            if (state == TriState.True)
            {
                return true;
            }
            if (state == TriState.Stop)
            {
                return false;
            }
        }
        return false;
    }

    /// <summary>
    /// Fixed membership test on the local name. AdoptionAgencyAlgorithm uses it to choose the
    /// furthest block.
    /// </summary>
    public bool IsSpecialElement(Element6 element)
    {
        NullableText name = element.GetQualifiedName().Data().axcw;
        if (Config2.ActionKeys.aixy.Equals(name) || Config2.ActionKeys.ActionKey121.Equals(name) || Config2.ActionKeys.ActionKey079.Equals(name) || Config2.ActionKeys.aixm.Equals(name) || Config2.ActionKeys.aixp.Equals(name) || Config2.ActionKeys.ActionKey004.Equals(name) || Config2.ActionKeys.ActionKey122.Equals(name) || Config2.ActionKeys.ActionKey123.Equals(name) || Config2.ActionKeys.ActionKey025.Equals(name) || Config2.ActionKeys.ActionKey008.Equals(name) || Config2.ActionKeys.ActionKey065.Equals(name) || Config2.ActionKeys.ajas.Equals(name) || Config2.ActionKeys.ajag.Equals(name) || Config2.ActionKeys.ActionKey124.Equals(name) || Config2.ActionKeys.ActionKey083.Equals(name) || Config2.ActionKeys.ActionKey082.Equals(name) || Config2.ActionKeys.ActionKey125.Equals(name) || Config2.ActionKeys.ActionKey031.Equals(name) || Config2.ActionKeys.ActionKey126.Equals(name) || Config2.ActionKeys.ActionKey127.Equals(name) || Config2.ActionKeys.ActionKey034.Equals(name) || Config2.ActionKeys.ActionKey029.Equals(name) || Config2.ActionKeys.ActionKey030.Equals(name) || Config2.ActionKeys.ActionKey071.Equals(name) || Config2.ActionKeys.ActionKey103.Equals(name) || Config2.ActionKeys.ActionKey033.Equals(name) || Config2.ActionKeys.ActionKey032.Equals(name) || Config2.ActionKeys.aixx.Equals(name) || Config2.ActionKeys.ajap.Equals(name) || Config2.ActionKeys.ActionKey128.Equals(name) || Config2.ActionKeys.ActionKey109.Equals(name) || Config2.ActionKeys.ActionKey013.Equals(name) || Config2.ActionKeys.ActionKey014.Equals(name) || Config2.ActionKeys.aixs.Equals(name) || Config2.ActionKeys.aixt.Equals(name) || Config2.ActionKeys.ActionKey017.Equals(name) || Config2.ActionKeys.ActionKey018.Equals(name) || Config2.ActionKeys.ActionKey002.Equals(name) || Config2.ActionKeys.ActionKey019.Equals(name) || Config2.ActionKeys.ActionKey129.Equals(name) || Config2.ActionKeys.ActionKey023.Equals(name) || Config2.ActionKeys.aixe.Equals(name) || Config2.ActionKeys.ActionKey070.Equals(name) || Config2.ActionKeys.ActionKey069.Equals(name) || Config2.ActionKeys.ajar.Equals(name) || Config2.ActionKeys.ActionKey115.Equals(name) || Config2.ActionKeys.ActionKey028.Equals(name) || Config2.ActionKeys.aixi.Equals(name) || Config2.ActionKeys.ActionKey130.Equals(name) || Config2.ActionKeys.ajce.Equals(name) || Config2.ActionKeys.ActionKey132.Equals(name) || Config2.ActionKeys.ActionKey006.Equals(name) || Config2.ActionKeys.ActionKey011.Equals(name) || Config2.ActionKeys.ActionKey117.Equals(name) || Config2.ActionKeys.ActionKey110.Equals(name) || Config2.ActionKeys.ActionKey106.Equals(name) || Config2.ActionKeys.aizx.Equals(name) || Config2.ActionKeys.ActionKey026.Equals(name) || Config2.ActionKeys.ActionKey022.Equals(name) || Config2.ActionKeys.aizy.Equals(name) || Config2.ActionKeys.ActionKey112.Equals(name) || Config2.ActionKeys.ActionKey024.Equals(name) || Config2.ActionKeys.ActionKey105.Equals(name) || Config2.ActionKeys.ActionKey010.Equals(name) || Config2.ActionKeys.ajat.Equals(name) || Config2.ActionKeys.ActionKey007.Equals(name) || Config2.ActionKeys.ActionKey133.Equals(name) || Config2.ActionKeys.ActionKey080.Equals(name) || Config2.ActionKeys.ActionKey084.Equals(name) || Config2.ActionKeys.ajan.Equals(name) || Config2.ActionKeys.ActionKey107.Equals(name) || Config2.ActionKeys.ajax.Equals(name) || Config2.ActionKeys.ajal.Equals(name) || Config2.ActionKeys.ActionKey089.Equals(name) || Config2.ActionKeys.ajak.Equals(name) || Config2.ActionKeys.aixg.Equals(name) || Config2.ActionKeys.ajam.Equals(name) || Config2.ActionKeys.ActionKey027.Equals(name) || Config2.ActionKeys.aizr.Equals(name) || Config2.ActionKeys.ActionKey116.Equals(name))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks the entries in euaf's order up to the first marker, counting those with the same name
    /// and attributes as the new element. When the count reaches three, that third match is removed
    /// before the new element is appended. Example: with three equal entries already present, two
    /// stay and the new one makes three.
    /// </summary>
    public void AddActiveFormattingElement(Element6 element)
    {
        int matches = 0;
        IEnumerator<Element6> enumerator = activeFormattingElements.euaf();
        while (enumerator.MoveNext())
        {
            Element6 item = enumerator.Current;
            if (item == null)
            {
                break;
            }
            if (HaveSameAttributes(element, item))
            {
                matches++;
            }
            if (matches == 3)
            {
                activeFormattingElements.Remove(item);
                break;
            }
        }
        activeFormattingElements.Add(element);
    }

    private bool HaveSameAttributes(Element6 first, Element6 second)
    {
        // Names are compared by their axcy part first. Attributes are then matched by lookup
        // rather than position, so the same attributes in a different order still compare equal.
        if (!first.GetQualifiedName().Data().axcy.Equals(second.GetQualifiedName().Data().axcy))
        {
            return false;
        }
        ItemSet5 firstAttributes = first.GetAttributeList();
        ItemSet5 secondAttributes = second.GetAttributeList();
        if (firstAttributes.HasItems() != secondAttributes.HasItems())
        {
            return false;
        }
        if (firstAttributes.Count() != secondAttributes.Count())
        {
            return false;
        }
        int count = firstAttributes.Count();
        for (int i = 0; i < count; i++)
        {
            LookupKey2 firstAttribute = firstAttributes.GetItem(i);
            // Each attribute of the first element is looked up in the second by its GetScope
            // value, and the values must match by their GetQualifier results.
            LookupKey2 secondAttribute = secondAttributes.FindByRef(firstAttribute.GetScope());
            if (secondAttribute == null)
            {
                return false;
            }
            if (!firstAttribute.GetQualifier().Equals(secondAttribute.GetQualifier()))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Re-opens formatting elements that are in the list but no longer on the open stack. It walks
    /// back from the last entry to just after the nearest marker or open entry, then recreates each
    /// entry from there to the end, replacing each list entry with its new open copy.
    /// </summary>
    public void ReconstructActiveFormattingElements()
    {
        if (activeFormattingElements.Count == 0)
        {
            return;
        }
        Element6 entry = activeFormattingElements.euag();
        // The entry returned by euag is checked first. If it is a marker or still open, nothing
        // needs rebuilding.
        if (entry == null || IsOpenElement(entry))
        {
            return;
        }
        // Example: for entries b, i with neither open, index starts at 1 and reads b at index 0.
        // The next pass sees index 0 and stops with atStart set.
        int index = activeFormattingElements.Count - 1;
        bool atStart = false;
        do
        {
            if (index == 0)
            {
                atStart = true;
                break;
            }
            entry = activeFormattingElements[--index];
        }
        while (entry != null && !IsOpenElement(entry));
        // atStart skips the first increment so the entry at index 0 is itself rebuilt. In the
        // example, b at index 0 is recreated, then index moves to 1 and i is recreated, which ends
        // the loop.
        do
        {
            if (!atStart)
            {
                entry = activeFormattingElements[++index];
            }
            atStart = false;
            // The copy is inserted and pushed through InsertElementForTag using the entry's axda
            // name, takes the old entry's attribute list, and replaces that entry in the same
            // slot.
            Element6 element = InsertElementForTag(entry.GetQualifiedName().Data().axda);
            ItemSet5 attributes = entry.GetAttributeList();
            element.SetAttributeList(attributes);
            activeFormattingElements[index] = element;
        }
        while (index != activeFormattingElements.Count - 1);
    }

    public void ClearActiveFormattingToMarker()
    {
        // Each step removes the entry at the position the enumerator reports through GetRemaining;
        // the loop stops right after a null marker has been removed.
        ListEnumerator<Element6> enumerator = (ListEnumerator<Element6>)activeFormattingElements.euaf();
        while (enumerator.MoveNext())
        {
            Element6 current = enumerator.Current;
            activeFormattingElements.RemoveAt(enumerator.GetRemaining());
            if (current == null)
            {
                break;
            }
        }
    }

    public bool RemoveActiveFormattingElement(Element6 element)
    {
        return activeFormattingElements.Remove(element);
    }

    /// <summary>
    /// Compares by reference and scans past markers, unlike FindActiveFormattingElement.
    /// </summary>
    public bool IsActiveFormattingElement(Element6 element)
    {
        IEnumerator<Element6> enumerator = activeFormattingElements.euaf();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current == element)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first entry with the given local name found before the first marker in euaf's
    /// order, or null when none is found.
    /// </summary>
    public Element6 FindActiveFormattingElement(NullableText name)
    {
        IEnumerator<Element6> enumerator = activeFormattingElements.euaf();
        while (enumerator.MoveNext())
        {
            Element6 current = enumerator.Current;
            if (current == null)
            {
                break;
            }
            if (current.GetQualifiedName().Data().axcw.Equals(name))
            {
                return current;
            }
        }
        return null;
    }

    /// <summary>
    /// Appends a null marker that bounds later searches and clears of the formatting list.
    /// </summary>
    public void InsertFormattingMarker()
    {
        activeFormattingElements.Add(null);
    }

    public bool IsOpenElementNamed(NullableText name)
    {
        using (IEnumerator<Element6> enumerator = openElements.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.GetQualifiedName().Data().axcw.Equals(name))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsOpenElement(Element6 element)
    {
        using (IEnumerator<Element6> enumerator = openElements.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                if (enumerator.Current == element)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Pops while the current node has one of eight local names. It stops early when the current
    /// node has the exception name; a null exception exempts nothing.
    /// </summary>
    public void GenerateImpliedEndTags(NullableText exception)
    {
        while ((exception == null || !CurrentNode().IsLocalName(exception)) && (CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey031) || CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey030) || CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey028) || CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey097) || CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey096) || CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey022) || CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey061) || CurrentNode().IsLocalName(Config2.ActionKeys.aizk)))
        {
            PopOpenElement();
        }
    }

    /// <summary>
    /// Implied end tags are generated while ActionKey022 is spared. An error is logged if the
    /// current node is not ActionKey022, and then elements are popped through the nearest
    /// ActionKey022 element.
    /// </summary>
    public void CloseParagraphElement()
    {
        GenerateImpliedEndTags(Config2.ActionKeys.ActionKey022);
        if (!CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey022))
        {
            RaiseParseError(insertionMode);
        }
        OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ActionKey022 });
    }

    public void GenerateImpliedEndTags()
    {
        GenerateImpliedEndTags(null);
    }

    /// <summary>
    /// Handles an end tag for a formatting element. When the current node already has that name, it
    /// is popped and dropped from the formatting list, and the method returns false. Otherwise up
    /// to eight rounds restructure the tree around the matching formatting element. The method
    /// returns true, returns false when that element is not in scope, or returns what the insertion
    /// mode's fallback gives.
    /// </summary>
    public bool AdoptionAgencyAlgorithm(NullableText tagName)
    {
        if (CurrentNode().IsLocalName(tagName))
        {
            Element6 current = CurrentNode();
            // StackContainsElement pops through the current node, which is just this element.
            StackContainsElement(current);
            if (IsActiveFormattingElement(current))
            {
                RemoveActiveFormattingElement(current);
            }
            return false;
        }
        int outerCount = 0;
        while (outerCount < 8)
        {
            outerCount++;
            // With no such formatting element before a marker, the insertion mode's fallback
            // handles the current token instead.
            Element6 formattingElement = FindActiveFormattingElement(tagName);
            if (formattingElement == null)
            {
                return insertionMode.__n89aeeed1e5f6f185fdfc50ac(currentToken, this);
            }
            // A formatting element that is no longer open is only dropped from the list, with an
            // error logged.
            if (!IsOpenElement(formattingElement))
            {
                RaiseParseError(insertionMode);
                RemoveActiveFormattingElement(formattingElement);
                return true;
            }
            // Out of scope: an error is logged and the method returns false with the tree and both
            // lists unchanged.
            if (!HasElementInScope(formattingElement.GetQualifiedName().Data().axcw))
            {
                RaiseParseError(insertionMode);
                return false;
            }
            if (!CurrentNode().Equals(formattingElement))
            {
                RaiseParseError(insertionMode);
            }
            Element6 furthestBlock = null;
            // The scan starts at the formatting element's own position in the open stack and runs
            // toward the end. The first special element found becomes the furthest block.
            int index = openElements.IndexOf(formattingElement);
            for (int i = index; i < openElements.GetCount(); i++)
            {
                Element6 candidate = openElements[i];
                if (IsSpecialElement(candidate))
                {
                    furthestBlock = candidate;
                    break;
                }
            }
            // With no special element, the stack is popped through the formatting element, the
            // element leaves the list, and the method returns true.
            if (furthestBlock == null)
            {
                StackContainsElement(formattingElement);
                RemoveActiveFormattingElement(formattingElement);
                return true;
            }
            // The open element just before the formatting element becomes the common ancestor.
            Element6 commonAncestor = openElements[index - 1];
            // index now holds the formatting element's slot in the formatting list, which is where
            // its copy is inserted at the end of the round.
            index = activeFormattingElements.IndexOf(formattingElement);
            Element6 node = furthestBlock;
            Element6 lastNode = furthestBlock;
            int innerCount = 0;
            int removedIndex = -1;
            while (true)
            {
                innerCount++;
                // node steps to the element before it in the open stack. If node was removed in
                // the previous pass, the saved removedIndex is used instead because node can no
                // longer be located there.
                if (IsOpenElement(node))
                {
                    node = openElements.Previous(node);
                }
                else if (removedIndex != -1)
                {
                    node = openElements.Previous(removedIndex);
                    removedIndex = -1;
                }
                if (node == formattingElement)
                {
                    break;
                }
                // From the fourth pass on, a node still in the formatting list is first dropped
                // from it, so the next check removes it from the stack as well.
                if (innerCount > 3 && IsActiveFormattingElement(node))
                {
                    RemoveActiveFormattingElement(node);
                }
                // Nodes not in the formatting list are taken off the open stack and skipped, with
                // their former position kept for the next step back.
                if (!IsActiveFormattingElement(node))
                {
                    removedIndex = OpenElements().IndexOf(node);
                    OpenElements().Remove(node);
                    continue;
                }
                // A node still in both lists is replaced by a copy with the same name and
                // attributes. The copy is appended under the common ancestor, takes the node's
                // slot in both lists, and then receives lastNode.
                Element6 clone = feta.CreateElement(node.GetQualifiedName().Data().axda.GetText());
                clone.SetAttributeList(node.GetAttributeList());
                commonAncestor.AppendChild(clone);
                activeFormattingElements[activeFormattingElements.IndexOf(node)] = clone;
                openElements[openElements.IndexOf(node)] = clone;
                node = clone;
                if (lastNode.ParentNode != null)
                {
                    lastNode.ParentNode.RemoveChild(lastNode);
                }
                node.AppendChild(lastNode);
                lastNode = node;
            }
            // The location comes from GetInsertionLocationFor, so foster parenting also applies
            // when the common ancestor has one of the redirected names.
            NodePair5 location = GetInsertionLocationFor(commonAncestor);
            if (location.GetSecond() != null)
            {
                location.GetFirst().InsertBefore(lastNode, location.GetSecond());
            }
            else
            {
                location.GetFirst().AppendChild(lastNode);
            }
            // The new copy of the formatting element takes all of the furthest block's children
            // and then becomes its only child.
            Element6 newElement = feta.CreateElement(formattingElement.GetQualifiedName().Data().axda.GetText());
            newElement.SetAttributeList(formattingElement.GetAttributeList());
            while (furthestBlock.HasChildNodes())
            {
                newElement.AppendChild(furthestBlock.FirstChild);
            }
            furthestBlock.AppendChild(newElement);
            // In the formatting list the copy takes the old element's slot; in the open stack it
            // goes directly after the furthest block.
            RemoveActiveFormattingElement(formattingElement);
            activeFormattingElements.Insert(index, newElement);
            openElements.Remove(formattingElement);
            openElements.Insert(openElements.IndexOf(furthestBlock) + 1, newElement);
        }
        return true;
    }

    public NodePair5 GetInsertionLocation()
    {
        return GetInsertionLocationFor(null);
    }

    /// <summary>
    /// Returns a parent and an optional reference child; a null second part means append. Without
    /// foster parenting the target, or the current node when the target is null, is the parent.
    /// </summary>
    public NodePair5 GetInsertionLocationFor(Element6 overrideTarget)
    {
        Element6 target = overrideTarget ?? CurrentNode();
        Node4 location;
        // Foster parenting applies only when the flag is set and the target has one of five names.
        if (IsFosterParenting() && (target.IsLocalName(Config2.ActionKeys.ActionKey080) || target.IsLocalName(Config2.ActionKeys.ActionKey084) || target.IsLocalName(Config2.ActionKeys.ajal) || target.IsLocalName(Config2.ActionKeys.ajak) || target.IsLocalName(Config2.ActionKeys.ajam)))
        {
            Element6 templateElement = OpenElements().FindLast(Config2.ActionKeys.ActionKey107);
            Element6 tableElement = OpenElements().FindLast(Config2.ActionKeys.ActionKey080);
            // Comparing IndexOf values picks whichever of the last template and last table comes
            // later in the open stack. A template found later, or found with no table at all,
            // receives the node in its content.
            if (templateElement != null && (tableElement == null || OpenElements().IndexOf(templateElement) > OpenElements().IndexOf(tableElement)))
            {
                return new NodePair5(((IContentHolder)templateElement).Content);
            }
            // With no table open, the node goes under the first element of the open stack.
            if (tableElement == null)
            {
                return new NodePair5(openElements.First());
            }
            if (tableElement.ParentNode != null)
            {
                // A table with a parent gets the node inserted just before it; a detached table
                // gives way to the element before it in the open stack.
                return new NodePair5(tableElement.ParentNode, tableElement);
            }
            location = OpenElements().Previous(tableElement);
        }
        else
        {
            location = target;
        }
        // Elements implementing IContentHolder never receive children directly; insertion goes
        // into their Content.
        if (location is IContentHolder holder)
        {
            location = holder.Content;
        }
        return new NodePair5(location);
    }

    /// <summary>
    /// Only calls EnableResume on the tokenizer; pendingTableText is left unchanged.
    /// </summary>
    public void FlushPendingText()
    {
        tokenizer.EnableResume();
    }

    public void CreatePendingTableText()
    {
        pendingTableText = new PendingTextBuffer();
    }

    internal PendingTextBuffer PendingTableText()
    {
        return pendingTableText;
    }

    internal bool IsFosterParenting()
    {
        return fosterParenting;
    }

    internal void SetFosterParenting(bool value)
    {
        fosterParenting = value;
    }

    internal bool IsFragmentParsing()
    {
        return fragmentParsing;
    }

    internal TemplateModeStack TemplateInsertionModes()
    {
        return templateModes;
    }

    /// <summary>
    /// Returns null when no template mode is pushed; ResetInsertionMode passes that result straight
    /// to SetInsertionMode.
    /// </summary>
    internal RuleBase GetTemplateInsertionMode()
    {
        if (templateModes.Count == 0)
        {
            return null;
        }
        return templateModes.Peek();
    }

    internal DocumentSession2 GetDocument()
    {
        return Context;
    }

    internal ObjectPools GetAtomTable()
    {
        return atomTable;
    }

    /// <summary>
    /// currentToken must be a StartTagToken or the cast throws. The element is inserted before the
    /// tokenizer state changes. The current mode is saved before RuleInstance08 takes over, so
    /// RestoreInsertionMode can return to it.
    /// </summary>
    public void ReprocessWithState(TokenizerState state)
    {
        InsertElement((HtmlToken.StartTagToken)currentToken);
        tokenizer.SetState(state);
        SaveInsertionMode();
        SetInsertionMode(RuleBase.RuleInstance08);
    }

    public void PopSelectScope()
    {
        // Pops until an element named in StyleStyles' SecondaryStyles set is on top, and leaves
        // that element open.
        PopUntilNamed(StyleSets.StyleSetDefaults.SecondaryStyles);
    }

    /// <summary>
    /// Walks the open elements in enumeration order and sets the mode from the first name that
    /// decides one. The element from First() is treated as the last to check (isLast). With
    /// useContext it is replaced by the context element for the name test.
    /// </summary>
    public void ResetInsertionMode(bool useContext)
    {
        bool isLast = false;
        Element6 bottom = openElements.First();
        using (IEnumerator<Element6> enumerator = openElements.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                Element6 current = enumerator.Current;
                if (current == bottom)
                {
                    isLast = true;
                    if (useContext)
                    {
                        current = contextElement;
                    }
                }
                NullableText name = current.GetQualifiedName().Data().axcw;
                if (Config2.ActionKeys.ajat.Equals(name))
                {
                    // For a non-last ajat, the walk steps to earlier stack entries by IndexOf
                    // minus one. It picks RuleInstance17 on reaching ActionKey080 and
                    // RuleInstance16 on reaching the bottom or an ActionKey107. A last ajat gives
                    // RuleInstance16.
                    if (!isLast)
                    {
                        Element6 ancestor = current;
                        do
                        {
                            if (ancestor == bottom)
                            {
                                SetInsertionMode(RuleBase.RuleInstance16);
                                return;
                            }
                            ancestor = openElements[openElements.IndexOf(ancestor) - 1];
                            if (ancestor.IsLocalName(Config2.ActionKeys.ActionKey107))
                            {
                                SetInsertionMode(RuleBase.RuleInstance16);
                                return;
                            }
                        }
                        while (!ancestor.IsLocalName(Config2.ActionKeys.ActionKey080));
                        SetInsertionMode(RuleBase.RuleInstance17);
                        break;
                    }
                    SetInsertionMode(RuleBase.RuleInstance16);
                    break;
                }
                if (Config2.ActionKeys.ajan.Equals(name) || Config2.ActionKeys.ActionKey089.Equals(name))
                {
                    // These two names decide only when not last; as the last element they fall
                    // through to the final isLast case and give RuleInstance07.
                    if (!isLast)
                    {
                        SetInsertionMode(RuleBase.RuleInstance15);
                        break;
                    }
                }
                if (Config2.ActionKeys.ajam.Equals(name))
                {
                    SetInsertionMode(RuleBase.RuleInstance14);
                    break;
                }
                if (Config2.ActionKeys.ActionKey084.Equals(name) || Config2.ActionKeys.ajak.Equals(name) || Config2.ActionKeys.ajal.Equals(name))
                {
                    SetInsertionMode(RuleBase.RuleInstance13);
                    break;
                }
                if (Config2.ActionKeys.ajag.Equals(name))
                {
                    SetInsertionMode(RuleBase.RuleInstance11);
                    break;
                }
                if (Config2.ActionKeys.ActionKey082.Equals(name))
                {
                    SetInsertionMode(RuleBase.RuleInstance12);
                    break;
                }
                if (Config2.ActionKeys.ActionKey080.Equals(name))
                {
                    SetInsertionMode(RuleBase.RuleInstance09);
                    break;
                }
                if (Config2.ActionKeys.ActionKey107.Equals(name))
                {
                    // Uses the top template mode, which is null when none has been pushed.
                    SetInsertionMode(GetTemplateInsertionMode());
                    break;
                }
                if (Config2.ActionKeys.ActionKey002.Equals(name))
                {
                    if (isLast)
                    {
                        SetInsertionMode(RuleBase.RuleInstance07);
                        break;
                    }
                    SetInsertionMode(RuleBase.RuleInstance04);
                    break;
                }
                if (Config2.ActionKeys.ActionKey008.Equals(name))
                {
                    SetInsertionMode(RuleBase.RuleInstance07);
                    break;
                }
                if (Config2.ActionKeys.ActionKey109.Equals(name))
                {
                    SetInsertionMode(RuleBase.RuleInstance20);
                    break;
                }
                if (Config2.ActionKeys.aixe.Equals(name))
                {
                    // aixe picks RuleInstance03 while no head element has been recorded, and gxce
                    // once one has.
                    if (GetHeadElement() == null)
                    {
                        SetInsertionMode(RuleBase.RuleInstance03);
                        break;
                    }
                    SetInsertionMode(RuleBase.gxce);
                    break;
                }
                // Any other name continues with the next element unless it is the last one, where
                // the mode falls back to RuleInstance07.
                if (isLast)
                {
                    SetInsertionMode(RuleBase.RuleInstance07);
                    break;
                }
            }
        }
    }

    public void ClearStackToTableRowContext()
    {
        // Pops until one of five names is on top; an aixe root, when present, stops the popping.
        PopUntilNamed(new NullableText[] { Config2.ActionKeys.ActionKey084, Config2.ActionKeys.ajal, Config2.ActionKeys.ajak, Config2.ActionKeys.ActionKey107, Config2.ActionKeys.aixe });
    }

    public void ClearStackToTableContext()
    {
        // Pops until ajam, ActionKey107 or aixe is on top, leaving that element open.
        PopUntilNamed(new NullableText[] { Config2.ActionKeys.ajam, Config2.ActionKeys.ActionKey107, Config2.ActionKeys.aixe });
    }

    /// <summary>
    /// Implied end tags are generated, and an error is logged if the current node is neither of the
    /// two names. Elements are popped through the nearest one, formatting entries are cleared to
    /// the marker, and the mode becomes RuleInstance14.
    /// </summary>
    public void CloseCaption()
    {
        GenerateImpliedEndTags();
        if (!CurrentNode().IsLocalName(Config2.ActionKeys.ajan) && !CurrentNode().IsLocalName(Config2.ActionKeys.ActionKey089))
        {
            RaiseParseError(insertionMode);
        }
        OpenStackContainsAny(new NullableText[] { Config2.ActionKeys.ajan, Config2.ActionKeys.ActionKey089 });
        ClearActiveFormattingToMarker();
        SetInsertionMode(RuleBase.RuleInstance14);
    }

    public HtmlToken LowerCaseAttributes(HtmlToken token)
    {
        // The token must be an EndTagToken2 or the cast throws. Each attribute name is mapped
        // through StringTable3.TranslateReverse and rewritten in place only when the result
        // differs.
        using (IEnumerator<HtmlToken.EndTagToken2.PooledStack> enumerator = ((HtmlToken.EndTagToken2)token).bdrj.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                HtmlToken.EndTagToken2.PooledStack current = enumerator.Current;
                string text = current.bdrv.ToString();
                string other = StringTable3.TranslateReverse(text);
                if (!text.Equals(other))
                {
                    // Setting Length to zero empties the buffer in place so the translated name
                    // replaces the old one.
                    current.bdrv.Length = 0;
                    current.bdrv.Append(other);
                }
            }
        }
        return token;
    }

    public HtmlToken AdjustForeignAttributes(HtmlToken token)
    {
        return token;
    }

    public HtmlToken LowerCaseTagName(HtmlToken token)
    {
        // The tag name is mapped through StringTable3.Translate, the forward direction, unlike the
        // attribute names above, and is stored back only when it changes.
        HtmlToken.EndTagToken2 tag = (HtmlToken.EndTagToken2)token;
        string text = tag.bdrk();
        string translated = StringTable3.Translate(text);
        if (!text.Equals(translated))
        {
            tag.bdrl(translated);
        }
        return token;
    }

    public HtmlToken AdjustSvgTagName(HtmlToken token)
    {
        return token;
    }

    /// <summary>
    /// Only clears the running flag; the parse loop stops after the current token, and Open or
    /// Enumerate then releases the reader.
    /// </summary>
    public override void Reset()
    {
        running = false;
    }

    public void ProcessNothing()
    {
    }

    /// <summary>
    /// Logs a message built from a format string and the current token's bdqk value; parsing
    /// continues afterward.
    /// </summary>
    public void RaiseParseError(RuleBase mode)
    {
        Log(string.Format(StringDecoder2.GetString(1580334544), currentToken.bdqk()));
    }

    /// <summary>
    /// Paired with ResumeTokenizer: MarkReader records the reader position that ResetReader later
    /// returns to.
    /// </summary>
    public void SuspendTokenizer()
    {
        tokenizer.MarkReader();
    }

    public void ResumeTokenizer()
    {
        tokenizer.ResetReader();
    }

    /// <summary>
    /// Passes the text straight to the tokenizer's ConsumeString.
    /// </summary>
    public override void __nc8fb41e595cffe61f801d7f9(string text)
    {
        tokenizer.ConsumeString(text);
    }
}
