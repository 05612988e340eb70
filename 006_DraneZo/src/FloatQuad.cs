/// <summary>
/// Mutable rectangle of float left, top, width and height that takes part in a group as an
/// IGroupItem. Clone copies the four values into a new instance and sets on it a clone of this
/// instance's render settings, cast to RenderSettings6. If GetRenderSettings returns null, Clone
/// throws NullReferenceException. The setters do no validation, so negative or zero sizes are
/// stored as given.
/// </summary>
internal sealed class FloatQuad : IGroupItem
{
    private float left;

    private float top;

    private float width;

    private float height;

    public FloatQuad(float left, float top, float width, float height)
    {
        this.left = left;
        this.top = top;
        this.width = width;
        this.height = height;
    }

    public override object Clone()
    {
        FloatQuad copy = new FloatQuad(left, top, width, height);
        copy.SetRenderSettings((RenderSettings6)GetRenderSettings().Clone());
        return copy;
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
}
