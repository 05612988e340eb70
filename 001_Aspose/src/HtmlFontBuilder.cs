/*
 * Turns inline HTML inside Markdown cell text into Aspose.Cells FontSetting runs, and also
 * produces line breaks, images and a pending hyperlink on the owning loader. Begin binds the
 * output text buffer, the FontSetting list and a default size. ParseTagAt then receives a string
 * that begins at '<', together with the current text offset. Opening tags go onto openTags with
 * their start offset. A closing tag removes its nearest match and records a span covering the text
 * in between, with a snapshot of every tag still open. EmitFontSettings turns those spans, clipped
 * to a limit, into FontSettings, and CloseAllTags flushes any tags left open.
 */
using System;
internal sealed class HtmlFontBuilder
{
    /// <summary>
    /// Receives the side effects: WrapNext after a line break, images placed at its current
    /// RowIndex/ColumnIndex, and pending hyperlink targets.
    /// </summary>
    private readonly MarkdownWorkbookLoader owner;
    private readonly Aspose.Cells.Workbook workbook;

    // ── Per-iteration state ─────────────────────────────
    private System.Text.StringBuilder text;
    private System.Collections.Generic.List<Aspose.Cells.FontSetting> fontSettings;
    private double defaultSize;

    // Active tag stack (for nesting: <b> inside <i>)
    private readonly System.Collections.Generic.List<ItemDescriptor> openTags = new System.Collections.Generic.List<ItemDescriptor>();
    // Pending spans still covering the next run of text
    private readonly System.Collections.Generic.List<RangeBlock> pendingSpans = new System.Collections.Generic.List<RangeBlock>();

    internal HtmlFontBuilder(MarkdownWorkbookLoader owner, Aspose.Cells.Workbook workbook)
    {
        this.owner = owner;
        this.workbook = workbook;
    }

    /// <summary>
    /// Call this before parsing each text. It rebinds the buffers and discards tags and spans left
    /// from the previous text, so unclosed tags never carry over between texts.
    /// </summary>
    internal void Begin(
        System.Text.StringBuilder sb,
        System.Collections.Generic.List<Aspose.Cells.FontSetting> list,
        double defSize)
    {
        text = sb;
        fontSettings = list;
        defaultSize = defSize;
        openTags.Clear();
        pendingSpans.Clear();
    }

    /// <summary>
    /// Quick pre-check only: it accepts "&lt;x", "&lt;!" and "&lt;/x" where x is a letter, so "&lt;
    /// b" or "&lt;3" stay plain text.
    /// </summary>
    internal static bool IsTagStart(string s)
    {
        if(s.Length < 2 || s[0] != '<')
            return false;
        char c = s[1];
        if(char.IsLetter(c) || c == '!')
            return true;
        return c == '/' && s.Length > 2 && char.IsLetter(s[2]);
    }

    /// <summary>
    /// Returns how many characters of xs form a tag, or 0 when they should be kept as literal text.
    /// i is the current offset in the output text and may be advanced by ProcessNode.
    /// </summary>
    internal int ParseTagAt(string xs, ref int i)
    {
        // Comments are consumed up to the matched terminator plus three characters, or through the
        // end of xs when no terminator exists.
        if(xs.Length > 4 && xs[1] == '!' && xs[2] == '-' && xs[3] == '-')
        {
            int end = xs.IndexOf(StringTable.xjd(-301229472), 4);
            return end >= 0 ? end + 3 : xs.Length;
        }

        // Other <! or <? constructs are swallowed up to their closing '>', but an unterminated one
        // returns 0 so it stays as text.
        if(xs.Length > 2 && (xs[1] == '!' || xs[1] == '?'))
        {
            int r = FindTagEnd(xs, 1);
            return r >= 0 ? r + 1 : 0;
        }


        // Name scan: "</b >" passes with ni stopping at the space, while "<b" at the end of input
        // or "<b=" returns 0.
        int ni = 1;
        if(ni < xs.Length && xs[ni] == '/')
            ni++;
        if(ni >= xs.Length || !char.IsLetter(xs[ni]))
            return 0;
        while(ni < xs.Length && (char.IsLetterOrDigit(xs[ni]) || xs[ni] == '-'))
            ni++;

        if(ni >= xs.Length)
            return 0;

        char tc = xs[ni];
        if(tc != ' ' && tc != '\t' && tc != '>' && tc != '/' && tc != '\r' && tc != '\n')
            return 0;

        // The name is already checked, so this only has to skip quoted attribute values: in <a
        // href="x>y"> the inner '>' is ignored.
        int gt = FindTagEnd(xs, 1);
        if(gt < 0)
            return 0;

        string tag = xs.Substring(0, gt + 1);
        HtmlNode node = ParseTag(tag);

        if(node == null)
            return 0;

        // End tags close formatting at the current offset. Start tags may move i, as a <br> does
        // by one character.
        if(node.buqa == ContentKind2.EndTag)
        {
            this.CloseTag(node.buqg, i);
        }
        else
        {
            i = this.ProcessNode(node, i);
        }
        return tag.Length;
    }

