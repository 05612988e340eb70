/// <summary>
/// Holds four float edges (left, top, right, bottom), each with a plain getter and setter. The
/// constructor stores the PclParameter in the inherited link field, marks the base as REAL32_BOX,
/// and takes the edges in that order as b to e.
/// </summary>
internal sealed class Padding2 : NodeBinding2
{
    private float left,top,right,bottom;
    public Padding2(PclParameter parameter, float b, float c, float d, float e) : base(AttributeType.REAL32_BOX)
    {
        this.link = parameter;
        left =b;
        top = c;
        right = d;
        bottom = e;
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
        return this.top;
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
        return this.bottom;
    }

    public void SetBottom(float value)
    {
        bottom = value;
    }
}
