/// <summary>
/// Holds a rectangle as x, y, width and height floats with plain getters and setters, and builds a
/// ShapeNode from it through Rotate. Rotate places the node according to the angle and sizes it to
/// the box. It then adds one AffineMatrix2 element, and that element's transform gets the given
/// color and is set active.
/// </summary>
internal sealed class BoxBounds
{
    private static float defaultScale = 1f;
    private float x;
    private float y;
    private float width;
    private float height;

    public float GetX()
    {
        return this.x;
    }

    public void SetX(float value)
    {
        this.x = value;
    }

    public float GetY()
    {
        return this.y;
    }

    public void SetY(float value)
    {
        this.y = value;
    }

    public float GetWidth()
    {
        return this.width;
    }

    public void SetWidth(float value)
    {
        this.width = value;
    }

    public float GetHeight()
    {
        return this.height;
    }

    public void SetHeight(float value)
    {
        this.height = value;
    }

    public ShapeNode Rotate(ColorValue8 color, int angle)
    {
        var num2 = this.x;
        var num3 = this.y + this.height;

        // Only 90, 180 and 270 move the anchor; any other angle, including 0, keeps (x, y +
        // height), and width never affects placement. With x=10, y=20, height=5, angle 90 gives
        // (20, 15), 180 gives (10, 5) and 270 gives (0, 15).
        switch (angle)
        {
            case 90:
                num2 = this.x + 2f * this.height;
                num3 = this.y - this.height;
                break;
            case 180:
                num2 = this.x;
                num3 = this.y - 3f * this.height;
                break;
            case 270:
                num2 = this.x - 2f * this.height;
                num3 = this.y - this.height;
                break;
        }

        var result = new ShapeNode(this.width, this.height);
        result.SetX(num2);
        result.SetY(num3);
        var element = new AffineMatrix2(0f, this.height, this.width, this.height);
        element.GetTransform().SetColor(color);
        element.GetTransform().SetActive(true);
        result.GetItems().Add(element);
        return result;
    }

    internal object Clone()
    {
        // Returns a new BoxBounds with the same four values, so later setter calls on one copy
        // don't change the other.
        return new BoxBounds(this.x, this.y, this.width, this.height);
    }

    public BoxBounds(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }
}
