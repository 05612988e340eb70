internal static partial class FootnoteConverter {
    /// <summary>
    /// Holds one NoteContainers per document id. GetContainers creates entries on demand, and
    /// TryRemoveNoteRules and StoreNoteOptions remove them. Because the dictionary is static, every
    /// access goes through syncRoot.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<System.Guid, FootnoteConverter.NoteContainers> containersByDocument = new System.Collections.Generic.Dictionary<System.Guid, FootnoteConverter.NoteContainers>();

    /// <summary>
    /// Used for every read and write of containersByDocument. In GetContainers it is taken
    /// separately for the lookup and for the insert, with the element walk done between them.
    /// </summary>
    private static readonly object syncRoot = new object();
    /// <summary>
    /// Converts one note into HTML. A reference link is placed in the parent element, and the note
    /// body is placed in the footnote or endnote container with a back link inside it. The two
    /// links point at each other through paired ids. Returns note.NextSibling so the caller can
    /// continue walking the note's siblings.
    /// </summary>
    internal static ZenbeMex.Node BuildFootnote(ZenbeMex.Notes.Footnote note, Element3 parent, CssStylesheet stylesheet) {
        if (note == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069175461), StringResolver.Resolve(-1069186044));
        }
        if (parent == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069175472), StringResolver.Resolve(-1069181779));
        }
        if (stylesheet == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069175443), StringResolver.Resolve(-1069181854));
        }
        FootnoteConverter.NoteContainers containers = GetContainers(parent);
        bool isFootnote = note.FootnoteType == ZenbeMex.Notes.FootnoteType.Footnote;
        int startNumber;
        ZenbeMex.Notes.FootnoteNumberingRule restartRule;
        ZenbeMex.NumberStyle numberStyle;
        if (isFootnote) {
            // The options are written onto the shared containers on every call, so the last note
            // of each kind determines what TryRemoveNoteRules later writes into the separator.
            containers.SetOptions(note.ParentParagraph.ParentSection.PageSetup.FootnoteOptions);
            startNumber = containers.GetFootnoteOptions().StartNumber;
            restartRule = containers.GetFootnoteOptions().RestartRule;
            numberStyle = containers.GetFootnoteOptions().NumberStyle;
        } else {
            containers.SetOptions(note.ParentParagraph.ParentSection.PageSetup.EndnoteOptions);
            startNumber = containers.GetEndnoteOptions().StartNumber;
            restartRule = containers.GetEndnoteOptions().RestartRule;
            numberStyle = containers.GetEndnoteOptions().NumberStyle;
        }
        // Continuous numbering starts from the configured StartNumber; every other rule starts at
        // 1. For example, StartNumber 5 gives 5 when continuous and 1 otherwise. NextOrder turns
        // this and the note kind into the order used for both ids and the mark.
        int firstNumber = restartRule == ZenbeMex.Notes.FootnoteNumberingRule.Continuous ? startNumber : 1;
        int order = NameGenerator.GetFor((NodeWrapper)parent).NextOrder(firstNumber, isFootnote);
        // Both ids use the same format with the same order and differ only in a prefix chosen by
        // note kind. This keeps each reference paired with its note.
        string referenceId = string.Format(StringResolver.Resolve(-1069052789), isFootnote ? StringResolver.Resolve(-1069175436) : StringResolver.Resolve(-1069175430), order.ToString());
        string noteId = string.Format(StringResolver.Resolve(-1069052789), isFootnote ? StringResolver.Resolve(-1069175533) : StringResolver.Resolve(-1069175546), order.ToString());
        // FormatNumber throws for an order below 1, so NextOrder must return at least 1.
        string markText = string.Format(StringResolver.Resolve(-1069175512), FormatNumber(order, numberStyle));
        // This element holds referenceId, which the back link's label targets at 262. The next
        // element links forward by using noteId in its label.
        parent.PrependElement(new ButtonElement2()).FormValue(referenceId);
        ButtonElement2 referenceLink = parent.PrependElement(new ButtonElement2());
        referenceLink.Label(StringResolver.Resolve(-1069086803) + noteId);
        InlineSpan referenceMark = new InlineSpan();
        referenceMark.Append(markText);
        referenceLink.PrependElement(referenceMark);
        // Called after the mark is inserted, because ApplyMarkStyle reads the mark's Document.
        ApplyMarkStyle(note, stylesheet, (HtmlNode)referenceMark);
        referenceLink.GetAttributes().Add((INamedValue)new CssClassList(StringResolver.Resolve(-1069175516), false));
        // The NamedReference carries noteId, so the reference link's target resolves to this
        // fragment.
        FragmentElement noteElement = (isFootnote ? containers.GetFootnotes() : containers.GetEndnotes()).PrependElement(new FragmentElement());
        noteElement.GetAttributes().Add((INamedValue)new NamedReference(noteId));
        StyleEntries.GetOrCreateEntries((HtmlNode)noteElement, null, stylesheet).Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175602), StringResolver.Resolve(-1069084612)));
        // The note's children must be converted first. The back link is inserted into the first
        // element child, and that child only exists after ProcessNodes has run.
        NodeCollectionProcessor.ProcessNodes(note.ChildNodes, (Element3)noteElement, stylesheet);
        ButtonElement2 backLink = ((Element3)noteElement).FirstElementChild().As<Element3>().InsertFirst(new ButtonElement2());
        InlineSpan backMark = new InlineSpan();
        backMark.Append(markText);
        backLink.PrependElement(backMark);
        ApplyMarkStyle(note, stylesheet, (HtmlNode)backMark);
        backLink.Label(StringResolver.Resolve(-1069086803) + referenceId);
        backLink.GetAttributes().Add((INamedValue)new CssClassList(StringResolver.Resolve(-1069175516), false));
        return note.NextSibling;
    }
    /// <summary>
    /// Returns false when the document has no containers. Otherwise it checks that both containers
    /// share the stored root and finishes each one: a non-empty container gets a separator element,
    /// and an empty one is removed. If any notes exist, a link rule is added to the stylesheet
    /// once; if none exist, the root itself is removed. The entry is always dropped afterwards.
    /// </summary>
    internal static bool TryRemoveNoteRules(HtmlCssDocument document, CssStylesheet stylesheet) {
        lock (syncRoot) {
            FootnoteConverter.NoteContainers containers;
            if (!containersByDocument.TryGetValue(document.GetId(), out containers) || containers == null) {
                return false;
            }
            Element3 footnotes = containers.GetFootnotes();
            Element3 endnotes = containers.GetEndnotes();
            FragmentElement root = ((NodeWrapper)footnotes).Parent().As<FragmentElement>();
            FragmentElement endnotesRoot = ((NodeWrapper)endnotes).Parent().As<FragmentElement>();
            // Enforces the invariant that footnotes and endnotes sit directly under the registered
            // root. Anything else throws before the tree is changed.
            if ((object)root != (object)endnotesRoot || (object)root != (object)containers.GetRoot()) {
                throw new System.InvalidOperationException(StringResolver.Resolve(-1069175596));
            }
            bool hasFootnotes = footnotes.ChildCount() > 0;
            bool hasEndnotes = endnotes.ChildCount() > 0;
            if (hasFootnotes) {
                DeclarationCollection footnoteSeparator = StyleEntries.GetOrCreateEntries((HtmlNode)footnotes.InsertFirst(new GenericBlockElement()), null, stylesheet);
                // The separator is 33% wide and 1px high, with left text alignment and name/value
                // declarations.
                footnoteSeparator.Add((IOptionalValue)CssWidth.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(33f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)));
                footnoteSeparator.Add((IOptionalValue)Height.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(1f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Px)));
                footnoteSeparator.Add((IOptionalValue)TextAlign.Left);
                footnoteSeparator.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175621), StringResolver.Resolve(-1069058991)));
                // The number style and start number are stored as integer text so they can be read
                // back from the declarations.
                footnoteSeparator.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175741), ((int)containers.GetFootnoteOptions().NumberStyle).ToString()));
                footnoteSeparator.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175700), containers.GetFootnoteOptions().StartNumber.ToString()));
            } else {
                ((NodeWrapper)footnotes).Remove();
            }
            if (hasEndnotes) {
                DeclarationCollection endnoteSeparator = StyleEntries.GetOrCreateEntries((HtmlNode)endnotes.InsertFirst(new GenericBlockElement()), null, stylesheet);
                endnoteSeparator.Add((IOptionalValue)CssWidth.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(33f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)));
                endnoteSeparator.Add((IOptionalValue)Height.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(1f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Px)));
                endnoteSeparator.Add((IOptionalValue)TextAlign.Left);
                endnoteSeparator.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175621), StringResolver.Resolve(-1069084612)));
                endnoteSeparator.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175741), ((int)containers.GetEndnoteOptions().NumberStyle).ToString()));
                endnoteSeparator.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175700), containers.GetEndnoteOptions().StartNumber.ToString()));
            } else {
                ((NodeWrapper)endnotes).Remove();
            }
            bool result;
            if (hasFootnotes | hasEndnotes) {
                string selectorText = SelectorGroup.FromSimple((IAttributeSelector)new IdSelector(StringResolver.Resolve(-1069175516))).ToString();
                // The indexer lookup prevents a second copy of the link rule when this runs again
                // with the same stylesheet.
                if (stylesheet[selectorText, false] == null) {
                    DeclarationCollection linkDeclarations = new DeclarationCollection();
                    linkDeclarations.Add((IOptionalValue)TextDecoration.None);
                    linkDeclarations.Add((IOptionalValue)new ColorValue(PackedColor.NamedColors.BasicColors.Black));
                    stylesheet.Add(new StyleBlock(SelectorGroup.FromSimple((IAttributeSelector)new IdSelector(StringResolver.Resolve(-1069175516))), linkDeclarations));
                }
                result = true;
            } else {
                ((NodeWrapper)root).Remove();
                result = false;
            }
            // Dropping the entry means the next BuildFootnote call for this document creates fresh
            // containers.
            containersByDocument.Remove(document.GetId());
            return result;
        }
    }
    /// <summary>
    /// Unlike TryRemoveNoteRules, this writes a separator into both containers regardless of
    /// content. The separator also carries restart rule and position, and uses a zero left margin
    /// instead of text alignment. The declarations are attached as a DeclarationBlock attribute,
    /// and the document's entry is then removed.
    /// </summary>
    internal static void StoreNoteOptions(Element3 element, CssStylesheet stylesheet, ZenbeMex.PageSetup pageSetup) {
        FootnoteConverter.NoteContainers containers = GetContainers(element);
        Element3 footnotes = containers.GetFootnotes();
        Element3 endnotes = containers.GetEndnotes();
        ((NodeWrapper)endnotes).Parent().PrependElement(endnotes);
        // When the containers hold no footnote options, the page setup passed in supplies them.
        // The same fallback applies to endnotes at 339.
        ZenbeMex.Notes.FootnoteOptions footnoteOptions = containers.GetFootnoteOptions() ?? pageSetup.FootnoteOptions;
        GenericBlockElement footnoteSeparator = footnotes.InsertFirst(new GenericBlockElement());
        DeclarationBlock footnoteBlock = new DeclarationBlock();
        DeclarationCollection footnoteDeclarations = footnoteBlock.Declarations();
        footnoteDeclarations.Add((IOptionalValue)CssWidth.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(33f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)));
        footnoteDeclarations.Add((IOptionalValue)Height.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(1f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Px)));
        footnoteDeclarations.Add((IOptionalValue)MarginLeft.Zero);
        footnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175621), StringResolver.Resolve(-1069058991)));
        footnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175741), ((int)footnoteOptions.NumberStyle).ToString()));
        footnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175700), footnoteOptions.StartNumber.ToString()));
        footnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175795), ((int)footnoteOptions.RestartRule).ToString()));
        footnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175763), ((int)footnoteOptions.Position).ToString()));
        footnoteSeparator.GetAttributes().Set((INamedValue)footnoteBlock);
        ZenbeMex.Notes.EndnoteOptions endnoteOptions = containers.GetEndnoteOptions() ?? pageSetup.EndnoteOptions;
        GenericBlockElement endnoteSeparator = endnotes.InsertFirst(new GenericBlockElement());
        DeclarationBlock endnoteBlock = new DeclarationBlock();
        DeclarationCollection endnoteDeclarations = endnoteBlock.Declarations();
        endnoteDeclarations.Add((IOptionalValue)CssWidth.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(33f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)));
        endnoteDeclarations.Add((IOptionalValue)Height.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(1f, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Px)));
        endnoteDeclarations.Add((IOptionalValue)MarginLeft.Zero);
        endnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175621), StringResolver.Resolve(-1069084612)));
        endnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175741), ((int)endnoteOptions.NumberStyle).ToString()));
        endnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175700), endnoteOptions.StartNumber.ToString()));
        endnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175795), ((int)endnoteOptions.RestartRule).ToString()));
        endnoteDeclarations.Add((IOptionalValue)new CssDeclaration2(StringResolver.Resolve(-1069175763), ((int)endnoteOptions.Position).ToString()));
        endnoteSeparator.GetAttributes().Set((INamedValue)endnoteBlock);
        // Only the dictionary removal needs the lock; the tree edits above run outside it.
        lock (syncRoot) {
            containersByDocument.Remove(((NodeWrapper)element).Document().GetId());
        }
    }
    /// <summary>
    /// Numbers below 1 throw. Arabic and DecimalFullWidth2 both produce plain decimal digits. Any
    /// style without a case throws, with the style's name, its integer value and the number in the
    /// message.
    /// </summary>
    private static string FormatNumber(int number, ZenbeMex.NumberStyle style) {
        if (number < 1) {
            throw new System.ArgumentOutOfRangeException(StringResolver.Resolve(-1069174839), StringResolver.Resolve(-1069175338));
        }
        switch (style) {
        case ZenbeMex.NumberStyle.LowercaseRoman:
            return RomanNumerals.FormatRoman(number, false);
        case ZenbeMex.NumberStyle.UppercaseRoman:
            return RomanNumerals.FormatRoman(number, true);
        case ZenbeMex.NumberStyle.Arabic:
        case ZenbeMex.NumberStyle.DecimalFullWidth2:
            return number.ToString();
        case ZenbeMex.NumberStyle.LowercaseLetter:
            return AlphabeticNumbering.ToAlphabetic(number, false);
        case ZenbeMex.NumberStyle.UppercaseLetter:
            return AlphabeticNumbering.ToAlphabetic(number, true);
        case ZenbeMex.NumberStyle.ChicagoManual:
            return FootnoteMarks.GetFootnoteMark(number);
        default:
            throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069174842), style, (int)style, number));
        }
    }
    /// <summary>
    /// Returns the cached containers when present. Otherwise it walks up from element to the first
    /// ancestor carrying a particular class. If such an ancestor exists, its existing layout is
    /// reused, with a new paragraph added for endnotes. If not, a new root and two fragments are
    /// created under the element returned by GetStyleFactory. The result is registered under the
    /// document id.
    /// </summary>
    private static FootnoteConverter.NoteContainers GetContainers(Element3 element) {
        System.Guid documentId = ((NodeWrapper)element).Document().GetId();
        FootnoteConverter.NoteContainers containers;
        lock (syncRoot) {
            if (containersByDocument.TryGetValue(documentId, out containers) && containers != null) {
                return containers;
            }
        }
        SectionElement2 body = ((NodeWrapper)element).Document().GetStyleFactory();
        // The walk ends with element set to null when no ancestor has the class, which selects the
        // branch that builds new containers.
        while (element != null && !element.GetAttributes().GetClassList().Contains(StringResolver.Resolve(-1069094574))) {
            element = ((NodeWrapper)element).Parent();
        }
        Element3 root;
        Element3 footnotes;
        Element3 endnotes;
        if (element != null) {
            // Reuses the first matching descendant as root and its first child as the footnote
            // container. The endnote paragraph is given a class so it can be recognised.
            root = (Element3)element.FindElementsByClass(StringResolver.Resolve(-1069074400))[0];
            footnotes = (Element3)((NodeWrapper)root).FirstChild();
            endnotes = root.PrependElement(new ParagraphElement());
            endnotes.GetAttributes().GetClassList().Add(StringResolver.Resolve(-1069183824));
        } else {
            root = body.PrependElement(new FragmentElement());
            footnotes = root.PrependElement(new FragmentElement());
            endnotes = root.PrependElement(new FragmentElement());
        }
        lock (syncRoot) {
            containers = new FootnoteConverter.NoteContainers(root, footnotes, endnotes);
            containersByDocument.Add(documentId, containers);
        }
        return containers;
    }
    /// <summary>
    /// Styles a note mark from the first inline of the note's first paragraph. A built-in character
    /// style, other than DefaultParagraphFont, gets a stylesheet rule keyed by its StyleIdentifier
    /// name; an existing rule is reused, otherwise one is converted and added. The mark also gets
    /// that class. Only font settings that differ from that rule are written onto the mark.
    /// </summary>
    private static void ApplyMarkStyle(ZenbeMex.CompositeNode note, CssStylesheet stylesheet, HtmlNode mark) {
        ZenbeMex.Paragraph paragraph = (ZenbeMex.Paragraph)note.FirstChild;
        // An empty first paragraph leaves the mark unstyled. This also keeps paragraph.FirstChild
        // from being read when there is nothing in it.
        if (paragraph.Count == 0) {
            return;
        }
        ZenbeMex.Inline firstInline = (ZenbeMex.Inline)paragraph.FirstChild;
        ZenbeMex.Style style = firstInline.Font.Style;
        DeclarationCollection styleDeclarations = null;
        if (style != null && style.BuiltIn && style.Type == ZenbeMex.StyleType.Character && style.StyleIdentifier != ZenbeMex.StyleIdentifier.DefaultParagraphFont) {
            string className = style.StyleIdentifier.ToString();
            ValueList2 selector = new ValueList2((IAttributeSelector)new LiteralValue(StringResolver.Resolve(-1069093891)), (IAttributeSelector)new IdSelector(className), (IAttributeSelector)null, (IAttributeSelector)null);
            StyleBlock existing = stylesheet.GetDeclaration((ISelector)selector, false);
            if (existing != null) {
                styleDeclarations = existing.GetContents();
            } else {
                StyleBlock block = StyleConverter.ConvertStyle(style, ((NodeWrapper)mark).Document().IsCssRoot());
                styleDeclarations = block.GetContents();
                block.SetSource((ISelector)selector);
                stylesheet.Add(block);
            }
            mark.GetAttributes().GetClassList().Add(className);
        }
        DeclarationCollection inlineDeclarations = new DeclarationCollection();
        DeclarationCollection fontDeclarations = new DeclarationCollection();
        // AppendFontStyles fills two collections. The inline set is used when no style rule
        // applies, and the font set is compared against the style rule's declarations.
        CssStyleConverter.AppendFontStyles(firstInline.Font, null, inlineDeclarations, fontDeclarations);
        if (styleDeclarations != null && !styleDeclarations.IsEmpty()) {
            // When every font declaration already matches the rule, the class alone styles the
            // mark and nothing is written inline.
            DeclarationCollection changed = StyleEntries.ExcludeUnchanged(styleDeclarations, fontDeclarations);
            if (changed.IsEmpty()) {
                return;
            }
            DeclarationCollection entries = StyleEntries.GetOrCreateEntries(mark, null, stylesheet);
            // The mark is expected to have no declarations yet. Finding some means it was styled
            // twice, and this throws instead of merging.
            if (!entries.IsEmpty()) {
                throw new System.InvalidOperationException(StringResolver.Resolve(-1069174968));
            }
            entries.MergeFrom(changed, false);
            return;
        }
        if (inlineDeclarations.IsEmpty()) {
            return;
        }
        StyleEntries.GetOrCreateEntries(mark, inlineDeclarations, stylesheet);
    }
    private sealed partial class NoteContainers {
        /// <summary>
        /// There is no initializer, so both fields stay null until assigned.
        /// </summary>
        private ZenbeMex.Notes.FootnoteOptions footnoteOptions;

        private ZenbeMex.Notes.EndnoteOptions endnoteOptions;

        /// <summary>
        /// Root is expected to be the direct parent of both containers; TryRemoveNoteRules checks
        /// this before it edits the tree.
        /// </summary>
        internal NoteContainers(Element3 root, Element3 footnotes, Element3 endnotes) {
            SetRoot(root);
            SetFootnotes(footnotes);
            SetEndnotes(endnotes);
        }
    }
}
