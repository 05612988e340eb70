/// <summary>
/// Holds a text range as a start and a span, plus a depth and a flag, and passes both base values
/// straight to LayoutNode6. The text stays null until SetText is called.
/// </summary>
internal class TextRangeProperty : LayoutNode6 {
    private string text;
    private bool flag;
    private int depth;
    private int start;
    private int span;

    public TextRangeProperty(int start, int span, int baseFirst, int baseSecond, int depth) : base(baseFirst, baseSecond) {
        flag = false;
        this.start = start;
        this.span = span;
        this.depth = depth;
    }

    /// <summary>
    /// Chains to the other constructor, which sets flag to false, and then overwrites it.
    /// </summary>
    public TextRangeProperty(int start, int span, int baseFirst, int baseSecond, int depth, bool flag) : this(start, span, baseFirst, baseSecond, depth) {
        this.flag = flag;
    }

    public virtual string GetText() {
        return text;
    }

    public virtual int GetSpan() {
        return span;
    }

    public virtual int GetDepth3() {
        return depth;
    }

    public virtual int GetStart() {
        return start;
    }

    /// <summary>
    /// Returns span itself, the same value as GetSpan and GetSpanLength2.
    /// </summary>
    public virtual int GetSpanEnd() {
        return span;
    }

    public virtual void SetText(string value) {
        text = value;
    }

    public virtual void SetStart(int value) {
        start = value;
    }

    public virtual void SetSpan(int value) {
        span = value;
    }

    public virtual void AddToSpan(int value) {
        span += value;
    }

    public int GetSpanLength2() {
        return span;
    }
}
