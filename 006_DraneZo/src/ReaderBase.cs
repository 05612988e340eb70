/// <summary>
/// Base for readers that take numbers from a ValueStack3, which is fetched from the factory again
/// on each access; subclasses implement Process.
/// </summary>
internal abstract class ReaderBase {
    protected IDocumentPartFactory source;
    public abstract void Process(string imagePath, SequenceCursor result);
    public ReaderBase(IDocumentPartFactory configService) {
        this.source = configService;
    }
    protected ValueStack3 GetNode() {
        return this.source.GetPages();
    }
    protected ILogger2 GetSession() {
        return this.source.GetOutlines();
    }
    /// <summary>
    /// Pops the top value as an int when its kind is Integer, otherwise pops it as a double and
    /// truncates, so 2.9 gives 2.
    /// </summary>
    protected int ReadInt() {
        if (GetNode().PeekKind() == CborKind.Integer) {
            return GetNode().PopInt();
        } else {
            return (int)GetNode().PopAsDouble();
        }
    }
    private bool HasValues() {
        return GetNode().Size() > 0;
    }
    /// <summary>
    /// Sums from the last value backwards without popping, then resets the stack. For values 2, 3,
    /// 5 it returns 5, 8, 10, and it returns null on an empty stack.
    /// </summary>
    protected int[] ReadCumulativeOffsets() {
        if (!HasValues()) {
            return null;
        }
        int count = GetNode().Size();
        int lastItem = (int)GetNode().GetDoubleAt(count - 1);
        var elements = new System.Collections.Generic.List<int>();
        elements.Add(lastItem);
        for (int i = count - 2; i > -1; i--) {
            int car = (int)GetNode().GetDoubleAt(i);
            lastItem = lastItem + car;
            elements.Add(lastItem);
        }
        GetNode().Reset();
        return elements.ToArray();
    }
    protected double[] ReadDoubles() {
        var q = new double[GetNode().Size()];
        // Fills from the end, so the first value popped lands at the last index.
        for (int i = q.Length - 1; i >= 0; i--) {
            q[i] = GetNode().PopAsDouble();
            continue;
        }
        return q;
    }
}
