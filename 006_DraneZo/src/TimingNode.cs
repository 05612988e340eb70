/// <summary>
/// Scheduling record for one labelled node: fixed identity (label, index, level, span and root
/// flags), mutable timing values, traversal marks and a link to its segment. Most members are plain
/// accessors; the logic sits in segment tracking, finish updates, the cached weight and the sibling
/// check.
/// </summary>
internal sealed class TimingNode {
    private readonly double weightScale;
    private double earliestStart;
    private double finish;
    private double cachedWeight;
    private SegmentNode current;
    private SegmentNode initial;
    private readonly TextLine graph;
    private double length;
    private double offset;
    private double minTime;
    private double maxTime;
    private TimingNode parent;
    private double padding;
    private double margin;
    private readonly int index;
    private readonly int level;
    private readonly string label;
    private readonly bool isSpan;
    private readonly bool isRoot;
    private bool isVisited;
    private bool isMarked;
    private bool isLocked;
    internal TimingNode(string label, TextLine graph, int index, int level, double length, bool isSpan, bool isRoot, double weightScale) {
        this.label = label;
        this.index = index;
        this.level = level;
        this.graph = graph;
        SetLength(length);
        this.isSpan = isSpan;
        this.isRoot = isRoot;
        this.weightScale = weightScale;
    }
    internal TextLine GetGraph() {
        return graph;
    }
    internal SegmentNode GetCurrent() {
        return current;
    }
    /// <summary>
    /// The first attached segment is kept as initial; later calls only move current, which
    /// IsCurrentInitial and UpdateFinish compare against.
    /// </summary>
    internal void Attach(SegmentNode segment) {
        if (initial == null) {
            initial = segment;
        }
        current = segment;
    }
    internal bool IsCurrentInitial() {
        return current == initial;
    }
    internal double GetScaledWeight() {
        // Zero marks the cache as empty, so a weight that really is 0 is fetched again on every
        // call; the scale is applied after caching.
        if (cachedWeight == 0d) {
            cachedWeight = GetGraph().GetBlock().blws();
        }
        return cachedWeight * weightScale;
    }
    internal double GetLength() {
        return length;
    }
    internal void SetLength(double value) {
        length = value;
    }
    internal double GetEarliestStart() {
        return earliestStart;
    }
    internal void SetEarliestStart(double value) {
        earliestStart = value;
    }
    internal double GetFinish() {
        return finish;
    }
    /// <summary>
    /// Finish moves only when there is no segment, when the segment has changed since the first
    /// attach, or when it is detached; with start 4 and length 3, finish becomes 7.
    /// </summary>
    internal void UpdateFinish(double start) {
        if (GetCurrent() == null || current != initial || GetCurrent().IsDetached()) {
            finish = start + GetLength();
        }
    }
    internal double GetEnd() {
        return earliestStart + GetOffset();
    }
    /// <summary>
    /// Offset may be negative: start 10 with offset -4 gives a minimum of 6 and a maximum of 10,
    /// and GetEnd returns 6.
    /// </summary>
    internal double GetMinStart() {
        return System.Math.Min(earliestStart, earliestStart + GetOffset());
    }
    internal double GetMaxStart() {
        return System.Math.Max(earliestStart, earliestStart + GetOffset());
    }
    internal double GetOffset() {
        return offset;
    }
    internal void SetOffset(double value) {
        offset = value;
    }
    internal double GetMinTime() {
        return minTime;
    }
    internal void SetMinTime(double value) {
        minTime = value;
    }
    internal double GetMaxTime() {
        return maxTime;
    }
    internal void SetMaxTime(double value) {
        maxTime = value;
    }
    internal TimingNode GetParent() {
        return parent;
    }
    internal void SetParent(TimingNode value) {
        parent = value;
    }
    internal double GetPadding() {
        return padding;
    }
    internal void SetPadding(double value) {
        padding = value;
    }
    internal double GetMargin() {
        return margin;
    }
    internal void SetMargin(double value) {
        margin = value;
    }
    internal int GetIndex() {
        return index;
    }
    internal int GetLevel() {
        return level;
    }
    internal string GetLabel() {
        return label;
    }
    internal bool GetIsSpan() {
        return isSpan;
    }
    internal bool GetIsRoot() {
        return isRoot;
    }
    internal bool GetIsVisited() {
        return isVisited;
    }
    internal void SetIsVisited(bool value) {
        isVisited = value;
    }
    internal bool GetIsMarked() {
        return isMarked;
    }
    internal void SetIsMarked(bool value) {
        isMarked = value;
    }
    /// <summary>
    /// False when there is no segment or it has no items; otherwise compares this node with the
    /// first item, or with the last when the owner's fthv check holds.
    /// </summary>
    internal bool IsFirstSibling() {
        if (GetCurrent() == null || GetCurrent().GetItems() == null || GetCurrent().GetItems().Count == 0) {
            return false;
        }
        if (!GetCurrent().GetOwner().ftfb().fthv()) {
            return GetCurrent().GetItems().First.Value == this;
        }
        return GetCurrent().GetItems().Last.Value == this;
    }
    internal bool GetIsLocked() {
        return isLocked;
    }
    internal void SetIsLocked(bool value) {
        isLocked = value;
    }
    /// <summary>
    /// Measures a fixed decoded string with the font host of the graph's block, passing the scaled
    /// weight.
    /// </summary>
    internal double ComputeWeightedCost() {
        IFontHost fontHost = GetGraph().GetBlock().blwp().gdtx();
        string sample = StringDecoder2.GetString(1580706615);
        return fontHost.MeasureText(sample, GetScaledWeight());
    }
}
