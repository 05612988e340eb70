/// <summary>
/// A mutable box: one integer index and seven float measures (left, top, right, bottom, width,
/// height, depth), each with a getter and setter and all starting at zero. No member ties width to
/// right minus left or height to bottom minus top; each value is stored exactly as set, so callers
/// must keep them consistent.
/// </summary>
sealed class LayoutBox2
{
    public LayoutBox2()
    {
    }
    private int index;
    private float left;
    private float top;
    private float right;
    private float bottom;
    /// <summary>
    /// Width and height are independent fields; setting an edge does not change them.
    /// </summary>
    private float width;
    private float height;
    private float depth;
    
    public int GetIndex()
    {
        return index;
    }
    public void SetIndex(int value)
    {
        index = value;
    }
    public float GetLeft()
    {
        return left;
    }
    public void SetLeft(float value)
    {
        left = value;
    }
    public float GetTop()
    {
        return top;
    }
    public void SetTop(float value)
    {
        top = value;
    }
    public float GetRight()
    {
        return right;
    }
    public void SetRight(float value)
    {
        right = value;
    }
    public float GetBottom()
    {
        return bottom;
    }
    public void SetBottom(float value)
    {
        bottom = value;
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
    public float GetDepth()
    {
        return depth;
    }
    public void SetDepth(float value)
    {
        depth = value;
    }
}
