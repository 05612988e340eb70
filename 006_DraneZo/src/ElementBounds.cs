/// <summary>
/// Pairs a labeled element with its rectangle. The bounds are fixed at construction, while the
/// element can be replaced through SetElement.
/// </summary>
internal sealed class ElementBounds
{
    private LabeledNode2 element;

    private System.Drawing.RectangleF bounds;

    public ElementBounds(LabeledNode2 element, System.Drawing.RectangleF bounds)
    {
        this.element = element;
        this.bounds = bounds;
    }

    public LabeledNode2 GetElement()
    {
        return element;
    }

    public System.Drawing.RectangleF GetBounds()
    {
        return bounds;
    }

    public void SetElement(LabeledNode2 value)
    {
        element = value;
    }
}
