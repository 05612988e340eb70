using System.Collections.Generic;

internal sealed class LayoutNode12 : ILayoutNode
{
    private int offset;
    private int length;
    private List<ILayoutNode> children;
    private int level;
    private int order;
    private ITextMetrics style;
    private float width;
    private float height;
    private TextBoundsNode content;

    #region Public methods

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public int GetLength()
    {
        return length;
    }

    public void SetLength(int value)
    {
        length = value;
    }

    public List<ILayoutNode> GetChildren()
    {
        return children;
    }

    public void SetChildren(List<ILayoutNode> value)
    {
        children = value;
    }

    public int GetLevel()
    {
        return level;
    }

    public void SetLevel(int value)
    {
        level = value;
    }

    public int GetOrder()
    {
        return order;
    }

    public void SetOrder(int value)
    {
        order = value;
    }

    public ITextMetrics GetStyle()
    {
        return style;
    }

    public void SetStyle(ITextMetrics value)
    {
        style = value;
    }

    public float GetWidth()
    {
        return width;
    }

    public void SetWidth(float value)
    {
        width = value;
    }

    public float GetHeight()
    {
        return height;
    }

    public void SetHeight(float value)
    {
        height = value;
    }

    internal TextBoundsNode GetContent()
    {
        return content;
    }

    internal void SetContent(TextBoundsNode value)
    {
        content = value;
    }

    #endregion
}