    /// <summary>
    /// Inside a "..." or '...' value every character, '&gt;' included, is skipped until the same
    /// quote closes. The result is the index of the first unquoted '&gt;', or -1.
    /// </summary>
    internal static int FindTagEnd(string s, int i)
    {
        char ch = '\0';
        for(int n = i; n < s.Length; n++)
        {
            char c = s[n];

            if(ch != '\0')
            {
                if(c == ch)
                    ch = '\0';
            }

            else if(c == '"' || c == '\'')
                ch = c;

            else if(c == '>')
                return n;
        }

        return -1;
    }

    internal static HtmlNode ParseTag(string s)
    {
        // Runs a single tag string through MarkupTokenizer. Anything whose first token is not an
        // element yields null, which callers treat as not a tag.
        MarkupTokenizer xrdr = new MarkupTokenizer(
            new System.IO.MemoryStream(
                System.Text.Encoding.UTF8.GetBytes(s)),
            System.Text.Encoding.UTF8);

        xrdr.Rewind();
        if(xrdr.ReadNodeType() != TokenKind3.CElem)
            return null;
        return xrdr.ReadElement(new HtmlNode(), true);
    }

    internal static HtmlNode ParseFirstTag(string xs)
    {
        // Text before the first '<' is ignored, and the end search starts just after it.
        int left = xs.IndexOf('<');
        if(left < 0)
            return null;
        int end = FindTagEnd(xs, left + 1);
        if(end < 0)
            return null;
        string element = xs.Substring(left, end - left + 1);
        return ParseTag(element);
    }

    // ═══════════════════════════════════════════════════
    //  开始 / 自闭合 标签
    // ═══════════════════════════════════════════════════

    internal int ProcessNode(HtmlNode n, int i)
    {
        // Self-closing syntax never goes on the stack. Neither do br, image and bookmark, even
        // when written as start tags.
        if(n.buqa == ContentKind2.SelfClosingA
         || n.buqh == ElementKind.BrA
         || n.buqh == ElementKind.Image
         || n.buqh == ElementKind.Bookmark)
            return this.HandleSelfClosing(n, i);

        switch(n.buqh)
        {
            case ElementKind.Bold:
            case ElementKind.Strong:
            case ElementKind.Italic:
            case ElementKind.Emphasis:
            case ElementKind.Underline:
            case ElementKind.Strikethrough:
            case ElementKind.Strikethrough2:
            case ElementKind.Deleted:
            case ElementKind.Code:
            case ElementKind.Subscript:
            case ElementKind.Superscript:
                ItemDescriptor tag = new ItemDescriptor();
                tag.Target = n.buqh;
                tag.Title = n.buqg;
                // Version records the text offset where the formatting starts, and Title is the
                // name that CloseTag later matches.
                tag.Version = i;
                openTags.Add(tag);
                break;

            case ElementKind.Span:
            case ElementKind.LegacyFont:
                ItemDescriptor full = new ItemDescriptor();
                full.Target = n.buqh;
                full.Title = n.buqg;
                full.Version = i;
                // The style attribute is parsed into CSS declarations once here and applied only
                // when a span is emitted.
                if(n.buqj != null)
                {
                    var buffers = new SettingsParser();
                    buffers.SetSourceText(n.buqj);
                    full.Items = buffers.ParseAll();
                }
                // These three attributes become color (Note), size (Path) and face name (Tag) in
                // ApplyLegacyFontAttributes.
                if(n.buqh == ElementKind.LegacyFont)
                {
                    full.Note = n.burf(StringTable.xjd(-301351487));
                    full.Path = n.burf(StringTable.xjd(-301266055));
                    full.Tag = n.burf(StringTable.xjd(-301260918));
                }
                openTags.Add(full);
                break;

            case ElementKind.LegacyA:
                ItemDescriptor anchor = new ItemDescriptor();
                anchor.Target = n.buqh;
                anchor.Title = n.buqg;
                anchor.Version = i;
                // The attribute stored in Author becomes the hyperlink target when the anchor
                // closes.
                anchor.Author = n.burf(StringTable.xjd(-301425542));
                openTags.Add(anchor);
                break;
        }
        // Unlisted elements are ignored and leave i unchanged.
        return i;
    }

