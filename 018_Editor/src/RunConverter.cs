/*
 * Turns document runs and special characters into markup nodes and gathers the CSS declarations
 * each run produces. ConvertRuns walks a chain of sibling runs, stepping over empty bookmarks
 * between them. It sends each run either through RunCharEnumerator, for bidirectional paragraphs,
 * or through ConvertRun. ConvertRun handles single control characters, revision wrapping, text
 * escaping via ProcessText and language tagging, then calls ProcessCharStyles. ProcessCharStyles
 * reuses or registers a stylesheet block for built-in character styles and records font
 * formatting. When two consecutive runs both carry a border entry, the earlier run's right side
 * and the later run's left side are reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using ZenbeMex;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal static partial class RunConverter
{
    /// <summary>
    /// Returns the node after the last converted run, or null when the chain ends, so the caller
    /// can continue its walk from there.
    /// </summary>
    internal static Node ConvertRuns(Run srcRun, Element3 markup, DeclarationCollection inherited, CssStylesheet stylesheet)
    {
        if (srcRun == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069162966), StringResolver.bsm(-1069186044));
        }

        if (markup == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069162969), StringResolver.bsm(-1069181779));
        }

        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069162948), StringResolver.bsm(-1069181854));
        }

        // isProtected needs the fragment that GetChild returns for argument 1 and both attribute
        // checks on it. It is computed once and applies to every run in the chain.
        FragmentElement fragment = ((NodeWrapper)markup).As().izz().GetChild<FragmentElement>(1);
        bool isProtected = fragment != null
            && fragment.GetAttributes().iky().ggt(StringResolver.bsm(-1069183236))
            && fragment.GetAttributes().Contains(StringResolver.bsm(-1069074055));

        Run nextRun = srcRun;
        DeclarationCollection previous = null;
        Node next;
        do
        {
            // Every step must be a Run. Any other node type aborts the whole conversion, and the
            // message carries the type's name and numeric value.
            if (nextRun.NodeType != NodeType.Run)
            {
                throw new ArgumentException(string.Format(StringResolver.bsm(-1069166135), nextRun.NodeType, (int)nextRun.NodeType));
            }

            // The enumerator is fully configured before Process runs. The run that GetRun returns
            // afterwards is the one whose next sibling the loop takes.
            if (nextRun.ParentParagraph.ParagraphFormat.Bidi)
            {
                RunCharEnumerator bidiRun = new RunCharEnumerator(nextRun, markup);
                bidiRun.SetProtected(isProtected);
                bidiRun.SetStylesheet(stylesheet);
                bidiRun.SetInheritedStyles(inherited);
                RunCharEnumerator.Process(bidiRun);
                nextRun = bidiRun.GetRun();

                // Pairing needs both collections non-empty and both holding the border entry.
                // Because previous is set only after this check, each run is paired only with the
                // run just before it.
                if (previous != null && !CollectionHelpers.IsEmpty<IOptionalValue>(bidiRun.GetRunStyles()) && !CollectionHelpers.IsEmpty<IOptionalValue>(previous)
                    && previous.Contains(StringResolver.bsm(-1069137736)) && bidiRun.GetRunStyles().Contains(StringResolver.bsm(-1069137736)))
                {
                    BorderValue previousBorder = (BorderValue)previous[StringResolver.bsm(-1069137736)];
                    BorderValue currentBorder = (BorderValue)bidiRun.GetRunStyles()[StringResolver.bsm(-1069137736)];
                    previousBorder.ResetSide(Side.Right);
                    currentBorder.ResetSide(Side.Left);
                }

                previous = bidiRun.GetRunStyles();
            }
            else
            {
                // ConvertRun returns null for a tab, a vertical tab, a lone space, an
                // end-of-section run or a run without styles. previous then becomes null, so the
                // following run is not border-paired.
                DeclarationCollection runStyles = ConvertRun(nextRun, markup, inherited, stylesheet, isProtected);
                if (previous != null && !CollectionHelpers.IsEmpty<IOptionalValue>(runStyles) && !CollectionHelpers.IsEmpty<IOptionalValue>(previous)
                    && previous.Contains(StringResolver.bsm(-1069137736)) && runStyles.Contains(StringResolver.bsm(-1069137736)))
                {
                    BorderValue previousBorder = (BorderValue)previous[StringResolver.bsm(-1069137736)];
                    BorderValue currentBorder = (BorderValue)runStyles[StringResolver.bsm(-1069137736)];
                    previousBorder.ResetSide(Side.Right);
                    currentBorder.ResetSide(Side.Left);
                }

                previous = runStyles;
            }

            // Only the bidi branch can leave nextRun null here, when GetRun returned null, and the
            // method then returns null.
            if (nextRun == null)
            {
                next = null;
            }
            else
            {
                next = nextRun.NextSibling;
                nextRun = next as Run;
                // A non-run sibling may be an empty bookmark, and the walk continues only if the
                // node after it is a run. Otherwise the loop ends and next, the non-run sibling
                // itself, is returned.
                if (next != null && nextRun == null)
                {
                    Node afterBookmark = BookmarkConverter.SkipEmptyBookmark(next);
                    if (afterBookmark != null && afterBookmark.NodeType == NodeType.Run)
                    {
                        nextRun = (Run)afterBookmark;
                    }
                }
            }
        }
        while (nextRun != null);

        return next;
    }

    /// <summary>
    /// Text of exactly the single character U+0002 produces no markup, and any other text is
    /// prepended as a text element. Either way the next sibling is returned.
    /// </summary>
    internal static Node ConvertSpecialChar(SpecialChar specialChar, Element3 markup)
    {
        string content = specialChar.GetText();
        if (content.Length == 1 && content[0] == '\u0002')
        {
            return specialChar.NextSibling;
        }

        markup.PrependElement(new TextElement2(content));
        return specialChar.NextSibling;
    }

    private static DeclarationCollection ConvertRun(Run srcRun, Element3 markup, DeclarationCollection inherited, CssStylesheet stylesheet, bool isProtected)
    {
        // Empty text is accepted only in a paragraph that ends a section, where null is returned.
        // Anywhere else it throws.
        string txt = srcRun.Text;
        if (string.IsNullOrEmpty(txt))
        {
            if (srcRun.ParentParagraph.IsEndOfSection)
            {
                return null;
            }

            throw new InvalidOperationException(StringResolver.bsm(-1069162942));
        }

        char runChar = txt[0];
        // For a one-character run, tab adds nothing, and form feed adds a flow element styled with
        // PageBreakBefore.Always and ClearValue.Both. A vertical tab adds a bare flow element. A
        // space is appended to the container from AllowsChildren; if Append throws
        // InvalidOperationException, a prepended text element is used instead, and if no Element3
        // is returned, the space is dropped.
        if (txt.Length == 1)
        {
            if (runChar == '\t')
            {
                return null;
            }

            if (runChar == '\f')
            {
                DeclarationCollection breakStyles = StyleEntries.GetOrCreateEntriesByName(markup.PrependElement(new FlowElement()), null, stylesheet);
                breakStyles.Add(PageBreakBefore.Always);
                breakStyles.Add(ClearValue.Both);
                return breakStyles;
            }

            if (runChar == '\v')
            {
                markup.PrependElement(new FlowElement());
                return null;
            }

            if (runChar == ' ')
            {
                Element3 container = markup.AllowsChildren() as Element3;
                if (container != null)
                {
                    try
                    {
                        container.Append(" ");
                    }
                    catch (InvalidOperationException)
                    {
                        markup.PrependElement(new TextElement2(" "));
                    }
                }

                return null;
            }
        }

        Element3 target = markup;
        // Inserted or deleted runs place their text inside the element BuildRevisionAnnotation
        // returns rather than directly in markup.
        if (srcRun.IsDeleteRevision || srcRun.IsInsertRevision)
        {
            target = RevisionAnnotationBuilder.BuildRevisionAnnotation(srcRun, markup, stylesheet);
        }

        // A leading vertical tab in a longer run becomes a flow element and is removed from the
        // text.
        if (runChar == '\v')
        {
            target.PrependElement(new FlowElement());
            txt = txt.Substring(1);
        }

        bool hasSnbsp = false;
        // A leading U+000E is removed and recorded, so ProcessCharStyles adds its three extra
        // declarations.
        if (runChar == '\u000E')
        {
            txt = txt.Substring(1);
            hasSnbsp = true;
        }

        TextElement2 content = target.PrependElement(ProcessText(txt));
        // A language attribute is added only when the markup is protected and the run's locale
        // differs from the default font's.
        if (!isProtected || srcRun.Document.Styles.DefaultFont.LocaleId == srcRun.Font.LocaleId)
        {
            return ProcessCharStyles(srcRun, inherited, stylesheet, content, hasSnbsp);
        }

        // Bidi fonts use LocaleIdBi. Otherwise the far-east locale is used when it differs from
        // LocaleId, for example 1033 against 2052 gives 2052, and LocaleId is used when the two
        // are equal.
        int locale = srcRun.Font.Bidi
                         ? srcRun.Font.LocaleIdBi
                         : srcRun.Font.LocaleId != srcRun.Font.LocaleIdFarEast
                             ? srcRun.Font.LocaleIdFarEast
                             : srcRun.Font.LocaleId;

        // A result of 1024 is replaced by the document default font's locale.
        if (locale == 1024)
        {
            locale = srcRun.Document.Styles.DefaultFont.LocaleId;
        }

        content.GetAttributes().epy(new Language(locale));
        return ProcessCharStyles(srcRun, inherited, stylesheet, content, hasSnbsp);
    }

    private static DeclarationCollection ProcessCharStyles(
                      Run srcRun,
                      DeclarationCollection inherited,
                      CssStylesheet stylesheet,
                      TextElement2 content,
                      bool isSnbsp)
    {
        Style documentStyle = srcRun.Font.Style;
        DeclarationCollection styInline = null;
        // Only built-in character styles other than the default paragraph font are handled. The
        // stylesheet lookup uses criteria made from a resolved literal and an id selector named
        // after the style identifier.
        if (documentStyle != null && documentStyle.BuiltIn
            && documentStyle.Type == StyleType.Character
            && documentStyle.StyleIdentifier != StyleIdentifier.DefaultParagraphFont)
        {
            string key = documentStyle.StyleIdentifier.ToString();
            ValueList2 criteria = new ValueList2(
                new LiteralValue(StringResolver.bsm(-1069094810)),
                new IdSelector(key),
                null,
                null);

            // An existing block is reused. Otherwise one is built with StyleConverter.dvj, given
            // the same criteria and added, so later runs with this style find it.
            StyleBlock sinInline = stylesheet.GetDeclaration(criteria, false);
            if (sinInline != null)
            {
                styInline = sinInline.GetContents();
            }
            else
            {
                StyleBlock style = StyleConverter.dvj(documentStyle, true);
                styInline = style.GetContents();
                style.SetSource(criteria);
                stylesheet.Add(style);
            }

            content.GetAttributes().iky().ggu(key);
        }

        // contentSpecifications collects the element's own declarations, and overrides is what
        // ExcludeUnchanged later weighs against the character style.
        DeclarationCollection contentSpecifications = new DeclarationCollection();
        DeclarationCollection overrides = new DeclarationCollection();
        if (isSnbsp)
        {
            contentSpecifications.Add(new CssDeclaration2(StringResolver.bsm(-1069166158), StringResolver.bsm(-1069110656)));
            contentSpecifications.Add(new CssDeclaration2(StringResolver.bsm(-1069166256), StringResolver.bsm(-1069110656)));
            contentSpecifications.Add(new CssDeclaration2(StringResolver.bsm(-1069166222), StringResolver.bsm(-1069110656)));
        }

        CssStyleConverter.AppendFontStyles(srcRun.Font, inherited, contentSpecifications, overrides);
        DeclarationCollection formatting;
        // With a non-empty character style, only the declarations ExcludeUnchanged keeps are
        // merged, and the element's entries must still be empty or this throws.
        // contentSpecifications is not used on this path.
        if (styInline != null && !styInline.IsEmpty())
        {
            formatting = StyleEntries.ExcludeUnchanged(styInline, overrides);
            if (!formatting.IsEmpty())
            {
                DeclarationCollection entries = StyleEntries.GetOrCreateEntriesByName(content, null, stylesheet);
                if (!entries.IsEmpty())
                {
                    throw new InvalidOperationException(StringResolver.bsm(-1069174968));
                }

                entries.MergeFrom(formatting, false);
                return entries;
            }

            return null;
        }

        // Without a character style, the collected declarations become the element's entries and
        // are returned for border pairing in ConvertRuns.
        if (!contentSpecifications.IsEmpty())
        {
            StyleEntries.GetOrCreateEntriesByName(content, contentSpecifications, stylesheet);
            return contentSpecifications;
        }

        return null;
    }

    /// <summary>
    /// Escapes angle brackets and splits the text into nodes. These are text pieces, a flow element
    /// for each vertical tab, and, for each run of two or more spaces, an element holding count
    /// minus one copies of one resolved string plus another, marked by an enabled import block. A
    /// single space stays a plain space. A lone text element is returned directly. Otherwise the
    /// nodes are added, with PrependElement, into a new wrapper.
    /// </summary>
    private static TextElement2 ProcessText(string s)
    {
        List<HtmlNode> spaces = new List<HtmlNode>();
        int spaceCount = 0;
        StringBuilder sb = StringBuilderPool.AcquireSized(s.Length);
        foreach (char currentChar in s)
        {
            // A multi-space run before a line break goes through the run handling below.
            if (currentChar == '\v' && spaceCount < 2)
            {
                // A single pending space is kept before the break, and the buffered text becomes
                // its own element ahead of the flow element.
                if (spaceCount == 1)
                {
                    sb.Append(' ');
                    spaceCount = 0;
                }

                if (sb.Length > 0)
                {
                    spaces.Add(new TextElement2(sb.ToString()));
                    StringBuilderHelper.jan(sb);
                }

                spaces.Add(new FlowElement());
                continue;
            }

            if (currentChar == ' ')
            {
                ++spaceCount;
                continue;
            }

            // Example: for "ab   c", the text "ab" is emitted and 'c' starts the new buffer. Then
            // a space element with two repeats is added, and "c" is emitted at the end, giving
            // "ab", the spaces, then "c".
            if (spaceCount > 1)
            {
                TextElement2 plainText = new TextElement2(sb.ToString());
                spaces.Add(plainText);
                StringBuilderHelper.jan(sb);
                if (currentChar == '<')
                {
                    sb.Append(StringResolver.bsm(-1069163374));
                }
                else if (currentChar == '>')
                {
                    sb.Append(StringResolver.bsm(-1069163345));
                }
                else if (currentChar != '\v')
                {
                    sb.Append(currentChar);
                }

                TextElement2 space = new TextElement2(StringHelpers.Repeat(StringResolver.bsm(-1069163771), spaceCount - 1) + StringResolver.bsm(-1069069169));
                space.GetAttributes().Add(new DeclarationBlock(ImportMarker.Enabled));
                spaces.Add(space);
                spaceCount = 0;
                // When a vertical tab ends the space run, its flow element follows the space
                // element, and the tab itself is never buffered.
                if (currentChar == '\v')
                {
                    spaces.Add(new FlowElement());
                }

                continue;
            }

            if (spaceCount == 1)
            {
                spaceCount = 0;
                sb.Append(' ');
            }

            if (currentChar == '<')
            {
                sb.Append(StringResolver.bsm(-1069163374));
                continue;
            }

            if (currentChar == '>')
            {
                sb.Append(StringResolver.bsm(-1069163345));
                continue;
            }

            sb.Append(currentChar);
        }

        // A single trailing space is kept in the text only when buffered text remains.
        if (sb.Length > 0)
        {
            if (spaceCount == 1)
            {
                sb.Append(' ');
                spaceCount = 0;
            }

            spaces.Add(new TextElement2(sb.ToString()));
        }

        StringBuilderPool.Release(sb);
        if (spaceCount > 1)
        {
            TextElement2 space = new TextElement2(StringHelpers.Repeat(StringResolver.bsm(-1069163771), spaceCount - 1) + StringResolver.bsm(-1069069169));
            space.GetAttributes().Add(new DeclarationBlock(ImportMarker.Enabled));
            spaces.Add(space);
        }
        else if (spaceCount == 1)
        {
            spaces.Add(new TextElement2());
        }

        // Empty input still returns a node, an empty text element.
        if (spaces.Count == 0)
        {
            return new TextElement2();
        }

        if (spaces.Count == 1 && spaces[0] is TextElement2)
        {
            return (TextElement2)spaces[0];
        }

        TextElement2 plainTag = new TextElement2();
        foreach (HtmlNode node in spaces)
        {
            plainTag.PrependElement<HtmlNode>(node);
        }

        return plainTag;
    }

    internal sealed partial class RunCharEnumerator : IEnumerator
    {
        /// <summary>
        /// Shared by all instances, and filled once by the static constructor with replacements for
        /// '&lt;', '&gt;', the non-breaking space and the space.
        /// </summary>
        private static readonly Dictionary<int, string> replacementEntities;
        private readonly StringBuilder encodedCharacters;
        private int idxSrcChar;
        private Run srcRun;
        private char[] srcRunChars;
        private bool isProtected;
        private CssStylesheet stylesheet;
        private DeclarationCollection inheritedStyles;
        private DeclarationCollection runStyles;

        static RunCharEnumerator()
        {
            replacementEntities = new Dictionary<int, string>();
            replacementEntities.Add('<', StringResolver.bsm(-1069163374));
            replacementEntities.Add('>', StringResolver.bsm(-1069163345));
            replacementEntities.Add('\u00A0', StringResolver.bsm(-1069163771));
            replacementEntities.Add(' ', StringResolver.bsm(-1069163356));
        }

        /// <summary>
        /// The index starts at −1, so the first MoveNext lands on 0. The pooled builder is sized to
        /// the run's character count.
        /// </summary>
        internal RunCharEnumerator(Run srcRun, Element3 markup)
        {
            this.idxSrcChar = -1;
            this.srcRun = srcRun;
            this.srcRunChars = srcRun.Text.ToCharArray();
            this.encodedCharacters = StringBuilderPool.AcquireSized(this.srcRunChars.Length);
            this.markup = markup;
            Initialize(this);
        }

        /// <summary>
        /// Returns false once the index passes the last character. For an empty run, the first call
        /// already returns false.
        /// </summary>
        public bool MoveNext()
        {
            this.idxSrcChar++;
            return this.idxSrcChar < this.srcRunChars.Length;
        }

        /// <summary>
        /// Only the index is rewound, and the builder's content is left as it is.
        /// </summary>
        public void Reset()
        {
            this.idxSrcChar = -1;
        }
    }

    private sealed partial class LookupKey
    {
        private bool isResolved;
        private string name;
        private string value;

        /// <summary>
        /// Parsing happens immediately, during construction.
        /// </summary>
        internal LookupKey(string key)
        {
            Parse(key);
        }
    }
}
