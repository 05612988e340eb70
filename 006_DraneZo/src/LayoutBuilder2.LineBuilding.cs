internal sealed partial class LayoutBuilder2 : ChangeArgs {
    public bool wrapped = false;

   /// <summary>
   /// Line height; it starts at doubleUnit, ScaleSubscripts raises it to the tallest committed
   /// item, and GetHeight returns it.
   /// </summary>
   public int height;

    /// <summary>
    /// Font metrics set through SetMetrics and copied into every label and PendingRun built
    /// afterwards.
    /// </summary>
    private float ascent;

    private StyleOptions2 baseStyle;

   /// <summary>
   /// Width of the word left unfinished at the end of a WrapText range, so a later range can
   /// continue it; reset to 0 when whitespace ends a word.
   /// </summary>
   public int trailingWidth = 0;

    public int endOffset;

    /// <summary>
    /// X offset, measured from the indent, where the next committed item goes; each method that
    /// hands items to __n068ce42eb515c4377cb92e90 advances it by their width.
    /// </summary>
    private int position = 0;

    private float size = 0;

   /// <summary>
   /// Set once in the constructor as width minus height and not updated by the code here.
   /// </summary>
   public int remaining;

    /// <summary>
    /// Set only by AppendText.
    /// </summary>
    public bool hasOverflow = false;

    private Token2 element;

   public int width;

    public int unit;

    public int doubleUnit;

    /// <summary>
    /// Items held back from base.aimc so a word and the items before it can move to the next line
    /// together; FlushPending or PlacePendingItems commit them, and the next line's constructor
    /// adopts whatever is still here.
    /// </summary>
    private System.Collections.ArrayList pending;

    /// <summary>
    /// Sum of the widths of pending items, kept apart from position until they are committed; a
    /// space added through AppendCharacter is counted in spaceWidth instead.
    /// </summary>
    private int pendingWidth = 0;

    /// <summary>
    /// A quarter of cvix by integer division, so cvix 14 gives 3; every label receives it through
    /// __naf2332dc74059e46923626ea.
    /// </summary>
    private int quarterSize;

    /// <summary>
    /// Scan state: 0 before any content, 1 after whitespace, 2 inside a word of characters up to
    /// 127, 3 inside a word whose last character is above 127.
    /// </summary>
    private int state = 0;

    public bool ghri = false;

    public bool italic = false;

    public bool underline = false;

    private float emSize = 0;

   /// <summary>
   /// Width of whitespace seen but not yet placed; it is emitted as a SpaceRun before the next
   /// content and is not carried into a following line.
   /// </summary>
   private int spaceWidth = 0;

    /// <summary>
    /// Left indent; it is added into GetUsedWidth and cancels out in GetAvailableWidth.
    /// </summary>
    public int indent;

    private int limit;

    private int depth;

    /// <summary>
    /// Compared with 120 in AppendCharacter, where a space then adds nothing, and with 36 in
    /// WrapText, where runs of spaces and tabs are kept and '\n' ends the line.
    /// </summary>
    private int mode;

    /// <summary>
    /// Width checks in WrapText run only when this equals 126; with any other value a line grows
    /// past its width.
    /// </summary>
    private int flags;

    /// <summary>
    /// Source of the single per-character width, resolvedIndex, used for every character and dot;
    /// SetFont must run before any text is added.
    /// </summary>
    private StyleOptions2 font;

    /// <summary>
    /// The base gets totalWidth and lineWidth, and aimi the room between the indents, so totalWidth
    /// 600, leftIndent 20 and rightOffset 10 give 570.
    /// </summary>
    public LayoutBuilder2(StyleOptions2 style, int lineWidth, int baseline, int totalWidth, int leftIndent, int rightOffset, LayoutBuilder2 previous) : base(totalWidth, lineWidth)
    {
        this.position = 0;
        this.trailingWidth = 0;
        this.state = 0;
        this.spaceWidth = 0;
        this.pending = new System.Collections.ArrayList();
        this.pendingWidth = 0;
        this.underline = false;
        this.italic = false;
        this.ghri = false;
        this.wrapped = false;
        this.hasOverflow = false;
        this.baseStyle = style;
        this.width = lineWidth;
        this.unit = style.cvix;

       this.doubleUnit = style.cvix * 2;
        this.quarterSize = style.cvix / 4;
        base.aimi = totalWidth - leftIndent - rightOffset;
        // The line starts two units tall, so cvix 12 gives height 24 and, with lineWidth 500,
        // remaining 476.
        this.height = this.doubleUnit;
        this.remaining = this.width - this.height;
        this.indent = leftIndent;
        this.endOffset = rightOffset;
        // Items still pending on the previous line move here, so a word that did not fit there
        // starts this line.
        if (previous != null)
        {
            var skipLeading = true;
            this.pendingWidth = previous.pendingWidth;
            for (int index = 0; index < previous.pending.Count; index++)
            {
                var item = previous.pending[index];
                // Leading SpaceRuns for which __n8c09170c6364778647cd6ed4 is true are dropped and
                // their width taken off pendingWidth; the first item of any other kind ends the
                // skipping and everything after it is copied.
                if (skipLeading)
                {
                    SpaceRun space = item as SpaceRun;
                    if (space != null)
                    {
                        if (space.__n8c09170c6364778647cd6ed4())
                        {
                            this.pendingWidth -= space.__n613bfb80b42e40acea85f682();
                        }
                        else
                        {
                            skipLeading = false;
                            this.pending.Add(item);
                        }
                    }
                    else
                    {
                        skipLeading = false;
                        this.pending.Add(item);
                    }
                }
                else
                {
                    this.pending.Add(item);
                }
            }

           // The previous line gives up its pending items so they are committed only once, here;
           // its pending list is null afterwards, so it must not be appended to or flushed again.
           previous.pendingWidth = 0;
            previous.pending = null;
        }
    }

    /// <summary>
    /// Every character is measured as font.resolvedIndex; returns 1 without changing anything when
    /// that width exceeds the room left, and 0 otherwise.
    /// </summary>
    public int AppendCharacter(char character, LayoutListener listener, bool underlined)
    {
        LabeledShape label = null;
        int available = this.GetAvailableWidth();
        int charWidth = this.font.resolvedIndex;
        if (charWidth > available)
        {
            return 1;
        }

       // In mode 120 a space adds nothing and leaves the state unchanged.
       if (!(character.Equals(' ') && this.mode == 120))
        {
            char[] chars = new char[] { character };
            string text = new string(chars);
            label = new LabeledShape(this.font, this.emSize, this.size, this.ascent, text, charWidth);
            label.__naf2332dc74059e46923626ea(this.quarterSize);
            label.__ne8391fcddfee325403e96b4d(underlined);
            this.pending.Add(label);
            // A space still becomes a label, but its width goes to spaceWidth rather than
            // pendingWidth, and state 1 marks that a word may start next.
            if (character.Equals(' '))
            {
                this.spaceWidth = charWidth;
                this.state = 1;
            }
            else
            {
                this.pendingWidth += charWidth;
                this.state = 2;
            }
        }

       return 0;
    }

    /// <summary>
    /// Pending content is committed first so the item lands after it; the listener gets a box at
    /// the current position with the item's two sizes before position moves past the item.
    /// </summary>
    public void __n6fdf5fe9ff9485b8d77acece(ImageItemBase item, LayoutListener listener)
    {
        this.FlushPending();
        this.__n068ce42eb515c4377cb92e90(item);
        if (listener != null)
        {
            LayoutBox box = new LayoutBox(this.position, 0, item.__n59cd414fc7ff799bf5d07da6(), item.__n2f8ccf8ca5ecf75ad1a926d2());
            listener.__n1c030648cc5c241d846f75a0(box, this, item);
        }

       this.state = 2;
        this.position += item.__n59cd414fc7ff799bf5d07da6();
    }

    /// <summary>
    /// Pending items are not flushed, so the spacer is committed ahead of them; position grows by
    /// the given spacerWidth, not by a width read from spacer.
    /// </summary>
    public void AppendSpacer(SpaceRun spacer, int spacerWidth)
    {
        this.__n068ce42eb515c4377cb92e90(spacer);
        this.position += spacerWidth;
    }

    /// <summary>
    /// Ignored unless start &lt;= length &lt;= maxLength and length fits the room left; length 50
    /// with maxLength 100 is added when 80 remains but not when 40 does.
    /// </summary>
    public void AddJustifiedRun(int kind, int start, int length, int maxLength, int extent, int flag, int step, int alignment)
    {
        if (start <= length)
        {
            if (length > maxLength)
            {
                return;
            }
            if (length > this.GetAvailableWidth())
            {
                return;
            }
            this.FlushPending();
            // The run snapshots the font, metrics, quarterSize and the width used so far, which
            // PendingRun later needs for alignment.
            base.aimc.Add(new PendingRun(this, kind, start, length, maxLength, extent, flag, step, alignment, base.aimj, this.emSize, this.size, this.ascent, this.quarterSize, this.GetUsedWidth()));
            this.position += length;
        }
    }

    /// <summary>
    /// The width is three font units whatever the text's length, and -1 tells the caller the text
    /// was taken whole.
    /// </summary>
    public int AppendText(string text, LayoutListener listener)
    {
        int textWidth = 3 * this.font.resolvedIndex;
        TextLabel label = new TextLabel(this.font, this.emSize, this.size, this.ascent, text, textWidth);
        label.__naf2332dc74059e46923626ea(this.quarterSize);
        this.pending.Add(label);
        this.pendingWidth += textWidth;
        this.state = 2;
        this.hasOverflow = true;
        return -1;
    }

    /// <summary>
    /// Order matters: the held whitespace comes first, then the pending items in insertion order,
    /// and only then does position move past them.
    /// </summary>
    public void FlushPending()
    {
        if (this.spaceWidth > 0)
        {
            this.__n068ce42eb515c4377cb92e90(new SpaceRun(this.spaceWidth));
            this.position += this.spaceWidth;
            this.spaceWidth = 0;
        }

       for (int index = 0; index < this.pending.Count; index++)
        {
            LayoutNode4 node = (LayoutNode4)this.pending[index];
            this.__n068ce42eb515c4377cb92e90(node);
        }

       this.position += this.pendingWidth;
        this.pendingWidth = 0;
        this.pending = new System.Collections.ArrayList();
    }

    /// <summary>
    /// Scans text from start to end, committing words through ghrt as whitespace ends them; returns
    /// the index where the next line should resume, or -1 when the range was taken whole or start
    /// is -1.
    /// </summary>
    public int WrapText(char[] text, int start, int end, LayoutListener listener, LayoutOptions2 options)
    {
        if (start == -1)
        {
            return -1;
        }

        // The current word is text[wordStart, wordStart + wordLength) with width wordWidth; it
        // stays uncommitted until whitespace, a break or the end of the range.
        int wordStart = start;
        int wordLength = 0;
        int wordWidth = 0;
        int unitWidth = this.font.resolvedIndex;
        for (int index = start; index < end; index++)
        {
            char current = text[index];
            // Whitespace here is ' ', U+2000 to U+200B, '\n', '\r', '\t' and U+2028.
            if (IsSpace(current) || current == '\n' || current == '\r' || current == '\t' || current == '\u2028')
            {
                // Already after whitespace: outside mode 36 further whitespace collapses into the
                // held space and only U+2028 ends the line.
                if (this.state == 1)
                {
                    if (this.mode != 36)
                    {
                        if (current == '\u2028')
                        {
                            if (this.spaceWidth > 0)
                            {
                                this.PlaceSpace(options, true);
                            }
                            return index + 1;
                        }
                    }
                    else if (IsSpace(current))
                    {
                        // In mode 36 each space adds one character width, a tab adds eight
                        // (resolvedIndex 6 gives 48), and '\n' or U+2028 ends the line.
                        this.spaceWidth += this.font.resolvedIndex;
                    }
                    else
                    {
                        if (current == '\n' || current == '\u2028')
                        {
                            if (this.spaceWidth > 0)
                            {
                                this.PlaceSpace(options, true);
                            }
                            return index + 1;
                        }
                        if (current == '\t')
                        {
                            this.spaceWidth += 8 * unitWidth;
                        }
                    }
                }
                else if (this.state == 2 || this.state == 3)
                {
                    // Whitespace ends a word: the held space, the pending items and the word are
                    // committed in that order, then one character width of space is held for what
                    // follows, and a line-ending character returns the index after it.
                    if (this.spaceWidth > 0)
                    {
                        this.PlaceSpace(options, false);
                    }
                    this.PlacePendingItems(listener);
                    if (wordLength > 0)
                    {
                        this.ghrt(new string(text).Substring(wordStart, wordLength), listener, this.position, 0, options, false);
                        this.position += wordWidth;
                        wordWidth = 0;
                    }
                    this.state = 1;
                    this.trailingWidth = 0;
                    this.spaceWidth = this.font.resolvedIndex;
                    if (this.mode != 36)
                    {
                        if (current == '\u2028')
                        {
                            return index + 1;
                        }
                    }
                    else
                    {
                        if (current == '\n' || current == '\u2028')
                        {
                            return index + 1;
                        }
                        if (current == '\t')
                        {
                            this.spaceWidth = 8 * unitWidth;
                        }
                    }
                }
                else if (this.mode == 36)
                {
                    // Whitespace before any content in mode 36 is kept: spaces and tabs set the
                    // held width, and '\n' commits it and ends the line.
                    if (IsSpace(current))
                    {
                        this.state = 1;
                        this.spaceWidth = this.font.resolvedIndex;
                    }
                    else
                    {
                        if (current == '\n')
                        {
                            this.__n068ce42eb515c4377cb92e90(new SpaceRun(this.spaceWidth));
                            return index + 1;
                        }
                        if (current == '\t')
                        {
                            this.state = 1;
                            this.spaceWidth = 8 * unitWidth;
                        }
                    }
                }
                else
                {
                    // Outside mode 36, whitespace before any content is skipped.
                    wordStart++;
                }
                continue;
            }

            int charWidth = this.font.resolvedIndex;
            if (charWidth <= 0 && current != '\u200B' && current != '\uFEFF')
            {
                charWidth = unitWidth;
            }
            // A character above 127 gives kind 3, any other kind 2; a change between kinds can
            // split a word when IsBreakValue holds.
            int kind = current > 127 ? 3 : 2;
            if (this.state == 1)
            {
                wordWidth = charWidth;
                // First character after whitespace: if the held space plus this character would
                // pass the width, the line ends here and the word starts the next one.
                if (this.position + this.spaceWidth + wordWidth > this.__n59cd414fc7ff799bf5d07da6() && this.flags == 126)
                {
                    return index;
                }
                this.state = kind;
                wordStart = index;
                wordLength = 1;
            }
            else if (this.state == 2 || this.state == 3)
            {
                // The word grows while it stays in kind 2 or IsBreakValue is false; otherwise the
                // text so far is committed and this character starts a new word, so with a break
                // value every character above 127 stands alone.
                if ((this.state == 2 && kind == 2) || !this.IsBreakValue())
                {
                    wordLength++;
                    wordWidth += charWidth;
                }
                else
                {
                    this.PlaceSpace(options, false);
                    this.PlacePendingItems(listener);
                    if (wordLength > 0)
                    {
                        this.ghrt(new string(text).Substring(wordStart, wordLength), listener, this.position, 0, options, false);
                        this.position += wordWidth;
                    }
                    wordStart = index;
                    wordLength = 1;
                    wordWidth = charWidth;
                }
                this.state = kind;
            }
            else
            {
                this.state = kind;
                wordStart = index;
                wordLength = 1;
                wordWidth = charWidth;
            }

            // Overflow also counts the held space and pending width; when it happens the word
            // normally moves to the next line.
            if (this.position + this.spaceWidth + this.pendingWidth + wordWidth > this.__n59cd414fc7ff799bf5d07da6() && this.flags == 126)
            {
                if (this.element.Line == 120)
                {
                    int breakIndex = this.FindHyphenBreak(text, index, wordStart, this.__n59cd414fc7ff799bf5d07da6() - (this.position + this.spaceWidth + this.pendingWidth), this.position + this.spaceWidth + this.trailingWidth, listener, options);
                    // A break at the start of the only word on an empty line would make no
                    // progress, so all but the current character are placed and the line resumes
                    // at index.
                    if (breakIndex == wordStart && wordStart == start && this.position == 0)
                    {
                        this.ghrt(new string(text).Substring(wordStart, wordLength - 1), listener, this.trailingWidth, this.spaceWidth, options, false);
                        this.position += wordWidth;
                        breakIndex = index;
                    }
                    return breakIndex;
                }
                // Otherwise the whole word wraps, unless it is the first thing on an empty line;
                // then it is kept and allowed to overflow, so the scan cannot stall on a word
                // wider than the line.
                if (wordStart != start || this.position > 0)
                {
                    return wordStart;
                }
            }
        }

        // The range ended inside a word: the held space joins the pending list, marked through
        // __n7f1cdf4db097dc3bb7168cdc, the word goes to ghrt after the pending content with its
        // last argument true, and trailingWidth records the word's width.
        if (this.state == 2 || this.state == 3)
        {
            if (this.spaceWidth > 0)
            {
                SpaceRun space = this.CreateSpace(options, false);
                space.__n7f1cdf4db097dc3bb7168cdc(true);
                this.pending.Add(space);
                this.pendingWidth += this.spaceWidth;
                this.spaceWidth = 0;
            }
            this.ghrt(new string(text).Substring(wordStart, wordLength), listener, this.position + this.pendingWidth, this.spaceWidth, options, true);
            this.trailingWidth += wordWidth;
        }
        return -1;
    }

    /// <summary>
    /// Builds a SpaceRun of the held width and copies underline, italic and ghri styling from
    /// options where those flags are set; applyAll copies all three, as WrapText does for a space
    /// that ends a line.
    /// </summary>
    private SpaceRun CreateSpace(LayoutOptions2 options, bool applyAll)
    {
        SpaceRun space = new SpaceRun(this.spaceWidth);
        if (applyAll || this.underline)
        {
            space.__ne8391fcddfee325403e96b4d(options.__n1c725f39075b1e17e842002e());
        }
        if (applyAll || this.italic)
        {
            space.__n0551f935a693cf4e2b0a891f(options.__n8ba98080b244e4e0024d2d5e());
        }
        if (applyAll || this.ghri)
        {
            space.__n681f33018e5f6253921a6aa3(options.__n5e747bd04b21260c8e0f792f());
        }
        return space;
    }

    /// <summary>
    /// Commits the held space and moves position past it.
    /// </summary>
    private void PlaceSpace(LayoutOptions2 options, bool applyAll)
    {
        this.__n068ce42eb515c4377cb92e90(this.CreateSpace(options, applyAll));
        this.position += this.spaceWidth;
        this.spaceWidth = 0;
    }

    /// <summary>
    /// Commits pending items like FlushPending but ignores spaceWidth and reports each
    /// ImageItemBase to the listener with height base.aimj.cvix; each box uses the position from
    /// before the loop, since position moves by pendingWidth only afterwards.
    /// </summary>
    private void PlacePendingItems(LayoutListener listener)
    {
        for (int index = 0; index < this.pending.Count; index++)
        {
            ImageItemBase item = this.pending[index] as ImageItemBase;
            if (item != null && listener != null)
            {
                LayoutBox box = new LayoutBox(this.position, 0, item.__n59cd414fc7ff799bf5d07da6(), base.aimj.cvix);
                listener.__n1c030648cc5c241d846f75a0(box, this, item);
            }
            this.__n068ce42eb515c4377cb92e90((LayoutNode4)this.pending[index]);
        }
        this.position += this.pendingWidth;
        this.pendingWidth = 0;
        this.pending = new System.Collections.ArrayList();
    }

    public void SetLimit(int value)
    {
        this.limit = value;
    }

    /// <summary>
    /// True only when the element has a value that passes StreamCopier.beqi and, lower-cased,
    /// equals one of four StringTable5 entries.
    /// </summary>
    private bool IsBreakValue()
    {
        if (this.element == null || this.element.Value == null || !StreamCopier.beqi(this.element.Value))
        {
            return false;
        }
        string value = this.element.Value.ToLower();
        return string.Equals(StringTable5.Lookup(-844686248), value)
            || string.Equals(StringTable5.Lookup(-844685325), value)
            || string.Equals(StringTable5.Lookup(-844687141), value)
            || string.Equals(StringTable5.Lookup(-844683608), value);
    }

    public void SetMetrics(float fontEmSize, float fontSize, float fontAscent)
    {
        this.emSize = fontEmSize;
        this.size = fontSize;
        this.ascent = fontAscent;
    }

    public void SetFont(StyleOptions2 value)
    {
        this.font = value;
    }

    public void SetElement(Token2 value)
    {
        this.element = value;
    }

    public void SetDepth(int value)
    {
        this.depth = value;
    }

    public void SetMode(int value)
    {
        this.mode = value;
    }

    public void SetFlags(int value)
    {
        this.flags = value;
    }

    public int FindHyphenBreak(char[] text, int index, int wordStart, int available, int offset, LayoutListener listener, LayoutOptions2 options)
    {
        return wordStart;
    }

    /// <summary>
    /// Width taken so far, including the indent and everything held but not yet committed.
    /// </summary>
    private int GetUsedWidth()
    {
        return this.position + this.spaceWidth + this.indent + this.pendingWidth;
    }

    public int GetEndOffset()
    {
        return this.endOffset;
    }

    public override int GetHeight()
    {
        return this.height;
    }

    public string GetPlainText()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(120);
        for (int index = 0; index < base.aimc.Count; index++)
        {
            object item = base.aimc[index];
            LabeledShape label = item as LabeledShape;
            if (label != null)
            {
                builder.Append(label.GetLabel());
            }
            else if (item is SpaceRun)
            {
                builder.Append(' ');
            }
        }
        return builder.ToString();
    }

    public int GetQuarterSize()
    {
        return this.quarterSize;
    }

    /// <summary>
    /// The indent cancels out, so this is __n59cd414fc7ff799bf5d07da6() minus position, held space
    /// and pending width; 500 - 300 - 6 - 40 gives 154.
    /// </summary>
    public int GetAvailableWidth()
    {
        return this.__n59cd414fc7ff799bf5d07da6() + this.indent - this.GetUsedWidth();
    }

    public int GetIndent()
    {
        return this.indent;
    }

    /// <summary>
    /// True when nothing is pending and nothing has been committed.
    /// </summary>
    public bool HasContent()
    {
        return this.pending.Count <= 0 && base.aimc.Count <= 0;
    }

    /// <summary>
    /// Ordinary space and U+2000 through U+200B, so a zero-width space counts as whitespace.
    /// </summary>
    private static bool IsSpace(char character)
    {
        return character == ' ' || (character >= '\u2000' && character <= '\u200B');
    }

    public void OnLayoutComplete(LayoutListener listener)
    {
    }

    /// <summary>
    /// Re-applies quarterSize to each label, raises height to the tallest ImageItemBase, and gives
    /// items of kind 109 or 108 an offset shifted by two thirds of base.aimj.cvix.
    /// </summary>
    public void ScaleSubscripts()
    {
        int maxHeight = this.height;
        for (int index = 0; index < base.aimc.Count; index++)
        {
            ImageItemBase item = base.aimc[index] as ImageItemBase;
            if (item == null)
            {
                continue;
            }
            LabeledShape label = item as LabeledShape;
            if (label != null)
            {
                label.__naf2332dc74059e46923626ea(this.quarterSize);
            }
            if (item.__n193b3405fba55af8ad9ce3ff() > maxHeight)
            {
                maxHeight = item.__n193b3405fba55af8ad9ce3ff();
            }
            switch (item.__nf1131a8c9a1a4d714c649254())
            {
                case 109:
                    // With quarterSize 3 and cvix 12 the shift is 8, giving -5 for 109 and 11 for
                    // 108; Convert.ToInt32 rounds halves to even.
                    item.__naf2332dc74059e46923626ea(System.Convert.ToInt32(this.quarterSize - 2 * base.aimj.cvix / 3d));
                    break;
                case 108:
                    item.__naf2332dc74059e46923626ea(System.Convert.ToInt32(this.quarterSize + 2 * base.aimj.cvix / 3d));
                    break;
            }
        }
        this.height = maxHeight;
    }

    /// <summary>
    /// A placeholder in the owner's committed list that __ndef5abb3dcf0ba7ef835c6e2 later replaces
    /// in place with fill, space or dot-leader items.
    /// </summary>
    internal sealed class PendingRun
    {
        public float ascent;
        public StyleOptions2 font;
        public float size;
        public int alignment;
        /// <summary>
        /// Holds the maxLength given to AddJustifiedRun.
        /// </summary>
        public int index;
        public int ghse;
        public int length;
        public int kind;
        public int step;
        public int tab;
        /// <summary>
        /// Width used on the line, indent included, when the run was created; alignment 87 measures
        /// from it to the next multiple.
        /// </summary>
        public int total;
        public float emSize;
        public int extent;
        public int flag;
        private LayoutBuilder2 owner;

        public PendingRun(LayoutBuilder2 owner, int kind, int start, int length, int index, int extent, int flag, int step, int alignment, StyleOptions2 font, float emSize, float size, float ascent, int tab, int total)
        {
            this.owner = owner;
            this.kind = kind;
            this.ghse = start;
            this.length = length;
            this.index = index;
            this.extent = extent;
            this.flag = flag;
            this.step = step;
            this.alignment = alignment;
            this.font = font;
            this.emSize = emSize;
            this.size = size;
            this.ascent = ascent;
            this.tab = tab;
            this.total = total;
        }

        /// <summary>
        /// Removes this run from owner.aimc and inserts replacements at its old index, so it must
        /// still be in that list; IndexOf gives -1 otherwise and Insert then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void __ndef5abb3dcf0ba7ef835c6e2()
        {
            int unitWidth = this.font.resolvedIndex;
            int position = this.owner.aimc.IndexOf(this);
            this.owner.aimc.Remove(this);
            // Kind 100 becomes a FillRun, 105 a plain SpaceRun of length, 26 the dot leaders
            // below; any other kind only removes the run.
            switch (this.kind)
            {
                case 100:
                    FillRun fill = new FillRun(this.font, this.emSize, this.size, this.ascent, string.Empty, this.length, this.kind, this.flag, this.extent);
                    fill.__naf2332dc74059e46923626ea(this.tab);
                    this.owner.aimc.Insert(position, fill);
                    return;
                case 105:
                    this.owner.aimc.Insert(position, new SpaceRun(this.length, false));
                    return;
                case 26:
                    break;
                default:
                    return;
            }

            // A step shorter than one dot is treated as no step, which packs dots side by side.
            if (this.step < unitWidth)
            {
                this.step = 0;
            }
            if (this.step == 0)
            {
                // A zero font width is replaced by 100 so the divisions below cannot divide by
                // zero.
                if (unitWidth == 0)
                {
                    unitWidth = 100;
                }
                // Alignment 87 pads to the next multiple of the dot width: total 130 with width 6
                // gives 22 × 6 = 132, a 2-wide SpaceRun, and 2 less length for the dots.
                if (this.alignment == 87)
                {
                    int count = System.Convert.ToInt32(System.Math.Ceiling((double)this.total / (double)unitWidth));
                    int offset = unitWidth * count - this.total;
                    if (offset > 0)
                    {
                        this.owner.aimc.Insert(position, new SpaceRun(offset, false));
                        position++;
                        this.length -= offset;
                    }
                }
                // Integer division sets the dot count: length 50 at width 6 gives 8 dots, 48 wide,
                // followed by a 2-wide SpaceRun.
                int dotCount = System.Convert.ToInt32(System.Math.Floor((double)(this.length / unitWidth)));
                char[] dots = new char[dotCount];
                for (int dot = 0; dot < dotCount; dot++)
                {
                    dots[dot] = '.';
                }
                string leader = new string(dots);
                int leaderWidth = leader.Length * this.font.resolvedIndex;
                LabeledShape label = new LabeledShape(this.font, this.emSize, this.size, this.ascent, leader, leaderWidth);
                label.__naf2332dc74059e46923626ea(this.tab);
                this.owner.aimc.Insert(position, label);
                int rest = this.length - leaderWidth;
                if (rest != 0)
                {
                    this.owner.aimc.Insert(position + 1, new SpaceRun(rest, false));
                }
            }
            else
            {
                // With a step, the same alignment rule uses the step instead of the dot width.
                if (this.alignment == 87)
                {
                    int count = System.Convert.ToInt32(System.Math.Ceiling((double)this.total / (double)this.step));
                    int offset = this.step * count - this.total;
                    if (offset > 0)
                    {
                        this.owner.aimc.Insert(position, new SpaceRun(offset, false));
                        position++;
                        this.length -= offset;
                    }
                }
                // Each step is a dot followed by a gap that fills out the step, and a last
                // SpaceRun takes the remainder: length 100, step 30 and width 6 give three
                // dot-and-24 pairs and 10 at the end.
                int stepCount = System.Convert.ToInt32(System.Math.Floor((double)this.length / (double)this.step));
                for (int stepIndex = 0; stepIndex < stepCount; stepIndex++)
                {
                    SpaceRun gap = new SpaceRun(this.step - unitWidth, false);
                    LabeledShape dotLabel = new LabeledShape(this.font, this.emSize, this.size, this.ascent, ".", unitWidth);
                    dotLabel.__naf2332dc74059e46923626ea(this.tab);
                    this.owner.aimc.Insert(position, dotLabel);
                    position++;
                    this.owner.aimc.Insert(position, gap);
                    position++;
                }
                this.owner.aimc.Insert(position, new SpaceRun(this.length - stepCount * this.step));
            }
        }
    }
}