    private int HandleSelfClosing(HtmlNode n, int i)
    {
        switch(n.buqh)
        {
            case ElementKind.BrA:
                // The newline takes one character of text, hence i + 1, so later tags start after
                // it.
                text.Append('\n');
                owner.WrapNext = true;
                return i + 1;

            case ElementKind.Image:
                // Images attach to the owner's current cell; a missing or empty attribute adds
                // nothing.
                string c1 = n.burf(StringTable.xjd(-301426371));
                if(!string.IsNullOrEmpty(c1))
                {
                    owner.AddImage(owner.RowIndex, owner.ColumnIndex, c1);
                }
                return i;

            default:
                return i;
        }
    }

    // ═══════════════════════════════════════════════════
    //  闭合标签
    // ═══════════════════════════════════════════════════

    internal void CloseTag(string tn, int i)
    {
        // Searches from the top for the most recent tag with exactly this name and removes only
        // that one, so in <b><i>x</b> the i stays open. A closing tag with no match is ignored.
        for(int n = openTags.Count - 1; n >= 0; n--)
        {
            ItemDescriptor t = openTags[n];
            if(t.Title == tn)
            {
                openTags.RemoveAt(n);
                this.AddSpan(t, i);
                return;
            }
        }
    }

    // 标签栈结束
    internal void CloseAllTags(int i)
    {
        // Removing the innermost tag first means each AddSpan snapshot still holds the outer tags,
        // so nested formatting is combined.
        while(openTags.Count > 0)
        {
            ItemDescriptor t = openTags[openTags.Count - 1];
            openTags.RemoveAt(openTags.Count - 1);
            this.AddSpan(t, i);
        }
    }

    // ═══════════════════════════════════════════════════
    //  Span 生成
    // ═══════════════════════════════════════════════════

    private void AddSpan(ItemDescriptor tag, int i)
    {
        // Anchors produce no font span. One that wrapped at least one character stores its target
        // under a fixed key, replacing any earlier pending value.
        if(tag.Target == ElementKind.LegacyA)
        {
            if(i > tag.Version && !string.IsNullOrEmpty(tag.Author))
            {
                owner.PendingHyperlinks[StringTable.xjd(-301354217)] = tag.Author;
            }
            return;
        }
        // Empty pairs such as <b></b> produce no span.
        if(i <= tag.Version)
            return;

        // Outer tags come first and this tag last, so its properties are applied last and win.
        // Example: in <b>x<i>y</i>, b opens at 0, i opens at 1 and closes at 2, recording span
        // [1,2) that carries b and i.
        ItemDescriptor[] tags = new ItemDescriptor[openTags.Count + 1];
        for(int j = 0; j < openTags.Count; j++) tags[j] = openTags[j];
        tags[openTags.Count] = tag;

        RangeBlock sp = new RangeBlock();
        sp.FirstRow = tag.Version;
        sp.LastRow = i;
        sp.Items = tags;
        pendingSpans.Add(sp);
    }

