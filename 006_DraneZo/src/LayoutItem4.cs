/// <summary>
/// Holds one layout item's state. Offset, length and width are fixed by the constructor. Selected,
/// visible, hovered, index, depth and level all start at false or 0 and change only through their
/// setters. Height serves as the item's span: GetSpanLength returns it, and ClampExtent assigns its
/// argument to it. The constructor also stores InitialX and sets Height to 0. Every accessor is
/// virtual, so subclasses can take over any of them.
/// </summary>
internal abstract class LayoutItem4 : LayoutNode6
{
    public bool selected;
    public bool visible;
    private float offset;
    public bool hovered;
    private int index;
    private float width;
    private float length;
    private int depth;
    private int level;
    public LayoutItem4(SessionOptions options, int initialX, float itemOffset, float itemLength, float itemWidth)
    {
        level = 0; depth = 0; Height = 0; index = 0; hovered = false; visible = false; selected = false;
        InitialX = initialX; offset = itemOffset; length = itemLength; width = itemWidth;
    }
    public virtual void SetVisible(bool value) { visible = value; }
    public virtual void SetHovered(bool value) { hovered = value; }
    public virtual void SetIndex(int value) { index = value; }
    public virtual bool IsHovered()
    {
        bool result = hovered;
        return result;
    }
    public virtual int GetIndex()
    {
        int result = index;
        return result;
    }
    public virtual int GetDepth2()
    {
        int result = depth;
        return result;
    }
    public virtual float GetWidth()
    {
        float result = width;
        return result;
    }
    public virtual float GetLength()
    {
        float result = length;
        return result;
    }
    public override int GetSpanLength()
    {
        int result = Height;
        return result;
    }
    public virtual bool IsSelected()
    {
        bool result = selected;
        return result;
    }
    public virtual bool IsVisible()
    {
        bool result = visible;
        return result;
    }
    public virtual float GetOffset()
    {
        float result = offset;
        return result;
    }
    public virtual int GetLevel()
    {
        int result = level;
        return result;
    }
    public override void ClampExtent(int value) { Height = value; }
    public virtual void SetSelected(bool value) { selected = value; }
    public virtual void SetDepth2(int value) { depth = value; }
    public virtual void SetLevel(int value) { level = value; }
}
