/*
 * Parses a token stream into selector node chains for a CSS-style selector grammar.
 * ParseSelectorList and ParseSelectorGroup split comma-separated selectors, ParseSelector joins
 * compound selectors using combinators from ReadCombinator, and ParseCompoundSelector builds an
 * optional type selector followed by subclass nodes chained with Intersect. Each finished chain is
 * wrapped in a ChainWriter and gathered into an ElementList2; failures are reported as
 * ElementList2.Empty or null rather than by exceptions. Static helpers map pseudo-class,
 * pseudo-element and page names to enum kinds, and ParseNthExpression reads an an+b step. Every
 * method advances the shared TokenCursor in place, so where the cursor stops after a call is part
 * of its contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class SelectorParser
{
    /// <summary>
    /// Decodes token text into NullableText values for names read from the input; taken from the
    /// resolver at construction.
    /// </summary>
    private readonly StringInterner2 stringInterner;
    /// <summary>
    /// Interns qualified names, so that namespace and prefix checks later in TryParseTypeSelector
    /// can compare instances instead of contents.
    /// </summary>
    private readonly NameTable5 nameTable;

    /// <summary>
    /// Both lookup objects come from the given resolver and are then shared, read-only, by every
    /// parse call on this instance.
    /// </summary>
    public SelectorParser(ReferenceResolver grandParentRule)
    {
        this.stringInterner = grandParentRule.GetCodeTable();
        this.nameTable = grandParentRule.GetContext();
    }

    /**
     * Parses a selector list that must consume the whole input.
     */
    public ElementList2 ParseSelectorList(TokenCursor sl, XPathContext arg1)
    {
        // ParseSelectorGroup already rejects leftover tokens, and the check below repeats that
        // test against IsAtEnd. A null result from the rule also collapses to Empty.
        ElementList2 result = ParseSelectorGroup(sl, arg1);
        // Check if rule failed or tokens remain
        if (result.IsNull() || !sl.IsAtEnd())
        {
            return ElementList2.Empty;
        }
        return result;
    }

    /**
     * Retrieves the context selector.
     */
    public ElementList2 ParseComplexSelector(TokenCursor sl, XPathContext arg1)
    {
        // Eat whitespace
        sl.SkipWhitespace();
        // Check for absence of rules
        Token3 c = sl.Peek();
        // The cast to object forces a reference comparison against the EndOfInput sentinel
        // instance. Input made only of whitespace yields an empty list instead of a chain.
        if ((object)c == Token3.EndOfInput)
        {
            // No context selector
            return ElementList2.Empty;
        }
        SelectorNode nextSelector = null;
        // A leading identifier becomes a ChildrenAware node named by its decoded text, and the
        // rest of the input is then chained onto it.
        if (c.TokenType == TokenKind6.Ident)
        {
            nextSelector = new SelectorNode();
            NullableText ident = c.GetBaseValue().Decode(this.stringInterner);
            nextSelector.SetName(ident);
            nextSelector.SetKind(NodeKind7.ChildrenAware);
            sl.SkipWhitespace();
            // Advance is what consumes the identifier; the whitespace skip before it does not
            // change which token is consumed here.
            sl.Advance();
        }
        sl.SkipWhitespace();
        // Retrieve context rules
        while ((object)sl.Peek() != Token3.EndOfInput)
        {
            // On failure this method returns null, not ElementList2.Empty, so callers must handle
            // both results.
            Result2<SelectorNode> nextRule = ParseContextStep(sl, arg1);
            if (nextRule.IsFailure())
            {
                // rule generation has failed, rule as a whole must be discarded
                return null;
            }
            else if (nextSelector == null)
            {
                // With no leading identifier, the first context step becomes the start of the
                // chain.
                nextSelector = nextRule.GetValue();
            }
            else
            {
                // Each further step is joined with Intersect, and the cursor node moves to
                // Previous so that the next step attaches beyond it.
                nextSelector.Attach(nextRule.GetValue(), Combinator.Intersect);
                nextSelector = nextSelector.Previous;
            }
            // Eat whitespace
            sl.SkipWhitespace();
        }
        // A single ChainWriter is built from the root of whichever node the loop ended on, so the
        // whole chain becomes one entry.
        return new ElementList2((new ChainWriter[] { ChainWriter.CreateForRoot(nextSelector.GetRoot()) }));
    }

    /*
     * Retrieves a comma separated list of css selectors.
     */
    private ElementList2 ParseSelectorGroup(TokenCursor sl, XPathContext arg1)
    {
        // A failed first selector rejects the whole group before any comma is looked at.
        SelectorNode tokHead = ParseSelector(sl, arg1);
        // Rule has failed
        if (tokHead == null)
        {
            return ElementList2.Empty;
        }
        var cssRulesHeads = new System.Collections.Generic.List<SelectorNode> { tokHead };
        // One more selector is parsed per comma. Any other token stops the loop and is then caught
        // by the end-of-input test.
        while ((object)sl.Peek() != Token3.EndOfInput && sl.Peek().TokenType == TokenKind6.Comma)
        {
            // Consumes the comma so that ParseSelector starts at the next selector.
            sl.ReadNonWhitespace();
            SelectorNode nextSelector = ParseSelector(sl, arg1);
            if (nextSelector == null)
            {
                // Rule has failed
                return ElementList2.Empty;
            }
            // Append to list of css rules
            cssRulesHeads.Add(nextSelector);
        }
        // Input must be fully consumed
        if (sl.Peek() != Token3.EndOfInput)
        {
            return ElementList2.Empty;
        }
        // Each head becomes a ChainWriter, and writers whose schema is empty are dropped silently.
        // For "a, b", where only b has an empty schema, one writer remains.
        var validCssRules = cssRulesHeads.Select(h => ChainWriter.CreateForNode(h)).Where(g => !g.GetSchema().IsEmpty());
        ChainWriter[] nonRemovedSelectors = validCssRules.ToArray();
        // If every selector was dropped, the group is treated as failed rather than returning a
        // list with no entries.
        if (nonRemovedSelectors.Length == 0)
        {
            return ElementList2.Empty;
        }
        return new ElementList2(nonRemovedSelectors);
    }

    /**
     * Retrieves css selector.
     */
    private SelectorNode ParseSelector(TokenCursor sl, XPathContext arg1)
    {
        // A selector must start with a compound selector; a leading combinator fails here.
        SelectorNode tokHead = ParseCompoundSelector(sl, arg1);
        // Rule has failed
        if (tokHead == null)
        {
            return null;
        }
        while (true)
        {
            // A result of 0 means neither whitespace nor a combinator delimiter followed, so the
            // selector ends here.
            Combinator combinator = ReadCombinator(sl);
            // Not a combinator
            if (combinator == 0)
            {
                break;
            }
            SelectorNode nextSelector = ParseCompoundSelector(sl, arg1);
            if (nextSelector == null)
            {
                // Trailing whitespace is not a combinator.
                if (combinator == Combinator.DescendantAncestorRelation)
                {
                    return tokHead;
                }
                // Rule has failed
                return null;
            }
            // Navigate tail of selector until association
            // in case of many combinators, a tail is created
            SelectorNode current = nextSelector;
            while (current.Previous != null)
            {
                current = current.Previous;
            }
            current.Attach(tokHead, combinator);
            tokHead = nextSelector;
        }
        return tokHead;
    }

    /**
     * Retrieves css selector sequence.
     */
    private SelectorNode ParseCompoundSelector(TokenCursor sl, XPathContext arg1)
    {
        SelectorNode tokHead = null;
        // Check for type selector
        ValueHolder26<QualifiedName> dependentDeclaration = new ValueHolder26<QualifiedName>();
        // The token instance is remembered so that a type selector which consumed input before
        // failing can be told apart from one that never matched.
        Token3 typeStart = sl.Peek();

        // On success the interned qualified name becomes a Simple node that heads the sequence.
        if (TryParseTypeSelector(sl, dependentDeclaration, arg1))
        {
            tokHead = new SelectorNode();
            tokHead.SetTarget(dependentDeclaration.Value);
            tokHead.SetKind(NodeKind7.Simple);
        }
        else if (!ReferenceEquals(sl.Peek(), typeStart))
        {
            // Type selector consumed input and failed, reject the compound selector
            return null;
        }
        while ((object)sl.Peek() != Token3.EndOfInput)
        {
            // A failure rejects the whole compound. A result with no value means the next token is
            // not a subclass selector, which ends the sequence normally.
            Result2<SelectorNode> subClassSelector = ParseSubclassSelector(sl, arg1);
            if (subClassSelector.IsFailure())
            {
                // Rule has failed
                return null;
            }
            else if (!subClassSelector.HasValue())
            {
                break;
            }
            if (tokHead != null)
            {
                // Each subclass node is attached to the current one with Intersect, and the cursor
                // moves onto the new node.
                tokHead.Attach(subClassSelector.GetValue(), Combinator.Intersect);
                tokHead = subClassSelector.GetValue();
            }
            else
            {
                tokHead = subClassSelector.GetValue();
            }
        }
        // Walk up to the outermost node of the sequence
        if (tokHead != null)
        {
            // After the chain of attachments, the Parent links lead back to the outermost node,
            // and that node is what callers receive.
            while (tokHead.Parent != null)
            {
                tokHead = tokHead.Parent;
            }
        }
        return tokHead;
    }

    /**
     * Reads combinator between two css selectors.
     */
    private Combinator ReadCombinator(TokenCursor sl)
    {
        // Zero means no combinator. A run of whitespace alone gives the descendant combinator, and
        // an explicit delimiter overrides it.
        var combinator = (Combinator)0;
        while (sl.Peek().TokenType == TokenKind6.Whitespace)
        {
            sl.Advance();
            combinator = Combinator.DescendantAncestorRelation;
        }
        Token3 seclTok = sl.Peek();
        // Any token other than a delimiter ends the read without consuming it, returning 0 or the
        // whitespace result.
        if (seclTok.TokenType != TokenKind6.Delimiter)
        {
            return combinator;
        }
        // Only the first character of the delimiter is checked: '+', '>' or '~'.
        int delim = seclTok.GetBaseValue()[0];
        // Create relation between sequences
        if (delim == 0x2B || delim == 0x3E || delim == 0x7e)
        {
            // Only these three delimiters are consumed. Any other delimiter stays in the cursor
            // and the whitespace result is returned.
            sl.ReadNonWhitespace();
            if (delim == 0x2B)
            {
                combinator = Combinator.ParentDescendantAssociation;
            }
            else if (delim == 0x7e)
            {
                combinator = Combinator.IdealDescendantParentAssociation;
            }
            else
            {
                combinator = Combinator.ParentDescendantRelation;
            }
        }
        return combinator;
    }

    /**
     * Retrieves found element. Type must precede class.
     */
    private bool TryParseTypeSelector(TokenCursor sl, ValueHolder26<QualifiedName> nodeDecl, XPathContext arg1)
    {
        {
            // An identifier or '*' supplies the name and is consumed. A leading '|' means an empty
            // prefix and is left for the separator check below.
            Token3 consume = sl.Peek();
            NullableText elementName;
            if (consume.TokenType == TokenKind6.Ident)
            {
                elementName = consume.GetBaseValue().Decode(this.stringInterner);
                // Consume choice
                sl.Next();
            }
            else if (consume.TokenType == TokenKind6.Delimiter && consume.GetBaseValue()[0] == 0x2a)
            {
                elementName = consume.GetBaseValue().Decode(this.stringInterner);
                // Consume choice
                sl.Next();
            }
            else if (consume.TokenType == TokenKind6.Delimiter && consume.GetBaseValue()[0] == 0x7c)
            {
                // For "|a" the prefix becomes Empty; the '|' itself is consumed further down.
                elementName = NullableText.Empty;
            }
            else
            {
                // Rule has failed, do not consume.
                return false;
            }
            // Prefix and namespace start as Null, meaning none was written.
            NullableText specifiedAttrPre = NullableText.Null;
            NullableText specifiedAttrVal = NullableText.Null;
            // Element name with no further specification
            consume = sl.Peek();
            // Without a following '|', the name has no prefix and is interned under the configured
            // default namespace.
            if (consume.TokenType != TokenKind6.Delimiter || consume.GetBaseValue()[0] != 0x7c)
            {
                NullableText dependentSel = QualifiedName
                    .Combine(elementName, specifiedAttrPre, Config2.DefaultNamespace, this.nameTable);
                nodeDecl.Value = this.nameTable.Intern(elementName,
                    specifiedAttrPre, Config2.DefaultNamespace, dependentSel);
                return true;
            }
            // Consume specification hint, get next token
            sl.Next();
            specifiedAttrPre = elementName;
            consume = sl.Next();
            if (consume.TokenType == TokenKind6.Ident)
            {
                elementName = consume.GetBaseValue().Decode(this.stringInterner);
            }
            else if (consume.TokenType == TokenKind6.Delimiter && consume.GetBaseValue()[0] == 0x2a)
            {
                elementName = consume.GetBaseValue().Decode(this.stringInterner);
            }
            else
            {
                // Rule has failed
                return false;
            }
            // All prefix comparisons below use instance identity, so they rely on the same
            // interned instances being returned.
            NullableText topNS = arg1.DefaultResult();
            // A missing prefix, or one identical to the context's default result, is interned
            // under the default namespace.
            if (NullableText.IsNull(specifiedAttrPre)
                || topNS.IsSameInstance(specifiedAttrPre))
            {
                NullableText dependentSel = QualifiedName
                    .Combine(elementName, NullableText.Null, Config2.DefaultNamespace, this.nameTable);
                nodeDecl.Value = this.nameTable.Intern(elementName,
                    specifiedAttrPre, Config2.DefaultNamespace, dependentSel);
            }
            else if (NullableText.Empty.IsSameInstance(specifiedAttrPre))
            {
                NullableText dependentSel = QualifiedName.Combine(elementName,
                    NullableText.Empty, NullableText.Null, this.nameTable);
                nodeDecl.Value = this.nameTable.Intern(elementName,
                    NullableText.Empty, NullableText.Null, dependentSel);
            }
            else
            {
                // Any other prefix must resolve through the context; an unresolved prefix fails
                // the type selector.
                specifiedAttrVal = arg1.ResolveNamespace(specifiedAttrPre);
                if (NullableText.IsNull((specifiedAttrVal)))
                {
                    return false;
                }
                // Undeclared namespace prefix means all namespaces
                if (topNS.IsSameInstance(specifiedAttrVal))
                {
                    specifiedAttrVal = NullableText.Null;
                }
                NullableText dependentSel = QualifiedName.Combine(elementName,
                    specifiedAttrPre, specifiedAttrVal, this.nameTable);
                nodeDecl.Value = this.nameTable
                    .Intern(elementName, specifiedAttrPre, specifiedAttrVal, dependentSel);
            }
            return true;
        }
    }

    /**
     * Creates a node for a pseudo-class, falling back to the legacy pseudo-elements.
     */
    private SelectorNode CreatePseudoClassNode(TokenSlice pseudoType)
    {
        // A recognized pseudo-class becomes an ElementSubdivided node. Otherwise the name is tried
        // as one of the pseudo-elements allowed after a single colon.
        NodeTestKind pct = ResolvePseudoClass(pseudoType);
        if (pct != 0)
        {
            SelectorNode t = new SelectorNode();
            t.SetKind(NodeKind7.ElementSubdivided);
            t.SetSubkind(pct);
            return t;
        }
        else
        {
            return CreateLegacyPseudoElementNode(pseudoType);
        }
    }

    /**
     * Creates a node for a pseudo-element.
     */
    private SelectorNode CreatePseudoElementNode(TokenSlice pseudoElement)
    {
        // A nonzero pseudo-element kind becomes a BeforeAfter node; any other name returns null.
        TextBoundary pet = ResolvePseudoElement(pseudoElement);
        if (pet != 0)
        {
            SelectorNode t = new SelectorNode();
            t.SetKind(NodeKind7.BeforeAfter);
            t.SetSubkind(pet);
            return t;
        }
        return null;
    }

    /**
     * Creates a node for a pseudo-element written with a single colon.
     */
    private SelectorNode CreateLegacyPseudoElementNode(TokenSlice pseudoElement)
    {
        // Only four pseudo-element kinds are accepted in the single-colon form; all other kinds
        // return null, even when they are recognized.
        TextBoundary pet = ResolvePseudoElement(pseudoElement);
        if ((pet == TextBoundary.After)
            || (pet == TextBoundary.Before)
            || (pet == TextBoundary.FirstLine)
            || (pet == TextBoundary.FirstLetter))
        {
            SelectorNode t = new SelectorNode();
            t.SetKind(NodeKind7.BeforeAfter);
            t.SetSubkind(pet);
            return t;
        }
        return null;
    }

    private static NodeTestKind ResolvePseudoClass(TokenSlice pseudoType)
    {
        // When OptionTable.TryParseOption recognizes the text, only its suffix part is looked up.
        string tokVal = pseudoType.ToText();
        if (OptionTable.TryParseOption(tokVal, out _, out string suffix))
        {
            tokVal = suffix;
        }
        return ResolvePseudoClass(tokVal);
    }

    public static NodeTestKind ResolvePseudoClass(string pseudoType)
    {
        // Matching ignores case through invariant lowercasing. The switch on length narrows which
        // decoded strings are compared, and a length with no case, or text matching none of its
        // strings, returns Unknown.
        var lower = pseudoType.ToLowerInvariant();
        switch (lower.Length)
        {
            case 2:
                if (lower == StringDecoder2.GetString(1580645073))
                    return NodeTestKind.Where;
                return NodeTestKind.Unknown;
            case 3:
                if (lower == StringDecoder2.GetString(1580571987))
                    return NodeTestKind.OutOfRange;
                if (lower == StringDecoder2.GetString(1580695820))
                    return NodeTestKind.PlaceholderShown;
                if (lower == StringDecoder2.GetString(1580438287))
                    return NodeTestKind.Root;
                return NodeTestKind.Unknown;
            case 4:
                if (lower == StringDecoder2.GetString(1580665988))
                    return NodeTestKind.Target;
                if (lower == StringDecoder2.GetString(1580664554))
                    return NodeTestKind.Link;
                if (lower == StringDecoder2.GetString(1580674059))
                    return NodeTestKind.Is;
                if (lower == StringDecoder2.GetString(1580380819))
                    return NodeTestKind.NthChild;
                return NodeTestKind.Unknown;
            case 5:
                if (lower == StringDecoder2.GetString(1580381168))
                    return NodeTestKind.Valid;
                if (lower == StringDecoder2.GetString(1580380775))
                    return NodeTestKind.Empty;
                if (lower == StringDecoder2.GetString(1580539698))
                    return NodeTestKind.Active;
                if (lower == StringDecoder2.GetString(1580380795))
                    return NodeTestKind.ReadWrite;
                if (lower == StringDecoder2.GetString(1580435138))
                    return NodeTestKind.Default;
                if (lower == StringDecoder2.GetString(1580380893))
                    return NodeTestKind.Scope;
                if (lower == StringDecoder2.GetString(1580449164))
                    return NodeTestKind.Modal;
                return NodeTestKind.Unknown;
            case 6:
                if (lower == StringDecoder2.GetString(1580434782))
                    return NodeTestKind.Lang;
                if (lower == StringDecoder2.GetString(1580380836))
                    return NodeTestKind.FocusWithin;
                if (lower == StringDecoder2.GetString(1580477963))
                    return NodeTestKind.AnyLink;
                return NodeTestKind.Unknown;
            case 7:
                if (lower == StringDecoder2.GetString(1580381142))
                    return NodeTestKind.Visited;
                if (lower == StringDecoder2.GetString(1580486868))
                    return NodeTestKind.Hover;
                if (lower == StringDecoder2.GetString(1580435158))
                    return NodeTestKind.Invalid;
                if (lower == StringDecoder2.GetString(1580380902))
                    return NodeTestKind.Defined;
                if (lower == StringDecoder2.GetString(1580456006))
                    return NodeTestKind.FocusVisible;
                if (lower == StringDecoder2.GetString(1580708682))
                    return NodeTestKind.Future;
                if (lower == StringDecoder2.GetString(1580383493))
                    return NodeTestKind.TargetText;
                return NodeTestKind.Unknown;
            case 8:
                if (lower == StringDecoder2.GetString(1580461153))
                    return NodeTestKind.Enabled;
                if (lower == StringDecoder2.GetString(1580381060))
                    return NodeTestKind.Required;
                if (lower == StringDecoder2.GetString(1580381077))
                    return NodeTestKind.Optional;
                if (lower == StringDecoder2.GetString(1580381098))
                    return NodeTestKind.InRange;
                if (lower == StringDecoder2.GetString(1580380881))
                    return NodeTestKind.Has;
                return NodeTestKind.Unknown;
            case 9:
                if (lower == StringDecoder2.GetString(1580380740))
                    return NodeTestKind.FirstOfType;
                if (lower == StringDecoder2.GetString(1580380687))
                    return NodeTestKind.UserInvalid;
                return NodeTestKind.Unknown;
            case 10:
                if (lower == StringDecoder2.GetString(1580380997))
                    return NodeTestKind.Any;
                if (lower == StringDecoder2.GetString(1580381012))
                    return NodeTestKind.LastChild;
                if (lower == StringDecoder2.GetString(1580380756))
                    return NodeTestKind.OnlyOfType;
                if (lower == StringDecoder2.GetString(1580380916))
                    return NodeTestKind.Autofill;
                return NodeTestKind.Unknown;
            case 11:
                if (lower == StringDecoder2.GetString(1580380347))
                    return NodeTestKind.FirstChild;
                if (lower == StringDecoder2.GetString(1580380714))
                    return NodeTestKind.Not;
                return NodeTestKind.Unknown;
            case 12:
                if (lower == StringDecoder2.GetString(1580380984))
                    return NodeTestKind.LastOfType;
                if (lower == StringDecoder2.GetString(1580381125))
                    return NodeTestKind.NthOfType;
                if (lower == StringDecoder2.GetString(1580381115))
                    return NodeTestKind.Indeterminate;
                if (lower == StringDecoder2.GetString(1580380859))
                    return NodeTestKind.Current;
                if (lower == StringDecoder2.GetString(1580383608))
                    return NodeTestKind.FileSelectorButton;
                if (lower == StringDecoder2.GetString(1580383515))
                    return NodeTestKind.GrammarError;
                return NodeTestKind.Unknown;
            case 13:
                if (lower == StringDecoder2.GetString(1580380972))
                    return NodeTestKind.OnlyChild;
                if (lower == StringDecoder2.GetString(1580381156))
                    return NodeTestKind.ReadOnly;
                if (lower == StringDecoder2.GetString(1580380807))
                    return NodeTestKind.Checked;
                if (lower == StringDecoder2.GetString(1580383556))
                    return NodeTestKind.Disabled;
                return NodeTestKind.Unknown;
            case 14:
                if (lower == StringDecoder2.GetString(1580380703))
                    return NodeTestKind.Focus;
                return NodeTestKind.Unknown;
            case 16:
                if (lower == StringDecoder2.GetString(1580380724))
                    return NodeTestKind.UserValid;
                return NodeTestKind.Unknown;
            case 17:
                if (lower == StringDecoder2.GetString(1580383568))
                    return NodeTestKind.Past;
                return NodeTestKind.Unknown;
            case 20:
                if (lower == StringDecoder2.GetString(1580380939))
                    return NodeTestKind.NthLastChild;
                return NodeTestKind.Unknown;
            case 21:
                if (lower == StringDecoder2.GetString(1580381031))
                    return NodeTestKind.NthLastOfType;
                return NodeTestKind.Unknown;
        }
        return NodeTestKind.Unknown;
    }

    private static TextBoundary ResolvePseudoElement(TokenSlice pseudoElement)
    {
        // As with pseudo-classes, a suffix recognized by OptionTable replaces the full text before
        // lookup.
        string tokVal = pseudoElement.ToText();
        if (OptionTable.TryParseOption(tokVal, out _, out string suffix))
        {
            tokVal = suffix;
        }
        return ResolvePseudoElement(tokVal);
    }

    public static TextBoundary ResolvePseudoElement(string pseudoElement)
    {
        // Null returns Unknown before lowercasing. Otherwise lookup follows the same pattern:
        // invariant lowercasing, a switch on length, then comparison against decoded strings.
        if (pseudoElement == null)
        {
            return TextBoundary.Unknown;
        }
        var lower = pseudoElement.ToLowerInvariant();
        switch (lower.Length)
        {
            case 5:
                if (lower == StringDecoder2.GetString(1580716898))
                {
                    return TextBoundary.After;
                }
                return TextBoundary.Unknown;
            case 6:
                if (lower == StringDecoder2.GetString(1580674625))
                {
                    return TextBoundary.Before;
                }
                if (lower == StringDecoder2.GetString(1580666699))
                {
                    return TextBoundary.Marker;
                }
                return TextBoundary.Unknown;
            case 9:
                if (lower == StringDecoder2.GetString(1580411118))
                {
                    return TextBoundary.Selection;
                }
                return TextBoundary.Unknown;
            case 10:
                if (lower == StringDecoder2.GetString(1580411103))
                {
                    return TextBoundary.FirstLine;
                }
                return TextBoundary.Unknown;
            case 11:
                if (lower == StringDecoder2.GetString(1580383537))
                {
                    return TextBoundary.TargetText;
                }
                if (lower == StringDecoder2.GetString(1580383738))
                {
                    return TextBoundary.Placeholder;
                }
                return TextBoundary.Unknown;
            case 12:
                if (lower == StringDecoder2.GetString(1580410930))
                {
                    return TextBoundary.FirstLetter;
                }
                return TextBoundary.Unknown;
            case 13:
                if (lower == StringDecoder2.GetString(1580383726))
                {
                    return TextBoundary.GrammarError;
                }
                return TextBoundary.Unknown;
            case 14:
                if (lower == StringDecoder2.GetString(1580383683))
                {
                    return TextBoundary.SpellingError;
                }
                return TextBoundary.Unknown;
            case 20:
                if (lower == StringDecoder2.GetString(1580383620))
                {
                    return TextBoundary.FileSelectorButton;
                }
                return TextBoundary.Unknown;
        }

        return TextBoundary.Unknown;
    }

    private static Kind ResolvePropertyFlag(TokenSlice pseudoClass)
    {
        // Unlike the two resolvers above, the text is passed on without option-suffix stripping.
        return ResolvePropertyFlag(pseudoClass.ToText());
    }

    public static Kind ResolvePropertyFlag(string pseudoClass)
    {
        if (pseudoClass == null)
        {
            // Not a named page
            return Kind.Undefined;
        }
        // The comparisons run in order and the first match wins. Text matching none of them
        // returns Undefined.
        var lower = pseudoClass.ToLowerInvariant();
        if (lower == StringDecoder2.GetString(1580726392))
        {
            return Kind.Left;
        }
        else if (lower == StringDecoder2.GetString(1580725851))
        {
            return Kind.Blank;
        }
        else if (lower == StringDecoder2.GetString(1580719903))
        {
            return Kind.Recto;
        }
        else if (lower == StringDecoder2.GetString(1580383524))
        {
            return Kind.First;
        }
        else if (lower == StringDecoder2.GetString(1580539698))
        {
            return Kind.Right;
        }
        return Kind.Undefined;
    }

    public static string PseudoElementName(TextBoundary type)
    {
        // Uses the same string ids that ResolvePseudoElement compares against for these five
        // kinds. Every other kind, including Marker and Placeholder, returns an empty string.
        switch (type)
        {
            case TextBoundary.FirstLine:
                return (StringDecoder2.GetString(1580411103));
            case TextBoundary.FirstLetter:
                return (StringDecoder2.GetString(1580410930));
            case TextBoundary.Selection:
                return (StringDecoder2.GetString(1580411118));
            case TextBoundary.Before:
                return (StringDecoder2.GetString(1580674625));
            case TextBoundary.After:
                return (StringDecoder2.GetString(1580716898));
            default:
                return String.Empty;
        }
    }

    /**
     * Reads a comma separated list of identifiers and strings.
     */
    private TokenSlice[] ReadValueList(TokenCursor sl)
    {
        // Reads until the cursor is at its end. Empty input gives an empty array, and any item
        // that is not an identifier or string rejects the whole list with null.
        var values = new System.Collections.Generic.List<TokenSlice>();

        while (!sl.IsAtEnd())
        {
            Token3 nextTok = sl.ReadNonWhitespace();
            if (nextTok.TokenType != TokenKind6.Ident &&
                nextTok.TokenType != TokenKind6.String)
            {
                return null;
            }
            values.Add(nextTok.GetBaseValue());
            // The comma is optional, so "a b" is read the same way as "a, b".
            if (sl.Peek().TokenType == TokenKind6.Comma)
            {
                sl.ReadNonWhitespace();
            }
            sl.SkipWhitespace();
        }
        return values.ToArray();
    }

    /**
     * Parses an 'an+b' step expression.
     */
    private StepExpression ParseNthExpression(TokenCursor sl)
    {
        // The first token is consumed unconditionally; everything below classifies it.
        Token3 tok = sl.Next();
        if (tok.TokenType == TokenKind6.Number && tok.IsNotNone())
        {
            // A plain number is a zero step with that offset, so "3" becomes step 0, offset 3.
            return new StepExpression(0, (int)tok.GetNumber());
        }
        else if (tok.TokenType == TokenKind6.Ident)
        {
            // Two keywords, compared without regard to case, map to step 2 with offset 1 or offset
            // 0.
            if (tok.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580716547)))
            {
                return new StepExpression(2, 1);
            }
            else if (tok.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580716565)))
            {
                return new StepExpression(2, 0);
            }
        }
        // mult is the step a, and strOff is the text that should begin with 'n' and may carry the
        // offset.
        int mult = 0;
        int soff = 0;
        // We are always evaluating 'an' b slots.
        string strOff = string.Empty;
        // A '+' delimiter followed by an identifier gives step +1, and the identifier text is
        // parsed as the n-part.
        if (tok.TokenType == TokenKind6.Delimiter
            && tok.GetFirstByte() == 0x2B
    && sl.Peek().TokenType == TokenKind6.Ident)
        {
            mult = +1; // Take consistent representation
            strOff = sl.Next().GetBaseValue().ToText();
        }
        else if (tok.TokenType == TokenKind6.Dimension
            && tok.IsNotNone())
        {
            mult = (int)tok.GetNumber();
            strOff = tok.GetReference().ToText();
        }
        else if (tok.TokenType == TokenKind6.Ident)
        {
            // A leading '-' on an identifier means step -1, and the rest of the text is the
            // n-part.
            if (tok.GetBaseValue()[0] == 0x2d)
            {
                mult = -1;
                strOff = tok.GetBaseValue().ToText().Substring(1);
            }
            else
            {
                mult = +1;// Take consistent representations
                strOff = tok.GetBaseValue().ToText();
            }
        }

        sl.SkipWhitespace();
        // The n-part must start with 'n' or 'N'. Anything else, including an empty n-part left by
        // unmatched tokens, fails.
        if (string.IsNullOrEmpty(strOff) || (strOff[0] != 'n' && strOff[0] != 'N'))
        {
            return null; // Unable to parse annotation
        }
        else if (strOff.Length > 1 && strOff[1] != '-')
        {
            return null; // Unable to parse annotation
        }
        else if (strOff.Length > 2)
        {
            // The offset is inside the text itself: for "n-2", Substring(1) gives "-2", so the
            // result is the step with offset -2.
            if (int.TryParse(strOff.Substring(1), out int parsedInt))
            {
                soff = parsedInt;
                return new StepExpression(mult, soff);
            }
            return null;
        }

        // Sign of the offset, 0 while not yet known
        int sign = strOff.Length == 1 ? 0 : -1;

        // With the sign still unknown, a following delimiter must be '+' or '-' and is consumed as
        // the sign.
        if (sign == 0
    && sl.Peek().TokenType == TokenKind6.Delimiter)
        {
            int sig = sl.ReadNonWhitespace().GetBaseValue()[0]; // Consume sign
            if (sig == 0x2B)
            {
                sign = +1;
            }
            else if (sig == 0x2d)
            {
                sign = -1;
            }
            else
            {
                return null; // Unable to parse annotation
            }
        }
        /* This section takes care of cases when only 'mult'n notation is
         * given.
         */
        if (sign == 0 && sl.Peek().TokenType != TokenKind6.Number)
        {
            soff = 0;
            return new StepExpression(mult, soff);
        }
        /* Next token holds value for offset; the sign must be given either
         * before it or with it, but not both.
         */
        tok = sl.Next();
        // The offset must be a numeric token that passes IsNotNone.
        if (tok.TokenType != TokenKind6.Number
            || !tok.IsNotNone())
        {
            return null;
        }

        // The sign must appear exactly once. A separate '-' followed by an unsigned 3 gives -3,
        // while a separate sign followed by a signed number, or no sign at all before an unsigned
        // number, fails.
        bool numHasSign = tok.GetBaseValue()[0] == 0x2d || tok.GetBaseValue()[0] == 0x2B;
        if (numHasSign == (sign != 0))
        {
            return null; // Unable to parse annotation
        }
        soff = (int)tok.GetNumber();
        // Negation applies only when the sign came from a separate '-' or from a trailing '-' in
        // the n-part.
        if (sign == -1)
        {
            soff = -soff;
        }
        // Any token left after the offset rejects the expression.
        if (sl.Peek() != Token3.EndOfInput)
        {
            return null; // Unable to parse annotation
        }
        return new StepExpression(mult, soff);
    }
}