    internal void EmitFontSettings(int i)
    {
        for(int n = 0; n < pendingSpans.Count; n++)
        {
            RangeBlock sp = pendingSpans[n];

            int j;

            // Spans are clipped to end at i. A span [3,10) with i = 6 gives a FontSetting at 3
            // with length 3, and a span starting at or after i is skipped.
            int bo = sp.FirstRow;
            Aspose.Cells.FontSetting fs;
            int spanN = sp.LastRow > i ? i : sp.LastRow;

            if(spanN - bo <= 0)
                continue;

            fs = new Aspose.Cells.FontSetting(bo, spanN - bo, workbook.Worksheets);
            // Each run starts from the default size, so relative sizes in the tags are resolved
            // against it.
            fs.Font.DoubleSize = this.defaultSize;

            // 接当前栈上的所有 Tag
            for(j = 0; j < sp.Items.Length; j++)
                ApplyTag(sp.Items[j], fs.Font);

            fontSettings.Add(fs);
        }

        // All spans are dropped after emission, including any part that lay beyond i.
        pendingSpans.Clear();
    }

    // ═══════════════════════════════════════════════════
    //  标签 → Font 属性映射
    // ═══════════════════════════════════════════════════

    private static void ApplyTag(ItemDescriptor tag, Aspose.Cells.Font f)
    {
        switch(tag.Target)
        {
            case ElementKind.Bold:
            case ElementKind.Strong:
                f.IsBold = true;
                break;

            case ElementKind.Italic:
            case ElementKind.Emphasis:
                f.IsItalic = true;
                break;

            case ElementKind.Underline:
                f.Underline = Aspose.Cells.FontUnderlineType.Single;
                break;

            case ElementKind.Strikethrough:
            case ElementKind.Strikethrough2:
            case ElementKind.Deleted:
                f.IsStrikeout = true;
                break;

            case ElementKind.Subscript:
                f.IsSubscript = true;
                break;

            case ElementKind.Superscript:
                f.IsSuperscript = true;
                break;

            // Code switches the run to a fixed font name.
            case ElementKind.Code:
                f.Name = StringTable.xjd(-301281954);
                break;

            case ElementKind.Span:
            case ElementKind.LegacyFont:
                // CSS declarations are applied before the legacy attributes, so a legacy font
                // tag's attributes override the same properties set through its style.
                if(tag.Items != null)
                {
                    ApplyCssProperties(tag.Items, f);
                }
                ApplyLegacyFontAttributes(tag, f);
                break;
        }
    }

    private static void ApplyCssProperties(System.Collections.Generic.List<CssDeclaration> props, Aspose.Cells.Font f)
    {
        foreach(var p in props)
        {
            // Keys and most values are trimmed and lower-cased before use, but the font name and
            // color get the raw value with its case kept. A later declaration of the same property
            // overrides an earlier one.
            string v = p.biqk().Trim().ToLower();
            string k = p.biqj().Trim().ToLower();
            if(k == StringTable.xjd(-301256168))
                FontSpecParser.ApplyBold(f, v);
            else if(k == StringTable.xjd(-301256134))
                FontSpecParser.ApplyItalic(f, v);
            else if(k == StringTable.xjd(-301256632))
                FontSpecParser.ApplySize(f, v);
            else if(k == StringTable.xjd(-301256206))
                FontSpecParser.ApplyFontName(p.biqk(), f);
            else if(k == StringTable.xjd(-301351487))
                f.Color = StyleParser.ParseColor(p.biqk());
            else if(k == StringTable.xjd(-301255865))
                StyleApplier2.bokq(v, f);
            else if(k == StringTable.xjd(-301351458))
                StyleApplier2.bokr(v, f);
        }
    }

    private static void ApplyLegacyFontAttributes(ItemDescriptor tag, Aspose.Cells.Font f)
    {
        if(tag.Note != null)
            f.Color = StyleParser.ParseColor(tag.Note);
        if(tag.Tag != null)
            FontSpecParser.ApplyFontName(tag.Tag, f);
        if(tag.Path != null)
        {
            // Size is resolved against the current size. It is ignored when not positive, or when
            // an earlier subscript or superscript tag in the same run has already marked the font.
            double s = CssValueFormatter.ParseLengthValue(f.DoubleSize, tag.Path.Trim().ToLower(), 0);
            if(!f.IsSubscript && !f.IsSuperscript && s > 0)
                f.DoubleSize = s;
        }
    }
}
