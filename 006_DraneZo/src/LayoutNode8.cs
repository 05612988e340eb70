/// <summary>
/// Plain data holder for a laid-out span: the constructor sets offset, length, style, level and
/// order through the setters, while children, width and height keep their defaults, null and zero,
/// until set. Every getter returns its field directly and every setter overwrites it without
/// checks, so SetChildren keeps the caller's list itself and later changes to that list show
/// through GetChildren.
/// </summary>
internal sealed class LayoutNode8 : ILayoutNode {
    private int offset;
    private int length;
    private System.Collections.Generic.List<ILayoutNode> children;
    private int level;
    private int order;
    private ITextMetrics style;
    private float width;
    private float height;
    public LayoutNode8(int length, ITextMetrics style, int level, int offset, int order) {
        SetLength(length);
        SetStyle(style);
        SetLevel(level);
        SetOffset(offset);
        SetOrder(order);
    }
    public int GetOffset() {
        return offset;
    }
    public void SetOffset(int value) {
        offset = value;
    }
    public int GetLength() {
        return length;
    }
    public void SetLength(int value) {
        length = value;
    }
    public System.Collections.Generic.List<ILayoutNode> GetChildren() {
        return children;
    }
    public void SetChildren(System.Collections.Generic.List<ILayoutNode> value) {
        children = value;
    }
    public int GetLevel() {
        return level;
    }
    public void SetLevel(int value) {
        level = value;
    }
    public int GetOrder() {
        return order;
    }
    public void SetOrder(int value) {
        order = value;
    }
    public ITextMetrics GetStyle() {
        return style;
    }
    public void SetStyle(ITextMetrics value) {
        style = value;
    }
    public float GetWidth() {
        return width;
    }
    public void SetWidth(float value) {
        width = value;
    }
    public float GetHeight() {
        return height;
    }
    public void SetHeight(float value) {
        height = value;
    }
}
