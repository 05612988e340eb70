/// <summary>
/// Mutable holder for a text alignment, a vertical alignment and an X/Y position, each with a plain
/// getter and setter. The constructor passes 4 and 4 to NameBase3 and then assigns all four values
/// through the setters, so any side effect added to a setter also runs on construction.
/// </summary>
internal sealed class LayoutSlot2 : NameBase3
{
    private TextAlignment2 _element;
    private TextVerticalAlignment _style;
    private double _positionX;
    private double _positionY;

    public LayoutSlot2(TextAlignment2 element, TextVerticalAlignment style, double positionX, double positionY)
        : base(4, 4)
    {
        SetElement(element);
        SetStyle(style);
        SetPositionX(positionX);
        SetPositionY(positionY);
    }

    public TextAlignment2 GetElement()
    {
        return _element;
    }

    public void SetElement(TextAlignment2 element)
    {
        _element = element;
    }

    public TextVerticalAlignment GetStyle()
    {
        return _style;
    }

    public void SetStyle(TextVerticalAlignment style)
    {
        _style = style;
    }

    public double GetPositionX()
    {
        return _positionX;
    }

    public void SetPositionX(double positionX)
    {
        _positionX = positionX;
    }

    public double GetPositionY()
    {
        return _positionY;
    }

    public void SetPositionY(double positionY)
    {
        _positionY = positionY;
    }
}
