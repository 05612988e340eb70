/// <summary>
/// Lays out a block of text across successive segments of a TextLine2. EmitBegin reads font and
/// wrapping settings from the context properties when starting fresh, then hands the text to
/// BreakMixedCase. At size 103 that method lays out lowercase runs uppercased in a smaller font;
/// otherwise it passes the text straight to BreakLines. Between calls, SelectedChild holds the
/// character position to resume from, with -1 meaning start afresh.
/// </summary>
internal sealed class TextLayouter : LayoutNode10 {
    private float width;
    private float spacing;
    private ReadFlags style;
    private char[] text;
    private float height;
    private int tabStop;
    private int wrapMode;
    private int overflowMode;
    private SessionOptions options;
    private LayoutNode6 container;
    public TextLayouter(System.Text.StringBuilder text, ReportElement element) : base(element) {
        this.text = UtilityHelpers.ToCharArray(text);
    }
    public override void EmitEnd() {
    }
    /// <summary>
    /// Fills segments of line with text from start to end. WrapText returns where the next segment
    /// should begin, or -1 once everything fits. When the line cannot supply another segment, the
    /// unplaced position is returned so layout can resume there.
    /// </summary>
    public static int BreakLines(TextLine2 line, SessionOptions options, float width, float height, float spacing, int overflowMode, ItemTrack owner, int wrapMode, char[] text, int start, int end, ReadFlags flags, int tabStop) {
        LineBreaker4 breaker = line.EnsureSegment();
        // With no first segment nothing is placed and start comes back unchanged.
        if (breaker == null) {
            return start;
        }
        breaker.SetStyle(options);
        breaker.SetMetrics(width, height, spacing);
        breaker.SetOverflowMode(overflowMode);
        breaker.SetWrapMode(wrapMode);
        breaker.SetTabStop(tabStop);
        line.AttachOwner(owner);
        start = breaker.WrapText(text, start, end, owner, flags);
        while (start != -1) {
            breaker = line.CreateSegment();
            if (breaker == null) {
                return start;
            }
            breaker.SetStyle(options);
            breaker.SetMetrics(width, height, spacing);
            breaker.SetOverflowMode(overflowMode);
            breaker.SetWrapMode(wrapMode);
            line.AttachOwner(owner);
            start = breaker.WrapText(text, start, end, owner, flags);
        }
        return -1;
    }
    public static int BreakMixedCase(TextLine2 line, SessionOptions options, float width, float height, float spacing, int overflowMode, ItemTrack owner, int wrapMode, char[] text, int start, int end, ReadFlags flags, int tabStop) {
        if (options.Size == 103) {
            SessionOptions smallCaps;
            try {
                // The smaller font is 80% of the size: 103 * 0.8 = 82.4, which becomes 82. If
                // building it fails, the original options are reused.
                smallCaps = new SessionOptions(System.Convert.ToInt32(options.Size * 0.8d), options.Family, options.Weight, options.Variant);
            } catch (System.Exception) {
                smallCaps = options;
            }
            // Sized to end so each run keeps its original indices and returned positions refer to
            // the source text.
            char[] buffer = new char[end];
            int index = start;
            while (index < end) {
                int runStart = index;
                char current = text[index];
                bool lower = char.IsLetter(current) && char.IsLower(current);
                // A run lasts while the lowercase test matches its first character, so "Hello"
                // gives "H" at full size and "ELLO" at the smaller size; digits, spaces and
                // capitals share the non-lowercase runs.
                while (index < end && (char.IsLetter(text[index]) && char.IsLower(text[index])) == lower) {
                    buffer[index] = lower ? char.ToUpper(text[index]) : text[index];
                    index++;
                }
                SessionOptions runOptions = lower ? smallCaps : options;
                int result = BreakLines(line, runOptions, width, height, spacing, overflowMode, owner, wrapMode, buffer, runStart, index, flags, tabStop);
                // A run that could not be placed completely ends the loop, and its resume position
                // is returned.
                if (result != -1) {
                    return result;
                }
            }
            return -1;
        }
        return BreakLines(line, options, width, height, spacing, overflowMode, owner, wrapMode, text, start, end, flags, tabStop);
    }
    public override void EmitBegin(LayoutNode6 node) {
        if (node is TextLine2 line) {
            // Settings are read only when starting fresh; later calls continue from the stored
            // position with the cached values.
            if (SelectedChild == -1) {
                string fontFamily = context.Properties[StringDecoder2.GetString(1580726268)] as string;
                string fontWeight = context.Properties[StringDecoder2.GetString(1580726174)] as string;
                string fontVariant = context.Properties[StringDecoder2.GetString(1580726202)] as string;
                int fontSize = System.Convert.ToInt32(context.Properties[StringDecoder2.GetString(1580726158)]);
                options = new SessionOptions(fontSize, fontFamily, fontWeight, fontVariant);
                tabStop = System.Convert.ToInt32(context.Properties[StringDecoder2.GetString(1580724734)]);
                overflowMode = System.Convert.ToInt32(context.Properties[StringDecoder2.GetString(1580657613)]);
                wrapMode = System.Convert.ToInt32(context.Properties[StringDecoder2.GetString(1580666022)]);
                SelectedChild = 0;
            }
            // Stores the resume position, or -1 once the text is fully placed; -1 makes the next
            // call re-read the settings and start again at 0.
            SelectedChild = BreakMixedCase(line, options, width, height, spacing, overflowMode, GetFormatter(), wrapMode, text, SelectedChild, text.Length, style, tabStop);
        }
    }
    public override void SetContainer(LayoutNode6 node) {
        container = node;
    }
    public bool HasVisibleText() {
        for (int i = 0; i < text.Length; i++) {
            char c = text[i];
            if (c != ' ' && c != '\n' && c != '\r' && c != '\t') {
                return true;
            }
        }
        return false;
    }
    public void SetStyle(ReadFlags style) {
        this.style = style;
    }
    public bool HasContent() {
        if (context != null) {
            wrapMode = System.Convert.ToInt32(context.Properties[StringDecoder2.GetString(1580666022)]);
        }
        // wrapMode is refreshed from the context first. Under mode 36 any non-empty text counts,
        // even whitespace; otherwise only a character other than space, newline, carriage return
        // or tab counts.
        if (wrapMode == 36 && text.Length != 0) {
            return true;
        }
        for (int i = 0; i < text.Length; i++) {
            char c = text[i];
            if (c != ' ') {
                switch (c) {
                case '\n':
                case '\r':
                    continue;
                }
                if (c != '\t') {
                    return true;
                }
            }
        }
        return false;
    }
}
